/*
 * Extends the inherited task fields with a description and optional execution point and weekday
 * strings.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class BroadcastTaskInfo: SpackTaskInfo
    {
        [JsonProperty("description")]
        public string Description { get; set; } = string.Empty;
        [JsonProperty("executePoint")]
        public string? ExecutePoint { get; set; }
        [JsonProperty("executeWeekDay")]
        public string? ExecuteWeekDay { get; set; }
    }
}
