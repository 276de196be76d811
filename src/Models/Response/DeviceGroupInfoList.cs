/*
 * Maps a device group listing: a total plus an array of group id and name pairs. The array starts
 * as the shared empty array, so a reply that leaves out list gives zero items, not null.
 */
using System;
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// 设备分组列表
    /// </summary>
    public class DeviceGroupInfoList
    {
        [JsonProperty("total")]
        public int Total { get; set; }

        [JsonProperty("list")]
        public DeviceGroupInfo[] List { get; set; } = Array.Empty<DeviceGroupInfo>();
    }

    public class DeviceGroupInfo
    {
        [JsonProperty("groupId")]
        public string GroupId { get; set; } = string.Empty;

        [JsonProperty("groupName")]
        public string GroupName { get; set; } = string.Empty;
    }
}
