/*
 * Holds the audio identity, name, duration and size fields that the other audio response models
 * inherit, with strings defaulting to empty.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class AudioBaseInfo
    {
        [JsonProperty("audioId")]
        public string AudioId { get; set; } = string.Empty;
        [JsonProperty("audioName")]
        public string AudioName { get; set; } = string.Empty;
        [JsonProperty("duration")]
        public long Duration { get; set; }
        [JsonProperty("size")]
        public long Size { get; set; }
    }
}
