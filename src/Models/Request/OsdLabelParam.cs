/*
 * Text overlay label settings; the property names serve directly as JSON keys, and enabled
 * defaults to "on".
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Request
{
    public class OsdLabelBase
    {
        public string enabled { get; set; } = "on";
    }

    public class OsdLabelParam : OsdLabelBase
    {
        public int x_coor { get; set; }

        public int y_coor { get; set; }

        public string text { get; set; } = string.Empty;
    }
}
