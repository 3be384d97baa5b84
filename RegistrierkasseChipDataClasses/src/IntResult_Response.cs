/*
 * Base class that gives most response classes an int result, which is 0 when unset.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class IntResult_Response
    {
        public int result { get; set; }
    }
}
