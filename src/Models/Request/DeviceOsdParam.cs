namespace PELVAVIO.TPLINK.SDK.Models.Request
{
    /// <summary>
    /// 设备OSD
    /// </summary>
    public class OsdInfo
    {
        /// <summary>
        /// 字体信息
        /// </summary>
        public OsdFontInfo font { get; set; } = new OsdFontInfo();
        /// <summary>
        /// 日期信息
        /// </summary>
        public OsdDateInfo date { get; set; } = new OsdDateInfo();
        /// <summary>
        /// 星期信息
        /// </summary>
        public OsdLabelInfoBase week { get; set; } = new OsdLabelInfoBase();
        /// <summary>
        /// 叠加字符1
        /// </summary>
        public OsdLabelInfo label_info_1 { get; set; } = new OsdLabelInfo();
        /// <summary>
        /// 叠加字符2
        /// </summary>
        public OsdLabelInfo label_info_2 { get; set; } = new OsdLabelInfo();
        /// <summary>
        /// 叠加字符3
        /// </summary>
        public OsdLabelInfo label_info_3 { get; set; } = new OsdLabelInfo();
    }

    /// <summary>
    /// OSD标签
    /// </summary>
    public class OsdLabelInfoBase
    {
        /// <summary>
        /// 是否显示"on"/"off"
        /// </summary>
        public string enabled { get; set; } = "on";
    }

    /// <summary>
    /// OSD标签（水印1等）
    /// </summary>
    public class OsdLabelInfo : OsdLabelInfoBase
    {
        /// <summary>
        /// 水平坐标
        /// </summary>
        public int x_coor { get; set; }
        /// <summary>
        /// 垂直坐标
        /// </summary>
        public int y_coor { get; set; }
        /// <summary>
        /// 文本
        /// </summary>
        public string text { get; set; } = string.Empty;
    }
}
