/*
 * Holds a bool result, set explicitly to false, and does not derive from IntResult_Response.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class UpdateSession_Response
    {
        public bool result { get; set; } = false;
    }

}
