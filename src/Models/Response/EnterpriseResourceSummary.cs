using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// 企业资源摘要
    /// </summary>
    public class EnterpriseResourceSummary
    {
        /// <summary>
        /// 项目数量
        /// </summary>
        [JsonProperty("projectNum")]
        public int ProjectNum { get; set; }

        /// <summary>
        /// 设备数量
        /// </summary>
        [JsonProperty("deviceNum")]
        public int DeviceNum { get; set; }

        /// <summary>
        /// 在线数量
        /// </summary>
        [JsonProperty("onlineNum")]
        public int OnlineNum { get; set; }
    }
}
