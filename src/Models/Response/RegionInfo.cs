using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// 区域信息
    /// </summary>
    public class RegionInfo
    {
        /// <summary>
        /// 区域级别
        /// </summary>
        public long RegionLevel { get; set; }

        /// <summary>
        /// 区域排序
        /// </summary>
        public long Order { get; set; }

        /// <summary>
        /// 父区域id
        /// </summary>
        public long ParentId { get; set; }

        /// <summary>
        /// 系统类型
        /// </summary>
        public long SysType { get; set; }

        /// <summary>
        /// 是否包含子区域
        /// </summary>
        public long HasChildren { get; set; }

        /// <summary>
        /// 区域类型
        /// </summary>
        public long RegionType { get; set; }

        /// <summary>
        /// 区域id(区域的主键)
        /// </summary>
        public string RegionId { get; set; } = string.Empty;

        /// <summary>
        /// 区域名称
        /// </summary>
        public string RegionName { get; set; } = string.Empty;

        /// <summary>
        /// 项目id
        /// </summary>
        public string ProjectId { get; set; } = string.Empty;

        /// <summary>
        /// 数据分支
        /// </summary>
        public string RegionBranch { get; set; } = string.Empty;
    }
}
