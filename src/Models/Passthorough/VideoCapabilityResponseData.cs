/*
 * Models a device's video stream data: one object carries both the selectable options
 * (video_capability) and the current settings (video). Each part is split into main and minor
 * streams. The options classes hold string arrays of allowed values, while the config classes hold
 * one string per setting, so each config field has a matching options array (EncodeType with
 * EncodeTypes, Bitrate with Bitrates). Every member is marked non-null with default! but is given
 * no object, so any key missing from the JSON leaves that member null.
 */
namespace PELVAVIO.TPLINK.SDK.Models.Passthorough
{
    /// <summary>
    /// 视频参数
    /// </summary>
    public class VideoCapabilityResponseData
    {
        /// <summary>
        /// 支持的可选项列表
        /// </summary>
        [Newtonsoft.Json.JsonProperty("video_capability")]

        public VideoCapability_Options VideoCapability { get; set; } = default!;
        /// <summary>
        /// 设备中配置项
        /// </summary>
        [Newtonsoft.Json.JsonProperty("video")]
        public VideoCapability_Config Video { get; set; } = default!;
    }

    #region 设备中配置项数据结构
    /// <summary>
    /// Current settings per stream; Main and Minor share one model type, so a field added to
    /// VideoCapability_Config_Model appears for both streams.
    /// </summary>
    public class VideoCapability_Config
    {
        /// <summary>
        /// 主码流
        /// </summary>
        [Newtonsoft.Json.JsonProperty("main")]
        public VideoCapability_Config_Model Main { get; set; } = default!;
        /// <summary>
        /// 子码流
        /// </summary>
        [Newtonsoft.Json.JsonProperty("minor")]
        public VideoCapability_Config_Model Minor { get; set; } = default!;
    }

    /// <summary>
    /// Every setting, numeric ones like bitrate and frame rate included, is typed as string, so
    /// callers must parse these values before doing any arithmetic or comparing them by size.
    /// </summary>
    public class VideoCapability_Config_Model
    {
        /// <summary>
        /// 码率类型, `CVBR` `CBR`
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bitrate_type")]
        public string BitrateType { get; set; } = default!;
        /// <summary>
        /// 码流名称
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; } = default!;
        /// <summary>
        /// 码率（0、512等）
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bitrate")]
        public string Bitrate { get; set; } = default!;
        /// <summary>
        /// 码率（0、512等）
        /// </summary>
        [Newtonsoft.Json.JsonProperty("default_bitrate")]
        public string DefaultBitrate { get; set; } = default!;
        /// <summary>
        /// 智能编码总开关；`off` `on`
        /// </summary>
        [Newtonsoft.Json.JsonProperty("smart_codec")]
        public string SmartCodec { get; set; } = default!;
        /// <summary>
        /// 帧率
        /// </summary>
        [Newtonsoft.Json.JsonProperty("frame_rate")]
        public string FrameRate { get; set; } = default!;
        /// <summary>
        /// 分辨率
        /// </summary>
        [Newtonsoft.Json.JsonProperty("resolution")]
        public string Resolution { get; set; } = default!;
        /// <summary>
        /// 画质
        /// </summary>
        [Newtonsoft.Json.JsonProperty("quality")]
        public string Quality { get; set; } = default!;
        /// <summary>
        /// H264 H265
        /// </summary>
        [Newtonsoft.Json.JsonProperty("encode_type")]
        public string EncodeType { get; set; } = default!;
        /// <summary>
        /// 自动切换H264 on/off
        /// </summary>
        [Newtonsoft.Json.JsonProperty("socialshare_auto_h264")]
        public string SocialshareAutoH264 { get; set; } = default!;
    }

    #endregion
    #region 可选项数据结构
    /// <summary>
    /// Selectable values per stream, mirroring the main/minor split of VideoCapability_Config.
    /// </summary>
    public class VideoCapability_Options
    {
        /// <summary>
        /// 主码流
        /// </summary>
        [Newtonsoft.Json.JsonProperty("main")]
        public VideoCapability_Options_Model Main { get; set; } = default!;
        /// <summary>
        /// 子码流
        /// </summary>
        [Newtonsoft.Json.JsonProperty("minor")]
        public VideoCapability_Options_Model Minor { get; set; } = default!;
    }

    /// <summary>
    /// Each array pairs with a single-valued field of VideoCapability_Config_Model, such as
    /// Resolutions with Resolution and FrameRates with FrameRate. The JSON keys are plural forms,
    /// qualitys included, and changing a key string breaks the mapping to the payload. An array
    /// absent from the JSON stays null despite default!.
    /// </summary>
    public class VideoCapability_Options_Model
    {
        /// <summary>
        /// `h264` `h265`
        /// </summary>
        [Newtonsoft.Json.JsonProperty("encode_types")]
        public string[] EncodeTypes { get; set; } = default!;
        /// <summary>
        /// 码率列表
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bitrates")]
        public string[] Bitrates { get; set; } = default!;
        /// <summary>
        /// 画质列表（`lowest` `low` `normal` `high` `highest`）
        /// </summary>
        [Newtonsoft.Json.JsonProperty("qualitys")]
        public string[] Qualitys { get; set; } = default!;
        /// <summary>
        /// 帧率列表
        /// </summary>
        [Newtonsoft.Json.JsonProperty("frame_rates")]
        public string[] FrameRates { get; set; } = default!;
        /// <summary>
        /// 码率类型列表（`CVBR` `CBR`）
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bitrate_types")]
        public string[] BitrateTypes { get; set; } = default!;
        /// <summary>
        /// 分辨率列表
        /// </summary>
        [Newtonsoft.Json.JsonProperty("resolutions")]
        public string[] Resolutions { get; set; } = default!;
    }
    #endregion
}
