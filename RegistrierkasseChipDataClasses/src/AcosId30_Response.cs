/*
 * Adds two apdu/resp pairs and sig_puk to the inherited int result; all five strings default to
 * empty. It has the same shape as Cardos30_Response.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class AcosId30_Response : IntResult_Response
    {
        public string sig_cert_apdu { get; set; } = "";
        public string sig_cert_resp { get; set; } = "";
        public string sig_set_tpin_apdu { get; set; } = "";
        public string sig_set_tpin_resp { get; set; } = "";
        public string sig_puk { get; set; } = "";
    }
}
