/*
 * Lists device terminal types; each member carries a Description text that is its dotted name,
 * such as AUDIODEVICE.SPEAKER, while the member itself uses an underscore.
 */
using System.ComponentModel;

namespace PELVAVIO.TPLINK.SDK
{
    /// <summary>
	/// 设备终端类型，10-19表示VIDEO类设备
	/// </summary>
    public enum DeviceTypeEnums
    {
        [Description("NETWORKVIDEORECORDER")]
        NETWORKVIDEORECORDER = 1,
        [Description("SURVEILLANCECAMERA")]
        SURVEILLANCECAMERA = 2,
        [Description("AUDIODEVICE.SPEAKER")]
        AUDIODEVICE_SPEAKER = 11,
        [Description("VIDEO.SOLARPOWER")]
        VIDEO_SOLARPOWER = 12
    }
}
