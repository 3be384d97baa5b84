/*
 * Adds four strings to the inherited int result; each string starts empty rather than null.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Acos0_Response : IntResult_Response
    {
        public string PK_CGA_AUTH { get; set; } = "";
        public string AUTH_IFD { get; set; } = "";
        public string MAC_RB { get; set; } = "";
        public string MAC_CP { get; set; } = "";
    }

}
