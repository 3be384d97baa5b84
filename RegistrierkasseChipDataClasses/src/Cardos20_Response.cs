/*
 * Carries only the inherited int result; its constructor sets nothing.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Cardos20_Response : IntResult_Response
    {
        public Cardos20_Response()
        {
        }
    }
}
