/*
 * Models human-shape detection as the JSON path people_detection → detection → sensitivity and
 * enabled. Each wrapper creates its child in its initializer, so the nested objects are present
 * even when keys are missing.
 */
namespace PELVAVIO.TPLINK.SDK.Models.Passthorough
{
    /// <summary>
    /// 人形检测
    /// </summary>
    public class PeopleDetectionData
    {
        [Newtonsoft.Json.JsonProperty("people_detection")]
        public PeopleDetection PeopleDetection { get; set; } = new PeopleDetection();
    }

    public class PeopleDetection
    {
        [Newtonsoft.Json.JsonProperty("detection")]
        public PeopleDetectionConfig Detection { get; set; } = new PeopleDetectionConfig();
    }

    public class PeopleDetectionConfig
    {
        /// <summary>
        /// 灵敏度：1 - 100
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sensitivity")]
        public int Sensitivity { get; set; }
        /// <summary>
        /// Holds the switch text; it stays an empty string when the key is missing.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enabled")]
        public string Enabled { get; set; } = string.Empty;
    }
}
