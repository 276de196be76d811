/*
 * Adds a permanent flag and an untyped device config, kept as whatever object Newtonsoft.Json
 * builds, to ImmediateTaskInfo.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class SpackTaskInfo : ImmediateTaskInfo
    {
        [JsonProperty("permanent")]
        public bool Permanent { get; set; }

        [JsonProperty("devAutoConfig")]
        public object? DevAutoConfig { get; set; }
    }
}
