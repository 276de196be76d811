/*
 * Maps one NVR channel's push switch. Absent fields give channel 0 and push turned off.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// NVR通道的消息推送开关
    /// </summary>
    public class DeviceChannelMessagePushInfo
    {
        [JsonProperty("channelId")]
        public int ChannelId { get; set; }

        [JsonProperty("messagePushEnabled")]
        public bool MessagePushEnabled { get; set; }
    }
}
