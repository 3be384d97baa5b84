/*
 * Response data that extends IntResult_Response with one string, card_read_ef_atr, which starts
 * empty rather than null.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class AcosId100_Response : IntResult_Response
    {
        public string card_read_ef_atr { get; set; } = "";
    }
}
