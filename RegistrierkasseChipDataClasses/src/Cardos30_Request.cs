/*
 * Declares no properties, so an instance carries no data; only a constructor is declared.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Cardos30_Request
    {
        public Cardos30_Request()
        {
        }
    }

}
