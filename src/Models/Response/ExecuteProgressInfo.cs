/*
 * Progress result for a batch change, adding counts on top of ProgressInfo's status code. The
 * counts are nullable, so a count missing from the reply stays null rather than reading as zero.
 * Failure details stay as a raw JToken for the caller to inspect.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class ExecuteProgressInfo : ProgressInfo
    {
        /// <summary>
        /// 总数
        /// </summary>
        [JsonProperty("totalNum")]
        public int? TotalNum { get; set; }

        /// <summary>
        /// 修改中数量
        /// </summary>
        [JsonProperty("uploadingNum")]
        public int? UploadingNum { get; set; }

        /// <summary>
        /// 修改成功数量
        /// </summary>
        [JsonProperty("successNum")]
        public int? SuccessNum { get; set; }

        /// <summary>
        /// 修改失败数量
        /// </summary>
        [JsonProperty("failNum")]
        public int? FailNum { get; set; }
        
        [JsonProperty("path")]
        public string? Path { get; set; }
        
        /// <summary>
        /// 修改失败的设备详情
        /// </summary>
        [JsonProperty("failList")]
        public JToken? FailList { get; set; }
    }
}
