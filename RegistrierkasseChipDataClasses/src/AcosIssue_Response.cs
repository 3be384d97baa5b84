/*
 * Carries only the inherited int result; its constructor adds no state.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class AcosIssue_Response : IntResult_Response
    {
        public AcosIssue_Response()
        {
        }
    }
}
