using System.Collections.Generic;
using PELVAVIO.TPLINK.SDK.Models.Request.Live;

namespace PELVAVIO.TPLINK.SDK.Models.Response.Live
{
    /// <summary>
    /// A playlist as returned by the platform; the numeric fields are long here although the
    /// request model uses int.
    /// </summary>
    public class RspPlaylist
    {
        /// <summary>
        /// 通道配置
        /// </summary>
        public List<Dev> Devs { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateMan { get; set; }
        /// <summary>
        /// 企业ID
        /// </summary>
        public string EnterpriseID { get; set; }
        /// <summary>
        /// 播放任务ID
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// 播放任务名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 通道播放间隔
        /// </summary>
        public long Interval { get; set; }
        /// <summary>
        /// 循环播放周期(m)
        /// </summary>
        public long Total { get; set; }
        /// <summary>
        /// 播放方式
        /// </summary>
        public int Type { get; set; }
    }

    /// <summary>
    /// One channel entry in a returned playlist, together with its display names.
    /// </summary>
    public class Dev
    {
        /// <summary>
        /// 设备ID
        /// </summary>
        public string DevId { get; set; }
        /// <summary>
        /// 通道号
        /// </summary>
        public long Channel { get; set; }
        /// <summary>
        /// 播放时长
        /// </summary>
        public long PlayTime { get; set; }
        /// <summary>
        /// 播放时段
        /// </summary>
        public List<Schedule> Schedules { get; set; }
        /// <summary>
        /// 通道名称
        /// </summary>
        public string ChannelName { get; set; }
        /// <summary>
        /// 父通道名称
        /// </summary>
        public string ParentChannelname { get; set; }
        /// <summary>
        /// 父设备名称 
        /// </summary>
        public string ParentName { get; set; }
    }

    /// <summary>
    /// The time slot and per-weekday periods returned for a channel.
    /// </summary>
    public class Schedule
    {
        /// <summary>
        /// 开始时间
        /// </summary>
        public long Time { get; set; }

        /// <summary>
        /// 周一播放时段
        /// </summary>
        public List<int> TimeMonday { get; set; }
        /// <summary>
        /// 周二播放时段
        /// </summary>
        public List<int> TimeTuesday { get; set; }
        /// <summary>
        /// 周三播放时段
        /// </summary>
        public List<int> TimeWednesday { get; set; }
        /// <summary>
        /// 周四播放时段
        /// </summary>
        public List<int> TimeThursday { get; set; }
        /// <summary>
        /// 周五播放时段
        /// </summary>
        public List<int> TimeFriday { get; set; }
        /// <summary>
        /// 周六播放时段
        /// </summary>
        public List<int> TimeSaturday { get; set; }
        /// <summary>
        /// 周日播放时段
        /// </summary>
        public List<int> TimeSunday { get; set; }
    }
}
