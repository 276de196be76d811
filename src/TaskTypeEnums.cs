/*
 * Task type codes 0 to 3: immediate, timed, union and speak.
 */
namespace PELVAVIO.TPLINK.SDK
{
    /// <summary>
    /// 任务类型
    /// </summary>
    public enum TaskTypeEnums
    {
        IMMEDIATE_TASK = 0,
        TIMED_TASK = 1,
        UNION_TASK = 2,
        SPEAK_TASK = 3,
    }
}
