/*
 * Carries only the inherited int result; its constructor sets nothing.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class AcosId50_Response : IntResult_Response
    {
        public AcosId50_Response()
        {
        }
    }
}
