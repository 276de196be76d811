using System;
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response.Enterprise
{
    /// <summary>
    /// 访问Enterprise的授权信息
    /// </summary>
    public class AccessTokenInfo
    {
        /// <summary>
        /// AccessToken
        /// </summary>
        [JsonProperty("accessToken")]
        public string AccessToken { get; set; } = string.Empty;

        /// <summary>
        /// 创建时间,帮助请求AccessToken（单位:秒）
        /// </summary>
        [JsonProperty("createTime")]
        public long CreateTime { get; set; }

        /// <summary>
        /// 过期时间（单位:秒）
        /// </summary>
        [JsonProperty("expireTime")]
        public long ExpireTime { get; set; }

        /// <summary>
        /// 是否失效
        /// </summary>
        public bool IsExpired => DateTimeOffset.FromUnixTimeSeconds(ExpireTime - 60) < DateTimeOffset.Now;
    }
}
