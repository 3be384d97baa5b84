/*
 * Adds two enc apdu/resp pairs, for cert and key, to the inherited int result; each string
 * defaults to empty.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class AcosId60_Response : IntResult_Response
    {
        public string enc_cert_apdu { get; set; } = "";
        public string enc_cert_resp { get; set; } = "";
        public string enc_key_apdu { get; set; } = "";
        public string enc_key_resp { get; set; } = "";
    }
}
