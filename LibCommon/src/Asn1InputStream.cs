/*
 * Reads BER/DER-style tag-length-value items in order from an in-memory byte buffer, given either
 * as raw bytes or as Base64 text. ReadTLV calls ReadTL, which splits the identifier byte and then
 * calls ReadLength, and afterwards reads the value bytes. Every read advances one shared stream
 * position, and skip and GetPosition work on that same position. ParseOid is independent of the
 * stream and turns the content bytes of an object identifier into dotted text.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace LibCommon
{
    public class Asn1InputStream
    {
        private System.IO.Stream m_data;

        public Asn1InputStream(Byte[] data)
        {
            InitWithData(data);
        }

        public Asn1InputStream(string data)
        {
            InitWithData(Convert.FromBase64String(data));
        }

        private void InitWithData(byte[] data)
        {
            if (data == null)
            {
                return;
            }
            m_data = new System.IO.MemoryStream(data);
        }

        public int ReadLength()
        {
            int length = m_data.ReadByte();
            // A first byte below 0x80 is the length itself, and 0x80 gives -1 for indefinite
            // length. Above 0x80, the low bits count the big-endian length bytes that follow; e.g.
            // 0x82 0x01 0x00 gives 256. At end of stream ReadByte yields -1, which is also
            // returned as -1.
            if (length == 0x80) // indefinite length byte
                return -1;

            if (length > 0x80)
            {
                int octs = length - 0x80;
                length = 0;
                for (int i = 0; i < octs; i++)
                {
                    int b = m_data.ReadByte();
                    length = (length << 8) + b;
                }
            }
            return length;
        }

        public int ReadByte()
        {
            return m_data.ReadByte();
        }

        public void ReadBytes(byte[] bytes, int len)
        {
            m_data.Read(bytes, 0, len);
        }

        public void ReadTL(out int tag, out int len)
        {
            int tmpClass, tmpPC;
            ReadTL(out tmpClass, out tmpPC, out tag, out len);
        }

        public void ReadTL(out int c, out int pc, out int tag, out int len)
        {
            int tc = m_data.ReadByte();
            // Identifier byte layout: class in bits 7-6, constructed flag in bit 5, tag number in
            // bits 4-0; e.g. 0x30 gives class 0, pc 1, tag 16.
            c = tc >> 6;
            pc = (tc >> 5) & 0x01;
            tag = tc & 0x1F;
            len = ReadLength();
        }

        public void ReadTLV(out int tag, out int len, out byte[] data)
        {
            int tmpClass, tmpPC;
            ReadTLV(out tmpClass, out tmpPC, out tag, out len, out data);
        }

        public void ReadTLV(out int c, out int pc, out int tag, out int len, out byte[] data)
        {
            data = null;
            ReadTL(out c, out pc, out tag, out len);
            // For a zero or indefinite (-1) length no value bytes are read and data stays null.
            if (len > 0)
            {
                data = new byte[len];
                ReadBytes(data, len);
            }
        }

        public void skip(int len)
        {
            m_data.Position += len;
        }

        public Int64 GetPosition()
        {
            return m_data.Position;
        }

        public static String ParseOid(byte[] data)
        {
            StringBuilder sb = new StringBuilder(20);
            int b0 = data[0];    
            b0 &= 0x7f;
            // The first byte packs the first two arcs as 40*X+Y; e.g. 0x2A is 42, 42/40 = 1,
            // giving "1.2". Values of 80 or more go to arc 2.
            int val = b0 / 40;    
            if (0 == val)
            {
                sb.Append(0);
                sb.Append(".");
                sb.Append(b0);
            }
            else if (1 == val)
            {
                sb.Append(1);
                sb.Append(".");
                sb.Append(b0 - 40);
            }
            else
            {
                sb.Append(2);
                sb.Append(".");
                sb.Append(b0 - 80);
            }
            int subObjId = 0;    
            for (int i = 1; i < data.Length; i++)
            {
                b0 = data[i];
                // The remaining bytes are base-128 digits whose high bit marks continuation; e.g.
                // 0x86 0x48 gives 6*128+72 = 840, appended once a byte with the high bit clear
                // arrives.
                subObjId = (subObjId * 128) + (b0 & 0x7f);
                if ((b0 & 0x80) == 0) 
                {    
                    sb.Append('.');
                    sb.Append(subObjId);
                    subObjId = 0;
                }
            }
            return sb.ToString();      
        }
    }
}
