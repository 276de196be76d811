/*
 * Request body for creating a playlist, made of the list settings, the device channels it plays,
 * and each channel's schedules with one list of periods per weekday. Each property has a fixed
 * JSON name and a JsonPropertyOrder, so under System.Text.Json the keys are written in ascending
 * order: name (8) before devIDs (9), then type, interval and total, with the nested device and
 * schedule keys numbered from 13 upward. The type value decides which nested fields matter, as the
 * existing remarks describe.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using PELVAVIO.TPLINK.SDK.Models.Request.TimedTasks;

namespace PELVAVIO.TPLINK.SDK.Models.Request.Live
{
    /// <summary>
    /// 播放列表
    /// </summary>
    public class ReqPlaylistCreate
    {
        /// <summary>
        /// 播放列表配置 
        /// </summary>
        [JsonPropertyName("devIDs")]
        [JsonPropertyOrder(9)]
        public List<PlayListDev> Devs { get; set; }

        /// <summary>
        /// 播放列表名称
        /// </summary>
        [JsonPropertyName("name")]
        [JsonPropertyOrder(8)]
        public string Name { get; set; }

        /// <summary>
        ///   指定播放时段生效,0：循环播放,每轮周期内每个通道播放的时间 1:分段播放,每轮周期播放整个时间, 2:分日播放,在一天内分时间段播放设备列表 
        /// </summary>
        [JsonPropertyName("type")]
        [JsonPropertyOrder(10)]
        public PlayListTypeTypeEnums Type { get; set; }

        /// <summary>
        /// 通道播放间隔时间(s)
        /// </summary>
        [JsonPropertyName("interval")]
        [JsonPropertyOrder(11)]
        public int Interval { get; set; }

        /// <summary>
        /// 循环播放周期(m)
        /// </summary>
        [JsonPropertyName("total")]
        [JsonPropertyOrder(12)]
        public int Total { get; set; }
    }

    /// <summary>
    /// One entry in the devIDs array; despite that key, each entry holds a single device ID plus a
    /// channel number, a play time and its own schedule list.
    /// </summary>
    public class PlayListDev
    {
        /// <summary>
        /// 设备ID列表
        /// </summary>
        [JsonPropertyName("devID")]
        [JsonPropertyOrder(13)]
        public string DevID { get; set; }
        /// <summary>
        /// 环及设备内通道ID 
        /// </summary>
        [JsonPropertyName("channel")]
        [JsonPropertyOrder(14)]
        public int Channel { get; set; }

        /// <summary>
        /// 播放时长 PlayListTypeEnums为0的时候不需要添加playTime
        /// </summary>
        [JsonPropertyName("playTime")]
        [JsonPropertyOrder(15)]
        public int PlayTime { get; set; }

        /// <summary>
        ///  播放时段
        /// </summary>
        [JsonPropertyName("schedule")]
        [JsonPropertyOrder(16)]
        public List<PlayListTimePeriod> Schedule { get; set; }
    }

    /// <summary>
    /// One schedule period for a channel, holding a time value and seven optional lists, one per
    /// weekday, serialized as timeMonday through timeSunday.
    /// </summary>
    public class PlayListTimePeriod
    {
        /// <summary>
        /// 时间 PlayListTypeEnums为0或1的时候不需要添加时间，直接用0 -120
        /// </summary>
        [JsonPropertyName("time")]
        [JsonPropertyOrder(17)]
        public int Time { get; set; }

        /// <summary>
        /// 按星期的播放时间段 , PlayListTypeEnums为0或1的时候不需要添加MonDay - SunDay，直接用0 -120
        /// </summary>
        [JsonPropertyName("timeMonday")]
        [JsonPropertyOrder(18)]
        public List<int> MonDayTimePeriod { get; set; }
        /// <summary>
        /// The remaining weekdays follow the Monday pattern; a null list is still written as JSON
        /// null unless the serializer is configured to skip nulls.
        /// </summary>
        [JsonPropertyName("timeTuesday")]
        [JsonPropertyOrder(19)]
        public List<int> TuesDayTimePeriod { get; set; }
        [JsonPropertyName("timeWednesday")]
        [JsonPropertyOrder(20)]
        public List<int> WednesDayTimePeriod { get; set; }
        [JsonPropertyName("timeThursday")]
        [JsonPropertyOrder(21)]
        public List<int> ThursDayTimePeriod { get; set; }
        [JsonPropertyName("timeFriday")]
        [JsonPropertyOrder(22)]
        public List<int> FriDayTimePeriod { get; set; }
        [JsonPropertyName("timeSaturday")]
        [JsonPropertyOrder(23)]
        public List<int> SatuDayTimePeriod { get; set; }
        [JsonPropertyName("timeSunday")]
        [JsonPropertyOrder(24)]
        public List<int> SunDayTimePeriod { get; set; }
    }
}
