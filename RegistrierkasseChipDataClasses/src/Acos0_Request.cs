/*
 * Holds five string values for the Acos0 request; none has an initializer, so each starts null.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Acos0_Request
    {
        public string PK_ICC_AUTH_CV_Cert { get; set; }
        public string RND_ICC { get; set; }
        public string AUTH_ICC { get; set; }
        public string RND_IFD { get; set; }
        public string ID_IFD { get; set; }
    }
}
