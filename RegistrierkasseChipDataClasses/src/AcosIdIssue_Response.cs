/*
 * Carries only the inherited int result; its constructor adds no state.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class AcosIdIssue_Response : IntResult_Response
    {
        public AcosIdIssue_Response()
        {
        }
    }
}
