/*
 * Task audio list reply; AudioList has no JsonProperty, so its JSON key is matched by the property
 * name, and it starts empty.
 */
using System;
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class TaskAudioListInfo
    {
        [JsonProperty("totalSize")]
        public int TotalSize { get; set; }

        [JsonProperty("audioListStatus")]
        public int AudioListStatus { get; set; }

        public AudioStatusItemInfo[] AudioList { get; set; } = Array.Empty<AudioStatusItemInfo>();
    }
}
