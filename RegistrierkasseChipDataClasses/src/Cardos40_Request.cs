/*
 * Holds four string values, each null until assigned; it has the same shape as AcosId40_Request.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Cardos40_Request
    {
        public string C_X509_CH_AUT { get; set; }
        public string C_X509_CA_CS { get; set; }
        public string RND_ICC { get; set; }
        public string RND_IFD { get; set; }
    }
}
