using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// 项目信息
    /// </summary>
    public class ProjectInfo
    {
        /// <summary>
        /// 序号
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 项目ID（项目的主键）
        /// </summary>
        public string ProjectId { get; set; } = string.Empty;

        /// <summary>
        ///  项目名
        /// </summary>
        public string ProjectName { get; set; } = string.Empty;

        /// <summary>
        /// 创建时间
        /// </summary>
        public string CreateTime { get; set; } = string.Empty;

        /// <summary>
        /// 设备数量
        /// </summary>
        public int? DeviceNum { get; set; } = 0;

        /// <summary>
        /// 在线数量
        /// </summary>
        public int? OnlineNum { get; set; } = 0;
    }

}
