/*
 * Single URL reply, read from the url key and empty until set.
 */
using Newtonsoft.Json;
using COSXML.Auth;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class UrlInfo
    {
        /// <summary>
        /// url
        /// </summary>
        [JsonProperty("url")]
        public string Url { get; set; } = string.Empty;
    }
}
