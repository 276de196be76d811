/*
 * Holds one custom alarm configuration. Newtonsoft.Json maps each property to the key in its
 * attribute, and the id and name start empty, not null.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// 自定义告警配置
    /// </summary>
    public class AlarmConfigInfo
    {
        [JsonProperty("alarmCfgId")]
        public string AlarmCfgId { get; set; } = string.Empty;

        [JsonProperty("alarmCfgName")]
        public string AlarmCfgName { get; set; } = string.Empty;

        [JsonProperty("alarmType")]
        public AlarmMessageTypeEnums AlarmType { get; set; }
    }
}
