/*
 * Compares two arrays element by element using the default equality comparer for T, either over
 * their whole length or over two ranges of the same length; the whole-array overload checks the
 * lengths and then delegates to the range overload.
 */
using System;
using System.Collections.Generic;

namespace LibCommon
{
    public class ArrayCompare
    {
        public static bool compare<T>(T[] a1, T[] a2)
        {
            // Any null array gives false, even when both are null.
            if (a1 == null || a2 == null)
            {
                return false;
            }
            if (a1.Length != a2.Length)
            {
                return false;
            }
            return(compare<T>(a1, 0, a2, 0, a1.Length));
        }

        public static bool compare<T>(T[] a1, int startIndex1, T[] a2, int startIndex2, int length)
        {
            if (a1 == null || a2 == null)
            {
                return false;
            }
            if (startIndex1 < 0 || startIndex2 < 0 || length < 0)
            {
                return false;
            }
            // A range that runs past the end of its array gives false rather than an exception;
            // e.g. start 3 with length 2 on a 4-element array fails because 5 > 4.
            if (startIndex1 + length > a1.Length)
            {
                return false;
            }
            if (startIndex2 + length > a2.Length)
            {
                return false;
            }
            if (a1 == a2 && startIndex1 == startIndex2) // Reference Identification
            {
                return true;
            }
            EqualityComparer<T> comparator = EqualityComparer<T>.Default;
            for (int i = 0; i < length; i++)
            {
                if (comparator.Equals(a1[startIndex1 + i], a2[startIndex2 + i]) == false)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
