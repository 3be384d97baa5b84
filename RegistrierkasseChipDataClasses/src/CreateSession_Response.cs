/*
 * Adds sessionid and HRef, both empty by default, to the inherited int result.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class CreateSession_Response : IntResult_Response
    {
        public string sessionid { get; set; } = "";
        public string HRef { get; set; } = "";
    }
}
