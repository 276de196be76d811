/*
 * Loop type codes for timed tasks, list loop as 0 and fixed time as 1.
 */
namespace PELVAVIO.TPLINK.SDK
{
    /// <summary>
    /// 定时任务循环类型
    /// </summary>
    public enum TimedTaskLoopTypeEnums
    {
        LOOP_TYPE_LIST_LOOP = 0,
        LOOP_TYPE_FIXED_TIME = 1,
    }
}
