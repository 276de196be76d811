using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response.Live
{
    /// <summary>
    /// 直播的静态信息
    /// </summary>
    public class LiveHtmlDetail
    {
        /// <summary>
        /// 直播源
        /// </summary>
        [JsonProperty("streamType")]
        public int StreamType { get; set; }
        /// <summary>
        /// 封面背景色
        /// </summary>
        [JsonProperty("backgroundColor")]
        public long BackgroundColor { get; set; }
        /// <summary>
        /// 直播播放时长（秒）
        /// </summary>
        [JsonProperty("playTime")]
        public int PlayTime { get; set; }
        /// <summary>
        /// 播放时长状态
        /// </summary>
        [JsonProperty("playTimeStatus")]
        public int PlayTimeStatus { get; set; }
        /// <summary>
        /// 直播模板编号 1经典、2科技
        /// </summary>
        [JsonProperty("templateId")]
        public int TemplateId { get; set; }
        /// <summary>
        /// 模版说明
        /// </summary>
        [JsonProperty("title")]
        public string Title { get; set; } = string.Empty;
        /// <summary>
        /// 封面图地址
        /// </summary>
        [JsonProperty("pictureUrl")]
        public string PictureUrl { get; set; } = string.Empty;
        /// <summary>
        /// 封面图名
        /// </summary>
        [JsonProperty("pictureName")]
        public string PictureName { get; set; } = string.Empty;
        /// <summary>
        /// 直播描述
        /// </summary>
        [JsonProperty("videoDescription")]
        public string VideoDescription { get; set; } = string.Empty;
        /// <summary>
        /// 设备控制密码
        /// </summary>
        [JsonProperty("password")]
        public string Password { get; set; } = string.Empty;
        /// <summary>
        /// 模板名称
        /// </summary>
        [JsonProperty("templateName")]
        public string TemplateName { get; set; } = string.Empty;

    }
}
