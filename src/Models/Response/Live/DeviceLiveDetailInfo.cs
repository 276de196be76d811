using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PELVAVIO.TPLINK.SDK.Models.Request.Live;

namespace PELVAVIO.TPLINK.SDK.Models.Response.Live
{
    /// <summary>
    /// Live settings of a device plus its page state and stream URLs. StartTime and EndTime are
    /// read as seconds since midnight, so a value of 30600 gives 08:30.
    /// </summary>
    public class DeviceLiveDetailInfo : LiveConfigParam
    {
        [JsonProperty("htmlStatus")]
        public int HtmlStatus { get; set; }

        /// <summary>
        /// This has no initializer, so it stays null when the reply leaves it out.
        /// </summary>
        [JsonProperty("liveHtmlVo")]
        public LiveHtmlDetail LiveHtmlVo { get; set; }

        [JsonProperty("devName")]
        public string DevName { get; set; } = string.Empty;

        [JsonProperty("mainUrl")]
        public string MainUrl { get; set; } = string.Empty;

        [JsonProperty("minorUrl")]
        public string MinorUrl { get; set; } = string.Empty;
        /// <summary>
        /// 获取开始时间
        /// </summary>
        public TimeSpan StartTimeSpan { get => TimeSpan.FromSeconds(this.StartTime); }
        /// <summary>
        /// 获取结束时间
        /// </summary>
        public TimeSpan EndTimeSpan { get => TimeSpan.FromSeconds(this.EndTime); }
        /// <summary>
        /// 一周内激活直播的天数
        /// </summary>
        public List<LiveWeekDays> WeekDayList { get => GetIndividualValues((LiveWeekDays)WeekDays); }
        /// <summary>
        /// 获取单独的值
        /// </summary>
        /// <param name="combinedValue"></param>
        /// <returns></returns>
        private static List<LiveWeekDays> GetIndividualValues(LiveWeekDays combinedValue)
        {
            // Splits the WeekDays flag value into one entry per day whose bit is set.
            List<LiveWeekDays> individualValues = new List<LiveWeekDays>();
            // Enum.GetValues returns the days in ascending numeric order, so the list follows that
            // order.
            foreach (LiveWeekDays day in Enum.GetValues(typeof(LiveWeekDays)))
            {
                // A member equal to zero would pass this test for every input and be added every
                // time.
                if ((combinedValue & day) == day)
                {
                    individualValues.Add(day);
                }
            }
            return individualValues;
        }
    }
}
