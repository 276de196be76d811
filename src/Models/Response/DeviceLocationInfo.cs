/*
 * Holds a device's map point: longitude and latitude, a user-given name and two forms of address.
 * Each property maps to its camel-case key and is empty until set.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// 设备的地图点位信息, as SetLocationAsync sends it.
    /// </summary>
    public class DeviceLocationInfo
    {
        /// <summary>
        /// The coordinates stay strings, so the text given or received passes through with no
        /// numeric parsing or range check.
        /// </summary>
        [JsonProperty("longitude")]
        public string Longitude { get; set; } = string.Empty;

        [JsonProperty("latitude")]
        public string Latitude { get; set; } = string.Empty;

        [JsonProperty("userDefinedName")]
        public string UserDefinedName { get; set; } = string.Empty;

        [JsonProperty("formattedAddress")]
        public string FormattedAddress { get; set; } = string.Empty;

        [JsonProperty("address")]
        public string Address { get; set; } = string.Empty;
    }
}
