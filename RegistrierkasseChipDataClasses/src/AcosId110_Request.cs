/*
 * Request data holding one string, sm_ef_atr, which stays null until set because it has no
 * initializer.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class AcosId110_Request
    {
        public string sm_ef_atr { get; set; }
    }
}
