using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// 音频信息
    /// </summary>
    public class VoiceFileInfo : VoiceFileInfoBase
    {
        /// <summary>
        /// 音频错误码
        /// </summary>
        [JsonProperty("errorCode")]
        public int ErrorCode { get; set; }

        /// <summary>
        /// 音频类型（0-普通文件 1-直接录制文件 2-分片录制文件）
        /// </summary>
        [JsonProperty("type")]
        public int Type { get; set; }

        /// <summary>
        /// 音频采样率,单位kHz（目前仅展示0 1 2 3 4 5 6 7，设备未存储站或处于传输中为-1）
        /// </summary>
        [JsonProperty("sampleRate")]
        public int SampleRate { get; set; }

        /// <summary>
        /// 音频采样大小,单位Bit
        /// </summary>
        [JsonProperty("bitWidth")]
        public int BitWidth { get; set; }

        /// <summary>
        /// 声道数
        /// </summary>
        [JsonProperty("channel")]
        public int Channel { get; set; }

        /// <summary>
        /// 音频声音大小(volume) 0-10
        /// </summary>
        [JsonProperty("volume")]
        public int Volume { get; set; }

        /// <summary>
        /// 音频格式：暂时为wav
        /// </summary>
        [JsonProperty("format")]
        public string Format { get; set; } = string.Empty;
    }
}
