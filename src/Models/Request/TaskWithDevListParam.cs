using System;

namespace PELVAVIO.TPLINK.SDK.Models.Request
{
    /// <summary>
    /// 对特定设备列表进行操作的任务
    /// </summary>
    public class TaskWithDevListParam
    {
		/// <summary>
		/// 任务 ID
		/// </summary>
		[Newtonsoft.Json.JsonProperty("taskId")]
        public string TaskId { get; set; } = string.Empty;
		/// <summary>
		/// 设备 ID 列表
		/// </summary>
		[Newtonsoft.Json.JsonProperty("devList")]
        public string[] DevList { get; set; } = Array.Empty<string>();
    }
}
