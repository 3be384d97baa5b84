/*
 * Adds four strings, in apdu/resp pairs, to the inherited int result; every string defaults to
 * empty.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Acos20_Response : IntResult_Response
    {
        public string sig_cert_apdu { get; set; } = "";
        public string sig_cert_resp { get; set; } = "";
        public string sig_pin_puk_apdu { get; set; } = "";
        public string sig_pin_puk_resp { get; set; } = "";
    }
}
