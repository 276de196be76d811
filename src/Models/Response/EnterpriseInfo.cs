/*
 * Maps one enterprise's id and name from the enterpriseId and enterpriseName keys; both default to
 * empty strings.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// 企业信息
    /// </summary>
    public class EnterpriseInfo
    {
        [JsonProperty("enterpriseId")]
        public string EnterpriseId { get; set; } = string.Empty;

        [JsonProperty("enterpriseName")]
        public string EnterpriseName { get; set; } = string.Empty;
    }
}
