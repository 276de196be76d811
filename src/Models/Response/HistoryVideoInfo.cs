/*
 * Maps two recording replies. HistoryVideoDatesInfo lists the dates on which one video device has
 * footage. HistoryVideoInfo holds the recordings within a span, each a HistoryVideoItemInfo with
 * start, end and alarm flag. The arrays start empty, so an omitted field gives no items.
 */
using System;
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// 有录像的日期
    /// </summary>
    public class HistoryVideoDatesInfo
    {
        [JsonProperty("videoDevId")]
        public string VideoDevId { get; set; } = string.Empty;

        /// <summary>
        /// yyyyMMdd
        /// </summary>
        [JsonProperty("dates")]
        public string[] Dates { get; set; } = Array.Empty<string>();
    }

    /// <summary>
    /// 录像列表
    /// </summary>
    public class HistoryVideoInfo
    {
        [JsonProperty("videos")]
        public HistoryVideoItemInfo[] Videos { get; set; } = Array.Empty<HistoryVideoItemInfo>();

        [JsonProperty("userId")]
        public string UserId { get; set; } = string.Empty;
    }

    /// <summary>
    /// 一段录像，起止时间为Unix时间戳(秒)
    /// </summary>
    public class HistoryVideoItemInfo
    {
        [JsonProperty("startTime")]
        public long StartTime { get; set; }

        /// <summary>
        /// A recording's length in seconds is EndTime minus StartTime; for example, 4600 - 1000 =
        /// 3600, one hour.
        /// </summary>
        [JsonProperty("endTime")]
        public long EndTime { get; set; }

        /// <summary>
        /// 0-普通录像，1-报警录像
        /// </summary>
        [JsonProperty("isAlarm")]
        public int IsAlarm { get; set; }
    }
}
