/*
 * Carries one device's activation state, keyed by serial number. Newtonsoft.Json fills it, and a
 * missing activateStatus reads as 0.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// 设备激活状态
    /// </summary>
    public class DeviceActivateStatusInfo
    {
        [JsonProperty("sn")]
        public string Sn { get; set; } = string.Empty;

        /// <summary>
        /// 0-未激活，1-已激活
        /// </summary>
        [JsonProperty("activateStatus")]
        public int ActivateStatus { get; set; }
    }
}
