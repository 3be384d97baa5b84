/*
 * Carries only the inherited int result; its constructor adds no state.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class AcosIdDone_Response : IntResult_Response
    {
        public AcosIdDone_Response()
        {
        }
    }
}
