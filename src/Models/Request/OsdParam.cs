/*
 * Groups the on-screen display settings (font, date, week and three text labels) into one body
 * whose JSON keys are the property names themselves. Every section is created up front, so a new
 * OsdParam serializes with each part present and enabled "on" rather than null.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Request
{
    public class OsdFontInfo : OsdLabelBase
    {
        public string display { get; set; } = "ntnb";

        public string size { get; set; } = "auto";

        public string color_type { get; set; } = "ntnb";
    }

    public class OsdDateInfo : OsdLabelBase
    {
        public int x_coor { get; set; }

        public int y_coor { get; set; }
    }

    public class OsdParam
    {
        public OsdFontInfo font { get; set; } = new OsdFontInfo();

        public OsdDateInfo date { get; set; } = new OsdDateInfo();

        public OsdLabelBase week { get; set; } = new OsdLabelBase();

        public OsdLabelParam label_info_1 { get; set; } = new OsdLabelParam();

        public OsdLabelParam label_info_2 { get; set; } = new OsdLabelParam();

        public OsdLabelParam label_info_3 { get; set; } = new OsdLabelParam();
    }
}
