/*
 * Holds two string values, both null until the caller assigns them.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Acos10_Request
    {
        public string RESPONSE_RB { get; set; }
        public string RESPONSE_CP { get; set; }

    }
}
