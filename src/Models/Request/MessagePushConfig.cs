/*
 * Push settings serialized as JSON; content types are stored as strings, and an ignored enum view
 * converts them in both directions.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Request
{
    public class MessagePushConfig
    {
        [JsonProperty("enterpriseId")]
        public string EnterpriseId { get; set; }

        [JsonProperty("serverUrl")]
        public string ServerUrl { get; set; } = string.Empty;

        [JsonProperty("msgContentType")]
        public string[] MsgContentType { get; set; } = Array.Empty<string>();

        [JsonProperty("openMsgTransport")]
        public string OpenMsgTransport { get; set; } = "1";

        [JsonIgnore]
        public AlarmMessageContentTypeEnums[] MsgContentTypeEnums
        {
            get
            {
                // Parses each string case-insensitively; a null array gives an empty result, and
                // an unrecognized name throws.
                return MsgContentType==null? Array.Empty<AlarmMessageContentTypeEnums>(): MsgContentType.Select(m => Enum.Parse<AlarmMessageContentTypeEnums>(m,true)).ToArray();
            }
            set
            {
                // A null value leaves the stored strings as they were; otherwise each enum is
                // written by its name, or by its number if undefined.
                if (value != null) { MsgContentType = value.Select(m => $"{m}").ToArray(); }
            }
        }
    }
}
