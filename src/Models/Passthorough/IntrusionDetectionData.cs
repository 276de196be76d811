/*
 * Models intrusion-detection settings as the JSON path intrusion_detection → detection → enabled.
 * Each wrapper class creates its child in its initializer, so the nested objects already exist on
 * a new instance and stay in place when a key is missing from the JSON.
 */
namespace PELVAVIO.TPLINK.SDK.Models.Passthorough
{
    /// <summary>
    /// 入侵检测
    /// </summary>
    public class IntrusionDetectionData
    {
        [Newtonsoft.Json.JsonProperty("intrusion_detection")]
        public IntrusionDetection IntrusionDetection { get; set; } = new IntrusionDetection();
    }

    public class IntrusionDetection
    {
        [Newtonsoft.Json.JsonProperty("detection")]
        public IntrusionDetectionConfig Detection { get; set; } = new IntrusionDetectionConfig();
    }

    public class IntrusionDetectionConfig
    {
        [Newtonsoft.Json.JsonProperty("enabled")]
        public string Enabled { get; set; } = string.Empty;
    }
}
