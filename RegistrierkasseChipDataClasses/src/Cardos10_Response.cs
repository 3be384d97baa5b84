/*
 * Adds MacRequest, a string that defaults to empty, to the inherited int result.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Cardos10_Response : IntResult_Response
    {
        public string MacRequest { get; set; } = "";
    }

}
