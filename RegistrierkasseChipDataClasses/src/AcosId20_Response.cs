/*
 * Carries only the inherited int result; its constructor sets nothing.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class AcosId20_Response : IntResult_Response
    {
        public AcosId20_Response()
        {
        }
    }
}
