/*
 * Reply from switching live streaming on: a key, plus one item per device with its HD and VGA
 * preview addresses and its H5 page link.
 */
using System;
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response.Live
{
    public class OpenStatusInfo
    {
        /// <summary>
        /// Starts as an empty array, so a reply without a liveVos key still yields zero items
        /// instead of null.
        /// </summary>
        [JsonProperty("liveVos")]
        public OpenStatusItem[] LiveVos { get; set; } = Array.Empty<OpenStatusItem>();

        [JsonProperty("key")]
        public string Key { get; set; } = string.Empty;
    }

    public class OpenStatusItem
    {
        [JsonProperty("devId")]
        public string DevId { get; set; } = string.Empty;

        [JsonProperty("devName")]
        public string DevName { get; set; } = string.Empty;

        [JsonProperty("previewHDUrl")]
        public string PreviewHdUrl { get; set; } = string.Empty;

        [JsonProperty("previewVGAUrl")]
        public string PreviewVgaUrl { get; set; } = string.Empty;

        [JsonProperty("h5Url")]
        public string H5Url { get; set; } = string.Empty;
    }
}
