/*
 * Carries only the inherited int result; its constructor adds no state.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class CreateContract_Response : IntResult_Response
    {
        public CreateContract_Response()
        {
        }
    }
}
