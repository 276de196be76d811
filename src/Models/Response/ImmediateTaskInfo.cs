/*
 * Maps one task record with its timing, volume, status, loop settings, audio and device counts,
 * and region. Keys absent from the JSON leave numbers at zero and strings empty.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class ImmediateTaskInfo
    {
        [JsonProperty("duration")]
        public int Duration { get; set; }
        [JsonProperty("volume")]
        public int Volume { get; set; }
        [JsonProperty("status")]
        public int Status { get; set; }
        [JsonProperty("loopType")]
        public int LoopType { get; set; }
        [JsonProperty("loopTypeParam")]
        public int LoopTypeParam { get; set; }
        [JsonProperty("lastExecuteTime")]
        public int LastExecuteTime { get; set; }
        /// <summary>
        /// Held as long, like DevListStatus, unlike the int counters around it.
        /// </summary>
        [JsonProperty("audioListStatus")]
        public long AudioListStatus { get; set; }
        [JsonProperty("devListStatus")]
        public long DevListStatus { get; set; }
        [JsonProperty("audioNum")]
        public int AudioNum { get; set; }
        [JsonProperty("devNum")]
        public int DevNum { get; set; }
        [JsonProperty("taskId")]
        public string TaskId { get; set; } = string.Empty;
        [JsonProperty("taskName")]
        public string TaskName { get; set; } = string.Empty;
        [JsonProperty("regionId")]
        public string RegionId { get; set; } = string.Empty;
        [JsonProperty("regionName")]
        public string RegionName { get; set; } = string.Empty;
    }
}
