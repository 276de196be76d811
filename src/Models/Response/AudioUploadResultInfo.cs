/*
 * Upload result that adds temporary Tencent COS token data to the inherited uuid.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class AudioUploadResultInfo : UuidInfo
    {
        [JsonProperty("tempCosVo")]
        public TencentCosTokenInfo TempCosVo { get; set; } = new TencentCosTokenInfo();
    }
}
