/*
 * Holds a bool result instead of deriving from IntResult_Response; it is false when unset.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class GetSession_Response
    {
        public bool result { get; set; }
    }

}
