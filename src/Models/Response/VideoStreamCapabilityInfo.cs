/*
 * Capability flags for video streams plus a per-type capability list; the flags are nullable, so
 * an absent value stays null instead of reading as false.
 */
using Newtonsoft.Json;
using System;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class VideoStreamCapabilityInfo
    {
        public bool? ThirdStreamSupport { get; set; }
        public bool? SmartCodecCapabilitySupport { get; set; }
        public bool? DigitalQualitySupport { get; set; }
        public bool? SingleStreamSupport { get; set; }
        public StreamCapabilityInfo[] StreamCapabilityList { get; set; } = Array.Empty<StreamCapabilityInfo>();
        public bool? RealTimePreview { get; set; }
        public object? SmartCodecCapability { get; set; }
    }
}
