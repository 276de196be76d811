using System;
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response.Live
{
    /// <summary>
    /// 可直播/直播中/不可直播的设备列表
    /// </summary>
    public class LiveDeviceListInfo<T> where T : class
    {
        /// <summary>
        /// 设备总数
        /// </summary>
        [JsonProperty("total")]
        public int Total { get; set; }
        /// <summary>
        /// 设备信息
        /// </summary>
        [JsonProperty("list")]
        public T[] List { get; set; } = Array.Empty<T>();
    }
}
