/*
 * A device paired with the region it sits in, as read from JSON; the ids and names start empty.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class RegionDeviceInfo
    {
        [JsonProperty("regionId")]
        public string RegionId { get; set; } = string.Empty;

        [JsonProperty("regionName")]
        public string RegionName { get; set; } = string.Empty;

        [JsonProperty("parentId")]
        public string ParentId { get; set; } = string.Empty;

        [JsonProperty("devInfoId")]
        public string DevInfoId { get; set; } = string.Empty;

        [JsonProperty("devName")]
        public string DevName { get; set; } = string.Empty;

        [JsonProperty("devUnion")]
        public bool DevUnion { get; set; }

        /// <summary>
        /// Nullable, so a reply without devStatus leaves it null, unlike the int status fields that
        /// fall back to 0.
        /// </summary>
        [JsonProperty("devStatus")]
        public int? DevStatus { get; set; }
    }
}
