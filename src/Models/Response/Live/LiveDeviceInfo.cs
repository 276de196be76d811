/*
 * One device row in a live-streaming list, holding its identity, online and live flags, static
 * page status, cover image and click count as read from JSON. The status fields are plain ints, so
 * values outside the documented codes pass through unchecked. A missing field reads as 0, which
 * for deviceStatus and liveStatus means offline and down, and for htmlStatus means success.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response.Live
{
    public class LiveDeviceInfo
    {
        /// <summary>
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
        /// 设备状态。在线：1，离线：0
        /// </summary>
        [JsonProperty("deviceStatus")]
        public int DeviceStatus { get; set; }
        /// <summary>
        /// 设置上线状态。上线：1，下线：0
        /// </summary>
        [JsonProperty("liveStatus")]
        public int LiveStatus { get; set; }
        /// <summary>
        /// hls流格式：hls/{deviceId}/av
        /// </summary>
        [JsonProperty("hlsId")]
        public string HlsId { get; set; } = string.Empty;
        /// <summary>
        /// 当前静态信息的状态。成功：0，失败：1，进行中：2，未设置：3
        /// </summary>
        [JsonProperty("htmlStatus")]
        public int HtmlStatus { get; set; }
        /// <summary>
        /// 直播封面地址
        /// </summary>
        [JsonProperty("pictureUrl")]
        public string PictureUrl { get; set; } = string.Empty;
        /// <summary>
        /// 点击量
        /// </summary>
        [JsonProperty("visitTimes")]
        public long VisitTimes { get; set; }
    }
}
