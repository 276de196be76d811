/*
 * Per-device live setting status from JSON; an absent status reads as 0, the closed code.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response.Live
{
    public class LiveStatusInfo
    {
        /// <summary>
        /// 设置每一个设备的直播状态。0：关闭，1：成功，2：进行中
        /// </summary>
        [JsonProperty("status")]
        public int Status { get; set; }
    }

}
