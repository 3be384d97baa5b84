/*
 * Carries only the inherited int result; its empty constructor adds no state.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class AcosDone_Response : IntResult_Response
    {
        public AcosDone_Response()
        {
        }
    }
}
