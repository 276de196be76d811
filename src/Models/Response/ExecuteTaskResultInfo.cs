/*
 * Execute-task result that adds an optional task id and push URL to the inherited uuid.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class ExecuteTaskResultInfo : UuidInfo
    {
        [JsonProperty("taskId")]
        public string? TaskId { get; set; }
        [JsonProperty("pushUrl")]
        public string? PushUrl { get; set; }
    }
}
