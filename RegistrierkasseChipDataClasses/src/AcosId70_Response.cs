/*
 * Adds one string, empty by default, to the inherited int result.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class AcosId70_Response : IntResult_Response
    {
        public string AUTH_IFD { get; set; } = "";
    }
}
