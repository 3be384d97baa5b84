/*
 * Adds eight strings, as four apdu/resp pairs for cert, data, pin_puk and infobox, to the
 * inherited int result. Each string defaults to empty, so an unset value is never null.
 */
namespace RegistrierkasseChip.DataClasses
{
    public class Acos40_Response : IntResult_Response
    {
        public string dec_cert_apdu { get; set; } = "";
        public string dec_cert_resp { get; set; } = "";
        public string dec_data_apdu { get; set; } = "";
        public string dec_data_resp { get; set; } = "";
        public string dec_pin_puk_apdu { get; set; } = "";
        public string dec_pin_puk_resp { get; set; } = "";
        public string dec_infobox_apdu { get; set; } = "";
        public string dec_infobox_resp { get; set; } = "";
    }
}
