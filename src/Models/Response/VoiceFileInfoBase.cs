using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// 音频信息
    /// </summary>
    public class VoiceFileSimpleInfo
    {
        /// <summary>
        /// 音频fileId
        /// </summary>
        public string FileId { get; set; } = string.Empty;

        /// <summary>
        /// 音频description
        /// </summary>
        public string Text { get; set; } = string.Empty;
    }

    /// <summary>
    /// 音频信息
    /// </summary>
    public class VoiceFileInfoBase
    {
        /// <summary>
        /// 音频URL过期时长（上报当前时间后移X）
        /// </summary>
        [JsonProperty("expireTime")]
        public int ExpireTime { get; set; }

        /// <summary>
        /// 音频fileId
        /// </summary>
        [JsonProperty("fileId")]
        public string FileId { get; set; } = string.Empty;

        /// <summary>
        /// 音频URL
        /// </summary>
        [JsonProperty("voiceUrl")]
        public string VoiceUrl { get; set; } = string.Empty;
    }
}
