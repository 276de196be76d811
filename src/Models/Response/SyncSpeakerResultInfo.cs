/*
 * Extends DeviceInfoBaseList with a single sync percent; a missing percent reads as 0, the same
 * value as a sync that has just started.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class SyncSpeakerResultInfo : DeviceInfoBaseList
    {
        /// <summary>
        /// 若同步中，此处展示同步进度0～100；若同步失败，此处展示-1
        /// </summary>
        [JsonProperty("percent")]
        public long Percent { get; set; }
    }
}
