/*
 * Carries only the inherited int result; its constructor adds no state.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class CardosIssue_Response : IntResult_Response
    {
        public CardosIssue_Response()
        {
        }
    }
}
