using System;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// 消息推送上报的结果
    /// </summary>
    public class NarChanneMessagePushInfo
    {
        /// <summary>
        /// 列表
        /// </summary>
        public DeviceChannelMessagePushInfo[] InfoList { get; set; } = Array.Empty<DeviceChannelMessagePushInfo>();
    }

}
