/*
 * Temporary Tencent Cloud COS credentials as read from JSON: a secret id, a key and a session
 * token valid between StartTime and ExpiredTime, plus a bucket, its region and a path. Nothing
 * here checks expiry; the times stay raw numbers.
 */
using Newtonsoft.Json;
using COSXML.Auth;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// 访问腾讯云的授权信息
    /// </summary>
    public class TencentCosTokenInfo
    {
        [JsonProperty("startTime")]
        public long StartTime { get; set; }

        [JsonProperty("expiredTime")]
        public long ExpiredTime { get; set; }

        [JsonProperty("tempSecretId")]
        public string TempSecretId { get; set; } = string.Empty;

        [JsonProperty("tempSecretKey")]
        public string TempSecretKey { get; set; } = string.Empty;

        [JsonProperty("token")]
        public string Token { get; set; } = string.Empty;

        [JsonProperty("region")]
        public string Region { get; set; } = string.Empty;

        [JsonProperty("bucket")]
        public string Bucket { get; set; } = string.Empty;

        [JsonProperty("path")]
        public string Path { get; set; } = string.Empty;
    }
}
