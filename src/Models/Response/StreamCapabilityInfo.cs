/*
 * Lists, for one stream type, the option values offered for each encoding setting, all held as
 * strings.
 */
using Newtonsoft.Json;
using System;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class StreamCapabilityInfo
    {
        public string Type { get; set; } = string.Empty;
        /// <summary>
        /// Each array defaults to empty rather than null, so a payload that omits a field yields an
        /// empty list.
        /// </summary>
        public string[] EncodeTypes { get; set; } = Array.Empty<string>();
        public string[] FrameRates { get; set; } = Array.Empty<string>();
        public string[] BitRates { get; set; } = Array.Empty<string>();
        public string[] BitRateTypes { get; set; } = Array.Empty<string>();
        public string[] Resolutions { get; set; } = Array.Empty<string>();
        public string[] Qualities { get; set; } = Array.Empty<string>();
        public string[] DigitalQualityRange { get; set; } = Array.Empty<string>();
    }

}
