/*
 * Carries only the inherited int result; its constructor adds no state.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class CardosDone_Response : IntResult_Response
    {
        public CardosDone_Response()
        {
        }
    }
}
