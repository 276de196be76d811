using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response.Live
{
    /// <summary>
    /// Device that cannot go live, with the kind of product listed for it and its region.
    /// </summary>
    public class NotLiveDeviceInfo
    {/// <summary>
     /// 设备ID
     /// </summary>
        [JsonProperty("devId")]
        public string DevId { get; set; } = string.Empty;
        /// <summary>
        /// 设备名称
        /// </summary>
        [JsonProperty("devName")]
        public string DevName { get; set; } = string.Empty;
        /// <summary>
        /// 区域ID
        /// </summary>
        [JsonProperty("regionId")]
        public string RegionId { get; set; } = string.Empty;
        /// <summary>
        /// true 该设备上架的是年付商品
        /// false 该设备上架的是永久付商品
        /// </summary>
        [JsonProperty("isAnnualProduct")]
        public bool IsAnnualProduct { get; set; }
        /// <summary>
        /// 是否仅上架有功能限制的商品
        /// </summary>
        [JsonProperty("isAppLimitProduct")]
        public bool IsAppLimitProduct { get; set; }
    }
}
