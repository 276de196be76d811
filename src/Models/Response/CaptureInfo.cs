/*
 * Data model for a capture response, holding a task identifier and an image address.
 */
namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// A new instance starts with both properties as empty strings, not null.
    /// </summary>
    public class CaptureInfo
    {
        /// <summary>
        /// 标识用于后续结果查询的任务标识符。
        /// </summary>
        public string TaskId { get; set; } = string.Empty;

        /// <summary>
        /// 抓拍图片地址
        /// </summary>
        public string ImgUrl { get; set; } = string.Empty;
    }
}
