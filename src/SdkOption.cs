namespace PELVAVIO.TPLINK.SDK
{
    /// <summary>
    /// Platform address and credentials shared by every call.
    /// </summary>
    public class SdkOption
    {
        /// <summary>
        /// 平台地址
        /// </summary>
        public string BaseUrl { get; set; } = string.Empty;

        /// <summary>
        /// 企业ID
        /// </summary>
        public string EnterpriseId { get; set; } = string.Empty;

        /// <summary>
        /// 项目ID
        /// </summary>
        public string ProjectId { get; set; } = string.Empty;

        public string AK { get; set; } = string.Empty;

        public string SK { get; set; } = string.Empty;

        /// <summary>
        /// 终端ID
        /// </summary>
        public string TerminalId { get; set; } = string.Empty;
    }
}
