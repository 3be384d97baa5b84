/*
 * Holds one string, AuthIcc, which stays null until it is assigned.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Cardos10_Request
    {
        public string AuthIcc { get; set; }
    }
}
