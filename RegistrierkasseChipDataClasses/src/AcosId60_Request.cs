/*
 * Declares no properties, so an instance carries no data beyond its type.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class AcosId60_Request
    {
        public AcosId60_Request()
        {
        }
    }

}
