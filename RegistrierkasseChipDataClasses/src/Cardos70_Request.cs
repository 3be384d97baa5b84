/*
 * Holds two string values, both null until the caller assigns them.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Cardos70_Request
    {
        public string RND_ICC { get; set; }
        public string RND_IFD { get; set; }
    }
}
