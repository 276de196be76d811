/*
 * Request body naming one device by devInfoId together with an alarm type code, serialized under
 * Newtonsoft.Json property names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PELVAVIO.TPLINK.SDK.Models.Request
{
    public class DeviceUnionTaskAudioParam
    {
        [JsonProperty("alarmType")]
        public int AlarmType { get; set; }

        [JsonProperty("devInfoId")]
        public string DevInfoId { get; set; } = string.Empty;
    }
}
