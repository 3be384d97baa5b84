/*
 * Response type that adds no members of its own to IntResult_Response.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class AcosId110_Response : IntResult_Response
    {

    }
}
