/*
 * Adds nothing to its base, so it carries only the inherited int result.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Acos10_Response : IntResult_Response
    {
        public Acos10_Response()
        {
        }
    }
}
