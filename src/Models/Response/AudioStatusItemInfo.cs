/*
 * Adds an integer status to the shared audio fields.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class AudioStatusItemInfo : AudioBaseInfo
    {
        [JsonProperty("status")]
        public int Status { get; set; }
    }
}
