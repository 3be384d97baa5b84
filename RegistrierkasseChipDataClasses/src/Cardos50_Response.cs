/*
 * Carries only the inherited int result; its constructor sets nothing.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Cardos50_Response : IntResult_Response
    {
        public Cardos50_Response()
        {
        }
    }
}
