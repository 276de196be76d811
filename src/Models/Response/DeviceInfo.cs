/*
 * Maps device records at two levels. DeviceInfoBase holds the fields a short listing carries:
 * index, name, type text and status. DeviceInfo adds the project, region and install location. The
 * type is kept as a string, so a comparison must use the text and not the enum.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// 设备简略信息
    /// </summary>
    public class DeviceInfoBase
    {
        [JsonProperty("deviceIndex")]
        public string DeviceIndex { get; set; } = string.Empty;

        [JsonProperty("deviceName")]
        public string DeviceName { get; set; } = string.Empty;

        /// <summary>
        /// The Description text of a DeviceTypeEnums member.
        /// </summary>
        [JsonProperty("deviceType")]
        public string DeviceType { get; set; } = string.Empty;

        /// <summary>
        /// A reply without deviceStatus leaves the enum's value 0.
        /// </summary>
        [JsonProperty("deviceStatus")]
        public DeviceStatusEnums DeviceStatus { get; set; }
    }

    /// <summary>
    /// 设备信息
    /// </summary>
    public class DeviceInfo : DeviceInfoBase
    {
        [JsonProperty("projectId")]
        public string ProjectId { get; set; } = string.Empty;

        [JsonProperty("regionId")]
        public string RegionId { get; set; } = string.Empty;

        [JsonProperty("installLocation")]
        public string InstallLocation { get; set; } = string.Empty;
    }
}
