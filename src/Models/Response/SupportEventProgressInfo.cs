/*
 * Progress reply that adds supported event info, an array that stays null when the reply omits it.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class SupportEventProgressInfo : ProgressInfo
    {
        /// <summary>
        /// 支持的报警事件类型信息
        /// </summary>
        [JsonProperty("devSupportVo")]
        public DeviceSupportEventInfo[]? DevSupportVo { get; set; }
    }
}
