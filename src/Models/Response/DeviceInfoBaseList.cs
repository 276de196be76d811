/*
 * Wraps the "list" array of DeviceInfoBase entries, empty when absent.
 */
using System;
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class DeviceInfoBaseList
    {
        [JsonProperty("list")]
        public DeviceInfoBase[] List { get; set; } = Array.Empty<DeviceInfoBase>();
    }
}
