/*
 * Declares no properties, so an instance carries no data; only a constructor is declared.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class AcosId30_Request
    {
        public AcosId30_Request()
        {
        }
    }

}
