using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// sdk码流地址
    /// </summary>
    public class SdkStreamUrlInfo
    {
        /// <summary>
        /// sdk码流地址
        /// </summary>
        public string SdkStreamUrl { get; set; } = string.Empty;
    }

}
