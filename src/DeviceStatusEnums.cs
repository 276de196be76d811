namespace PELVAVIO.TPLINK.SDK
{
    /// <summary>
	/// 设备状态
	/// </summary>
    public enum DeviceStatusEnums
    {
        /// <summary>
        /// 离线
        /// </summary>
        离线 = 0,

        /// <summary>
        /// 在线
        /// </summary>
        在线 = 1,

        /// <summary>
        /// 重启中
        /// </summary>
        重启中 = 2,

        /// <summary>
        /// 升级中
        /// </summary>
        升级中 = 3,

        /// <summary>
        /// 配置中
        /// </summary>
        配置中 = 4,

        /// <summary>
        /// 同步中
        /// </summary>
        同步中 = 5,

        /// <summary>
        /// 等待升级
        /// </summary>
        等待升级 = 6
    }
}
