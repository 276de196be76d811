using Newtonsoft.Json;
using System;

namespace PELVAVIO.TPLINK.SDK.Models.Request
{
    /// <summary>
    /// 设备位置信息参数
    /// </summary>
    public class DeviceLocationParam
    {
        /// <summary>
        /// 项目编号
        /// </summary>
        public string projectId { get; set; } = string.Empty;

        /// <summary>
        /// 设备编号
        /// </summary>
        public string[] deviceIndexList { get; set; } = Array.Empty<string>();

        /// <summary>
        /// 经度
        /// </summary>
        public string longitude { get; set; } = string.Empty;

        /// <summary>
        /// 纬度
        /// </summary>
        public string latitude { get; set; } = string.Empty;

        /// <summary>
        /// 位置名称
        /// </summary>
        public string userDefinedName { get; set; } = string.Empty;

        /// <summary>
        /// 格式化名称
        /// </summary>
        public string formattedAddress { get; set; } = string.Empty;

        /// <summary>
        /// 地址
        /// </summary>
        public string address { get; set; } = string.Empty;
    }



}
