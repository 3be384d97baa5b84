/*
 * Holds six contract fields as strings, all null until set. Unlike CreateContract_Request, it
 * carries chipType and chipVersion as strings instead of a float acosversion.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class CreateContract2_Request
    {
        public string prefix { get; set; }
        public string number { get; set; }
        public string email { get; set; }
        public string extCardNr { get; set; }
        public string chipType { get; set; }
        public string chipVersion { get; set; }
    }
}
