/*
 * Holds one string, SMPuKSS, which stays null until it is assigned.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class AcosId20_Request
    {
        public string SMPuKSS { get; set; }
    }
}
