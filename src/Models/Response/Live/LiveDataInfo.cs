/*
 * Three device counts summarizing live streaming, read from a JSON reply; a key missing from the
 * reply leaves its count at zero, not null.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response.Live
{
    public class LiveDataInfo
    {
        /// <summary>
        /// 直播设备总数
        /// </summary>
        [JsonProperty("liveNumber")]
        public int LiveNumber { get; set; }
        /// <summary>
        /// 处于直播中的设备数
        /// </summary>
        [JsonProperty("livingNumber")]
        public int LivingNumber { get; set; }
        /// <summary>
        /// 直播功能开启设备数
        /// </summary>
        [JsonProperty("openNumber")]
        public int OpenNumber { get; set; }
    }
}
