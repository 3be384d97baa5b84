/*
 * Holds two string values, both null until the caller assigns them.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Acos30_Request
    {
        public string VK_DEC { get; set; }
        public string RND_ICC { get; set; }
    }
}
