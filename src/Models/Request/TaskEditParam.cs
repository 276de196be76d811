namespace PELVAVIO.TPLINK.SDK.Models.Request
{
    /// <summary>
    /// 可编辑的任务参数
    /// </summary>
    public class TaskEditParam
    {
		/// <summary>
		/// 项目 ID
		/// </summary>
		[Newtonsoft.Json.JsonProperty("projectId")]
        public string ProjectId { get; set; } = string.Empty;
		/// <summary>
		/// 任务 ID
		/// </summary>
		[Newtonsoft.Json.JsonProperty("taskId")]
        public string TaskId { get; set; } = string.Empty;
		/// <summary>
		/// 区域 ID
		/// </summary>
		[Newtonsoft.Json.JsonProperty("regionId")]
        public string? RegionId { get; set; }
		/// <summary>
		/// 任务类型
		/// </summary>
		[Newtonsoft.Json.JsonProperty("taskType")]
        public TaskTypeEnums TaskType { get; set; }
        /// <summary>
        /// 音量
        /// </summary>
        [Newtonsoft.Json.JsonProperty("volume")]
        public int Volume { get; set; }
		/// <summary>
		/// 循环类型
		/// </summary>
		[Newtonsoft.Json.JsonProperty("loopType")]
        public TimedTaskLoopTypeEnums LoopType { get; set; }
        /// <summary>
        /// 循环参数
        /// </summary>
		[Newtonsoft.Json.JsonProperty("loopTypeParam")]
        public int? LoopTypeParam { get; set; }
        /// <summary>
        /// 任务状态;0-未激活 1-已激活
        /// </summary>
		[Newtonsoft.Json.JsonProperty("status")]
        public int? Status { get; set; }
        /// <summary>
        /// 执行时间
        /// </summary>
        [Newtonsoft.Json.JsonProperty("executePoint")]
        public string? ExecutePoint { get; set; }
		/// <summary>
		/// 执行日期
		/// </summary>
		[Newtonsoft.Json.JsonProperty("executeWeekDay")]
		public string? ExecuteWeekDay { get; set; }
		/// <summary>
		/// 任务有效性，执行次数任务不生效
		/// </summary>
		[Newtonsoft.Json.JsonProperty("permanent")]
        public bool? Permanent { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        [Newtonsoft.Json.JsonProperty("startDate")]
        public string? StartDate { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        [Newtonsoft.Json.JsonProperty("endDate")]
        public string? EndDate { get; set; }
    }
}
