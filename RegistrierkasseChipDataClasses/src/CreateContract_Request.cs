/*
 * Holds four contract strings, which start null, and acosversion as a float, which is 0 when
 * unset.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class CreateContract_Request
    {
        public string prefix { get; set; }
        public string number { get; set; }
        public string email { get; set; }
        public string extCardNr { get; set; }
        public float acosversion { get; set; }
    }
}
