/*
 * Holds stream settings, defaulting to an empty array when omitted.
 */
using System;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class VideoStreamInfo
    {
        public StreamInfo[] StreamInfoList { get; set; } = Array.Empty<StreamInfo>();
    }
}
