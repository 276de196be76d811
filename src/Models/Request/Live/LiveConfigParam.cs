namespace PELVAVIO.TPLINK.SDK.Models.Request.Live
{
    /// <summary>
    /// 直播/录制配置参数
    /// </summary>
    public class LiveConfigParam
    {
		/// <summary>
		/// 设备 ID
		/// </summary>
		[Newtonsoft.Json.JsonProperty("devId")]
        public string DevId { get; set; } = string.Empty;
        /// <summary>
        /// 开始时间-标识当天从0点开始的时间偏移秒数
        /// </summary>
        [Newtonsoft.Json.JsonProperty("startTime")]
        public long StartTime { get; set; }
        /// <summary>
        /// 结束时间-标识当天从0点开始的时间偏移秒数
        /// </summary>
        [Newtonsoft.Json.JsonProperty("endTime")]
        public long EndTime { get; set; }
        /// <summary>
        /// 生效的天筛选配置
        /// </summary>
        [Newtonsoft.Json.JsonProperty("weekDays")]
        public int WeekDays { get; set; }
    }
}
