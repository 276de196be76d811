namespace PELVAVIO.TPLINK.SDK
{
    /// <summary>
    /// Values are explicit and contiguous from 0 to 106, so numbers received from the server map
    /// directly onto members. Members are named in camelCase to match the server's type names, and
    /// renaming them changes what name-based enum serialization writes or accepts. Inserting or
    /// renumbering a member shifts every meaning that follows it, and any number outside this range
    /// still casts without error but matches no member.
    /// </summary>
    public enum AlarmMessageContentTypeEnums
    {
        /// <summary>
        /// 计划时间
        /// </summary>
        timing = 0,
        /// <summary>
        /// 检测到徘徊行为
        /// </summary>
        wanderingDetected = 1,
        /// <summary>
        /// 检测到移动
        /// </summary>
        movementDetected = 2,
        /// <summary>
        /// 人群入侵
        /// </summary>
        crowdDetected = 3,
        /// <summary>
        /// 设备遮挡/人遮挡
        /// </summary>
        shadeDetected = 4,
        /// <summary>
        /// 快速奔跑
        /// </summary>
        fastMoving = 5,
        /// <summary>
        /// 检测到越界
        /// </summary>
        overstepingBoundaryDetected = 6,
        /// <summary>
        /// 检测到停留
        /// </summary>
        parkingDetected = 7,
        /// <summary>
        /// 入侵检测
        /// </summary>
        areaIntruded = 8,
        /// <summary>
        /// 物品遗留
        /// </summary>
        itemsLeftBehind = 9,
        /// <summary>
        /// 有人靠近
        /// </summary>
        enterArea = 10,
        /// <summary>
        /// 物品被偷
        /// </summary>
        itemsTaken = 11,
        /// <summary>
        /// 有人离开
        /// </summary>
        leaveArea = 12,
        /// <summary>
        /// 音频异常
        /// </summary>
        audioAbnormal = 13,
        /// <summary>
        /// 虚焦检测
        /// </summary>
        defocusDetected = 14,
        /// <summary>
        /// 场景变更
        /// </summary>
        sceneChanged = 15,
        /// <summary>
        /// 面部检测 
        /// </summary>
        faceDetected = 16,
        /// <summary>
        /// 外部设备告警
        /// </summary>
        externalDeviceAlarm = 17,
        /// <summary>
        /// 视频丢失
        /// </summary>
        videoLost = 18,
        /// <summary>
        /// 视频异常
        /// </summary>
        videoMessage = 19,
        /// <summary>
        /// 人体检测
        /// </summary>
        humanDetected = 20,
        /// <summary>
        /// 车辆检测
        /// </summary>
        vehicleDetected = 21,
        /// <summary>
        /// 物品被移动
        /// </summary>
        itemsLeftAndTaken = 22,
        /// <summary>
        /// 哭声侦测
        /// </summary>
        cryDetected = 23,
        /// <summary>
        /// 高空抛物
        /// </summary>
        highAltitudeThrowing = 24,
        /// <summary>
        /// 电动车检测
        /// </summary>
        electromobileDetected = 25,
        /// <summary>
        /// 人员侵入
        /// </summary>
        someBodyPass = 26,
        /// <summary>
        /// 视频正常
        /// </summary>
        videoRecover = 27,
        /// <summary>
        /// vms nvr在线
        /// </summary>
        nvrDeviceOnline = 28,
        /// <summary>
        /// vms nvr离线
        /// </summary>
        nvrDeviceOffline = 29,
        /// <summary>
        /// vms ipc在线
        /// </summary>
        ipcDeviceOnline = 30,
        /// <summary>
        /// vms ipc离线
        /// </summary>
        ipcDeviceOffline = 31,
        /// <summary>
        /// vms变换盒在线
        /// </summary>
        vmsDeviceOnline = 32,
        /// <summary>
        /// vms变换盒离线
        /// </summary>
        vmsDeviceOffline = 33,
        /// <summary>
        /// vms视频源在线
        /// </summary>
        vpsDeviceOnline = 34,
        /// <summary>
        /// vms视频源离线
        /// </summary>
        vpsDeviceOffline = 35,
        /// <summary>
        /// vms解码器在线
        /// </summary>
        decoderDeviceOnline = 36,
        /// <summary>
        /// vms解码器离线
        /// </summary>
        decoderDeviceOffline = 37,
        /// <summary>
        /// vms音频广播在线
        /// </summary>
        nbsSpeakerDeviceOnline = 38,
        /// <summary>
        /// vms音频广播离线
        /// </summary>
        nbsSpeakerDeviceOffline = 39,
        /// <summary>
        /// NVR SD卡丢失
        /// </summary>
        SDCardLost = 40,
        /// <summary>
        /// NVR SD卡满
        /// </summary>
        SDCardFull = 41,
        /// <summary>
        /// NVR 硬盘丢失
        /// </summary>
        NVRHardDiskLost = 42,
        /// <summary>
        /// NVR 硬盘满
        /// </summary>
        NVRHardDiskFull = 43,
        /// <summary>
        /// NVR SD卡异常
        /// </summary>
        SDCardAbnormal = 44,
        /// <summary>
        /// NVR 硬盘异常
        /// </summary>
        NVRHardDiskAbnormal = 45,
        /// <summary>
        /// vms异常登录
        /// </summary>
        abnormalLogin = 46,
        /// <summary>
        /// POE交换机 POE端口异常
        /// </summary>
        PoEPortAbnormal = 47,
        /// <summary>
        /// POE交换机 POE端口功率超出端口功率上限
        /// </summary>
        PoEPortPowerOverLimit = 48,
        /// <summary>
        /// POE交换机 POE芯片温度异常
        /// </summary>
        PoEChipTemperatureAbnormal = 49,
        /// <summary>
        /// POE交换机 POE总功率超出交换机功率上限
        /// </summary>
        PoETotalPowerOverLimit = 50,
        /// <summary>
        /// vms剩余空间不足；sim卡流量异常
        /// </summary>
        flowExceedsThreshold = 51,
        /// <summary>
        /// NMS设备cpe在线
        /// </summary>
        cpeDeviceOnline = 52,
        /// <summary>
        /// NMS设备cpe离线
        /// </summary>
        cpeDeviceOffline = 53,
        /// <summary>
        /// NMS设备ac在线
        /// </summary>
        acDeviceOnline = 54,
        /// <summary>
        /// NMS设备ac离线
        /// </summary>
        acDeviceOffline = 55,
        /// <summary>
        /// NMS设备ap在线
        /// </summary>
        apDeviceOnline = 56,
        /// <summary>
        /// NMS设备ap离线
        /// </summary>
        apDeviceOffline = 57,
        /// <summary>
        /// NMS设备switch在线
        /// </summary>
        switchDeviceOnline = 58,
        /// <summary>
        /// NMS设备switch离线
        /// </summary>
        switchDeviceOffline = 59,
        /// <summary>
        /// NMS设备firewall在线
        /// </summary>
        firewallDeviceOnline = 60,
        /// <summary>
        /// NMS设备firewall离线
        /// </summary>
        firewallDeviceOffline = 61,
        /// <summary>
        /// NMS设备router在线
        /// </summary>
        routerDeviceOnline = 62,
        /// <summary>
        /// NMS设备router离线
        /// </summary>
        routerDeviceOffline = 63,
        /// <summary>
        /// NMS设备光纤收发器在线
        /// </summary>
        fiberConverterDeviceOnline = 64,
        /// <summary>
        /// NMS设备光纤收发器离线
        /// </summary>
        fiberConverterDeviceOffline = 65,
        /// <summary>
        /// NMS设备olt在线
        /// </summary>
        oltDeviceOnline = 66,
        /// <summary>
        /// NMS设备olt离线
        /// </summary>
        oltDeviceOffline = 67,
        /// <summary>
        /// NMS设备onu在线
        /// </summary>
        onuDeviceOnline = 68,
        /// <summary>
        /// NMS设备onu离线
        /// </summary>
        onuDeviceOffline = 69,
        /// <summary>
        /// NMS设备网控在线
        /// </summary>
        networkControllerDeviceOnline = 70,
        /// <summary>
        /// NMS设备网控离线
        /// </summary>
        networkControllerDeviceOffline = 71,
        /// <summary>
        /// 其他异常
        /// </summary>
        nmsOtherException = 72,
        /// <summary>
        /// 配置接入异常
        /// </summary>
        nmsAccessException = 73,
        /// <summary>
        /// 配置下发异常
        /// </summary>
        nmsConfigException = 74,
        /// <summary>
        /// 设备运行异常
        /// </summary>
        nmsDeviceException = 75,
        /// <summary>
        /// 网络环境安全
        /// </summary>
        nmsNetworkSafety = 76,
        /// <summary>
        /// 系统升级操作
        /// </summary>
        nmsSystemUpgrade = 77,
        /// <summary>
        /// 设备操作操作
        /// </summary>
        nmsDeviceOperate = 78,
        /// <summary>
        /// 调优操作
        /// </summary>
        nmsAdjust = 79,
        /// <summary>
        /// 端口异常
        /// </summary>
        nmsAbnormalPort = 80,
        /// <summary>
        /// 终端异常
        /// </summary>
        nmsTerminalException = 81,
        /// <summary>
        /// 充电站充电设备在线
        /// </summary>
        chargingHubDeviceOnline = 82,
        /// <summary>
        /// 充电站充电设备离线
        /// </summary>
        chargingHubDeviceOffline = 83,
        /// <summary>
        /// 充电站微型逆变器在线
        /// </summary>
        solarPowerDeviceOnline = 84,
        /// <summary>
        /// 充电站微型逆变器离线
        /// </summary>
        solarPowerDeviceOffline = 85,
        /// <summary>
        /// 检测到桩线连接异常
        /// </summary>
        spearheadConnectionAbnormalDetected = 86,
        /// <summary>
        /// 检测到电表通信故障
        /// </summary>
        meterCommunicationFailureDetected = 87,
        /// <summary>
        /// 检测到继电器故障
        /// </summary>
        relayFailureDetected = 88,
        /// <summary>
        /// 检测到温度过低
        /// </summary>
        temperatureLowDetected = 89,
        /// <summary>
        /// 检测到温度过高
        /// </summary>
        temperatureHighDetected = 90,
        /// <summary>
        /// 检测到漏电流
        /// </summary>
        leakageCurrentDetected = 91,
        /// <summary>
        /// 检测到过功率
        /// </summary>
        overPowerDetected = 92,
        /// <summary>
        /// 检测到过压
        /// </summary>
        overVoltageDetected = 93,
        /// <summary>
        /// 检测到欠压
        /// </summary>
        underVoltageDetected = 94,
        /// <summary>
        /// 检测到过频
        /// </summary>
        overFrequencyDetected = 95,
        /// <summary>
        /// 检测到欠频
        /// </summary>
        underFrequencyDetected = 96,
        /// <summary>
        /// 检测到相序异常
        /// </summary>
        phaseSequenceAbnormalDetected = 97,
        /// <summary>
        /// 接地异常
        /// </summary>
        downToEarthAbnormal = 98,
        /// <summary>
        /// 检测到绝缘电阻异常
        /// </summary>
        insulationResistanceAbnormalDetected = 99,
        /// <summary>
        /// RTC时间异常
        /// </summary>
        RTCTimeException = 100,
        /// <summary>
        /// 物联卡流量不足
        /// </summary>
        simInsufficientFlow = 101,
        /// <summary>
        /// 输出过载
        /// </summary>
        outputPowerOverload = 102,
        /// <summary>
        /// 紧急停机
        /// </summary>
        emergencyShutdown = 103,
        /// <summary>
        /// 短路异常
        /// </summary>
        shortCircuitException = 104,
        /// <summary>
        /// 哨兵异常
        /// </summary>
        checkPointException = 105,
        /// <summary>
        /// 内部通信异常
        /// </summary>
        internalCommunicationException = 106,
    }
}
