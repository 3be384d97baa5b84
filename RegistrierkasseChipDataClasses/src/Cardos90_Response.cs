/*
 * Adds two strings, each empty by default, to the inherited int result.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Cardos90_Response : IntResult_Response
    {
        public string card_set_pin { get; set; } = "";
        public string card_set_puk { get; set; } = "";
    }
}
