/*
 * Days of the week as single bits, so Sunday and Monday combine by OR into 3.
 */
using System;

namespace PELVAVIO.TPLINK.SDK.Models.Request.Live
{
    /// <summary>
    /// 星期
    /// </summary>
    [Flags]
    public enum LiveWeekDays
    {
        周日 = 1,
        周一 = 2,
        周二 = 4,
        周三 = 8,
        周四 = 16,
        周五 = 32,
        周六 = 64,
    }
}
