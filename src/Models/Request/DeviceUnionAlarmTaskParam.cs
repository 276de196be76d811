/*
 * Request body for an alarm-linked task on one device, giving the task, the event and alarm codes,
 * the region and device, and a repeat rule. Newtonsoft.Json writes each property under its
 * camelCase key, and the string ids start empty, so an unset id is sent as an empty string rather
 * than null.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Request
{
    public class DeviceUnionAlarmTaskParam
    {
        /// <summary>
        /// Starts empty, so a new body sends taskId as "" unless a caller sets it.
        /// </summary>
        [JsonProperty("taskId")]
        public string TaskId { get; set; } = string.Empty;

        /// <summary>
        /// 报警联动事件。<br/>
        ///  0：人体识别报警<br/>
        ///  1：声音监测报警<br/>
        ///  2：哭声侦测报警<br/>
        ///  3：车辆识别报警<br/>
        ///  4：宠物识别报警<br/>
        ///  5：老人情况识别报警
        /// </summary>
        [JsonProperty("taskType")]
        public int TaskType { get; set; }

        [JsonProperty("regionId")]
        public string RegionId { get; set; } = string.Empty;

        /// <summary>
        /// Together with RegionId, this ties the task to one device in one region; both default to
        /// empty strings.
        /// </summary>
        [JsonProperty("devInfoId")]
        public string DevInfoId { get; set; } = string.Empty;

        /// <summary>
        /// 设备检查到目标之后，产生的事件，决定了后面alarmType字段如何取值
        /// <para><see cref="DeviceEventEnums"/></para>
        /// </summary>
        [JsonProperty("alarmType")]
        public int AlarmType { get; set; }

        /// <summary>
        /// 间隔时间只对音视频有效
        /// </summary>
        [JsonProperty("duration")]
        public decimal Duration { get; set; }

        /// <summary>
        /// 循环类型<br/>
        /// </summary>
        [JsonProperty("loopType")]
        public TimedTaskLoopTypeEnums LoopType { get; set; }

        /// <summary>
        /// 循环其他参数。<br/>
        /// 不同循环类型，该字段含义不同
        /// </summary>
        [JsonProperty("loopTypeParam")]
        public int LoopTypeParam { get; set; }
    }
}
