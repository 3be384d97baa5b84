/*
 * Holds a single string value, which stays null until it is assigned.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Acos40_Request
    {
        public string AUTH_ICC_DEC { get; set; }
    }
}
