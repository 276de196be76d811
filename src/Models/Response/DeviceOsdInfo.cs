namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// 设置叠加信息
    /// </summary>
    public class DeviceOsdInfo
    {
        /// <summary>
        /// 日期显示
        /// </summary>
        public OsdLabelInfo Date { get; set; } = new OsdLabelInfo();
        /// <summary>
        /// 星期显示
        /// </summary>
        public OsdLabelInfo Week { get; set; } = new OsdLabelInfo();
    }

    /// <summary>
    /// OSD标签
    /// </summary>
    public class OsdLabelInfo
    {
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IfShow { get; set; }
        /// <summary>
        /// 垂直坐标
        /// </summary>
        public int VerticalCoordinate { get; set; }
        /// <summary>
        /// 水平坐标
        /// </summary>
        public int HorizontalCoordinate { get; set; }
    }
}
