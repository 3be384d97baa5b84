/*
 * Declares no properties, so an instance carries no data beyond its type.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Cardos60_Request
    {
        public Cardos60_Request()
        {
        }
    }

}
