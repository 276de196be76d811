/*
 * Current settings of one video stream, with each property mapped to its camelCase JSON name by an
 * explicit JsonProperty attribute.
 */
using Newtonsoft.Json;
using System;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class StreamInfo
    {
        /// <summary>
        /// Non-nullable, so a JSON null here makes Newtonsoft throw during conversion to int.
        /// </summary>
        [JsonProperty("digitalQuality")]
        public int DigitalQuality { get; set; }


        /// <summary>
        /// An absent field keeps the default 0, while an explicit JSON null stores null.
        /// </summary>
        [JsonProperty("virtualFrameNum")]
        public int? VirtualFrameNum { get; set; } = 0;

        [JsonProperty("quality")]
        public int Quality { get; set; }

        [JsonProperty("bitRate")]
        public int BitRate { get; set; }

        [JsonProperty("frameRate")]
        public int FrameRate { get; set; }

        /// <summary>
        /// Same pattern: absent gives false, explicit null gives null.
        /// </summary>
        [JsonProperty("ifOpenSmartCodec")]
        public bool? IfOpenSmartCodec { get; set; } = false;

        [JsonProperty("resolution")]
        public string Resolution { get; set; } = string.Empty;

        [JsonProperty("bitRateType")]
        public string BitRateType { get; set; } = string.Empty;

        [JsonProperty("encodeType")]
        public string EncodeType { get; set; } = string.Empty;

        [JsonProperty("type")]
        public string Type { get; set; } = string.Empty;
    }
}
