/*
 * One uuid string from a JSON reply, empty by default.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class UuidInfo
    {
        [JsonProperty("uuid")]
        public string Uuid { get; set; } = string.Empty;
    }
}
