/*
 * Maps an audio device record that carries its project, an optional region and the devices linked
 * to it. Each linked device has a name, map, region, type, address and integer priority.
 */
using System;
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class AudioUnionDeviceInfo
    {
        [JsonProperty("audioDevInfoId")]
        public string AudioDevInfoId { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to an empty array, so code can loop over it without a null check when the key
        /// is absent.
        /// </summary>
        [JsonProperty("devUnionList")]
        public UnionDeviceItem[] DevUnionList { get; set; } = Array.Empty<UnionDeviceItem>();
        [JsonProperty("projectId")]
        public string ProjectId { get; set; } = string.Empty;
        /// <summary>
        /// Nullable here, unlike UnionDeviceItem.RegionId, which defaults to empty.
        /// </summary>
        [JsonProperty("regionId")]
        public string? RegionId { get; set; }
    }

    /// <summary>
    /// One linked device entry inside DevUnionList.
    /// </summary>
    public class UnionDeviceItem
    {
        [JsonProperty("devInfoId")]
        public string DevInfoId { get; set; } = string.Empty;
        [JsonProperty("devName")]
        public string DevName { get; set; } = string.Empty;
        [JsonProperty("mapId")]
        public string MapId { get; set; } = string.Empty;
        [JsonProperty("priority")]
        public int Priority { get; set; }
        [JsonProperty("regionId")]
        public string RegionId { get; set; } = string.Empty;
        [JsonProperty("regionName")]
        public string RegionName { get; set; } = string.Empty;
        [JsonProperty("devType")]
        public string DevType { get; set; } = string.Empty;
        [JsonProperty("ipAddr")]
        public string IpAddr { get; set; } = string.Empty;
    }
}
