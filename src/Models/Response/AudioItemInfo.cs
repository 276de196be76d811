/*
 * Extends the shared audio fields with an upload time and an optional usage count.
 */
using System;
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class AudioItemInfo : AudioBaseInfo
    {
        [JsonProperty("uploadTime")]
        public long UploadTime { get; set; }
        /// <summary>
        /// Computed from UploadTime on each read and skipped by serialization.
        /// </summary>
        [JsonIgnore]
        public DateTime UpdateDateTime => Common.ConvertToUtcDateTime(UploadTime);
        [JsonProperty("usedNum")]
        public int? UsedNum { get; set; }
    }
}
