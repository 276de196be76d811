/*
 * Request parameters for a listing, with a paging window starting at 0 whose limit defaults to
 * 1000.
 */
namespace PELVAVIO.TPLINK.SDK.Models.Request
{
    /// <summary>
    /// 设备列表获取参数
    /// </summary>
    public class DeviceGroupListParam
    {
        /// <summary>
        /// Fixed: 0,CLOUD：1
        /// </summary>
        public string siteId { get; set; } = string.Empty;

        /// <summary>
        /// Initialized inline, so a newly constructed instance already has a grid.
        /// </summary>
        public GridParam grid { get; set; } = new GridParam();

        public class GridParam
        {
            public int start { get; set; }
            public int limit { get; set; } = 1000;
        }
    }
}
