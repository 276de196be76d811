/*
 * One device row of a task as read from JSON, with two int status codes, MapId, and the device and
 * its region each given by id and name. Strings start empty, and a missing status reads as 0.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class TaskDeviceItemInfo
    {
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("relateTimedTaskNumStatus")]
        public int RelateTimedTaskNumStatus { get; set; }

        [JsonProperty("mapId")]
        public string MapId { get; set; } = string.Empty;

        [JsonProperty("devInfoId")]
        public string DevInfoId { get; set; } = string.Empty;

        [JsonProperty("devName")]
        public string DevName { get; set; } = string.Empty;

        [JsonProperty("regionId")]
        public string RegionId { get; set; } = string.Empty;

        [JsonProperty("regionName")]
        public string RegionName { get; set; } = string.Empty;
    }
}
