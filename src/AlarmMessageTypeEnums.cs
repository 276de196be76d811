namespace PELVAVIO.TPLINK.SDK
{
    /// <summary>
	/// 报警消息类型
	/// </summary>
    public enum AlarmMessageTypeEnums
    {
        /// <summary>
        /// 监控报警
        /// </summary>
        monitorAlarm = 0,

        /// <summary>
        /// 报警设备报警
        /// </summary>
        nmsDeviceAlarm = 1,

        /// <summary>
        /// 网络视频报警
        /// </summary>
        vmsDeviceAlarm = 2,

        /// <summary>
        /// 充电桩设备报警
        /// </summary>
        chargingStationDeviceAlarm = 3
    }
}
