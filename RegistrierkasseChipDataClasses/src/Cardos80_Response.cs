/*
 * Adds PersData, a string that defaults to empty, to the inherited int result.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Cardos80_Response : IntResult_Response
    {
        public string PersData { get; set; } = "";
    }
}
