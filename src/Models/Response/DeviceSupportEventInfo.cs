/*
 * Maps the event types a device supports, keyed by its device index. Each entry pairs integer
 * message type, subtype and alarm type codes with a display name.
 */
using System;
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class DeviceSupportEventInfo
    {
        [JsonProperty("deviceIndex")]
        public string DeviceIndex { get; set; } = string.Empty;
        [JsonProperty("list")]
        public DeviceSupportEventItem[] List { get; set; } = Array.Empty<DeviceSupportEventItem>();
    }

    /// <summary>
    /// One supported event, identified by its three integer codes.
    /// </summary>
    public class DeviceSupportEventItem
    {
        [JsonProperty("msgType")]
        public int MsgType { get; set; }

        [JsonProperty("msgSubType")]
        public int MsgSubType { get; set; }

        [JsonProperty("alarmType")]
        public int AlarmType { get; set; }

        [JsonProperty("typeName")]
        public string TypeName { get; set; } = string.Empty;
    }
}
