/*
 * Base progress reply that other replies extend; a missing status reads as 0, the in-progress
 * code.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class ProgressInfo
    {
        /// <summary>
        /// 当前进度状态，详细值定义如下。0-进行中，1-完成，2-失败，9-未知
        /// </summary>
        [JsonProperty("status")]
        public int Status { get; set; }
    }
}
