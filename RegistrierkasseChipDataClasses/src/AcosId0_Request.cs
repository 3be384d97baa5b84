/*
 * Holds five string values; none has an initializer, so each starts null. It has the same shape as
 * Cardos0_Request.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class AcosId0_Request
    {
        public string EF_Version { get; set; }
        public string C_X509_CH_DS { get; set; }
        public string C_X509_CA_CS { get; set; }
        public string RND_ICC { get; set; }
        public string RND_IFD { get; set; }
    }

}
