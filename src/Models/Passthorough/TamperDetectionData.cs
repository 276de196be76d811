/*
 * Models tamper (occlusion) detection as the JSON path tamper_detection → tamper_det → settings.
 * Each wrapper creates its child in its initializer, so the path exists both for serialization and
 * when keys are missing.
 */
namespace PELVAVIO.TPLINK.SDK.Models.Passthorough
{
    /// <summary>
    /// 遮挡检测
    /// </summary>
    public class TamperDetectionData
    {
        [Newtonsoft.Json.JsonProperty("tamper_detection")]
        public TamperDetection TamperDetection { get; set; } = new TamperDetection();
    }

    public class TamperDetection
    {
        [Newtonsoft.Json.JsonProperty("tamper_det")]
        public TamperDetectionConfig TamperDet { get; set; } = new TamperDetectionConfig();
    }

    public class TamperDetectionConfig
    {
        /// <summary>
        /// Numeric sensitivity, held alongside the textual low/middle/high level; a missing key
        /// leaves it 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("digital_sensitivity")]
        public int DigitalSensitivity { get; set; }
        /// <summary>
        /// 检测到遮挡后持续告警；打开 on，关闭 off
        /// </summary>
        [Newtonsoft.Json.JsonProperty("constant_alarm_enabled")]
        public string? ConstantAlarmEnabled { get; set; }
        /// <summary>
        /// 灵敏度`low` `middle` `high`
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sensitivity")]
        public string? Sensitivity { get; set; }
        /// <summary>
        /// Empty string, not null, when the key is missing.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enabled")]
        public string Enabled { get; set; } = string.Empty;
    }
}
