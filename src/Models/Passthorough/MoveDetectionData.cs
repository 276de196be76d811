/*
 * Models motion-detection settings as the JSON path motion_detection → motion_det → a flat set of
 * switches and sensitivities. Each wrapper creates its child in its initializer, so the nested
 * path exists before deserialization fills it.
 */
namespace PELVAVIO.TPLINK.SDK.Models.Passthorough
{
    /// <summary>
    /// 移动侦测
    /// </summary>
    public class MoveDetectionData
    {
        [Newtonsoft.Json.JsonProperty("motion_detection")]
        public MoveDetection MotionDetection { get; set; } = new MoveDetection();
    }

    public class MoveDetection
    {
        [Newtonsoft.Json.JsonProperty("motion_det")]
        public MoveDetectionConfig MotionDet { get; set; } = new MoveDetectionConfig();
    }

    public class MoveDetectionConfig
    {
        /// <summary>
        /// 非机动车检测；打开 on 关闭 off
        /// </summary>
        [Newtonsoft.Json.JsonProperty("non_vehicle_enabled")]
        public string? NonVehicleEnabled { get; set; }
        /// <summary>
        /// Numeric sensitivity, kept apart from the textual low/middle/high Sensitivity below; it
        /// stays 0 when the key is missing.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("digital_sensitivity")]
        public int DigitalSensitivity { get; set; }
        /// <summary>
        /// 机动车检测；打开 on 关闭 off
        /// </summary>
        [Newtonsoft.Json.JsonProperty("vehicle_enabled")]
        public string? VehicleEnabled { get; set; }
        /// <summary>
        /// 模拟灵敏度`low` `middle` `high`
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sensitivity")]
        public string? Sensitivity { get; set; }
        /// <summary>
        /// 人员检测；打开 on 关闭 off
        /// </summary>
        [Newtonsoft.Json.JsonProperty("people_enabled")]
        public string PeopleEnabled { get; set; } = string.Empty;
        /// <summary>
        /// Enabled and PeopleEnabled default to an empty string rather than null, unlike the
        /// nullable switches above, so a missing key gives "" instead of on or off.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enabled")]
        public string Enabled { get; set; } = string.Empty;
    }
}
