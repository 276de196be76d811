/*
 * Audio file request body; Newtonsoft.Json writes the size, audioHash and name keys, and the
 * strings start empty, not null.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Request
{
    public class AudioFileParam
    {
        [JsonProperty("size")]
        public long Size { get; set; }

        [JsonProperty("audioHash")]
        public string AudioHash { get; set; } = string.Empty;

        [JsonProperty("name")]
        public string Name { get; set; } = string.Empty;
    }
}
