/*
 * Task status codes, TASK_STATUS_NORMA as 0 and TASK_STATUS_ABNORMA as 1.
 */
namespace PELVAVIO.TPLINK.SDK
{
    /// <summary>
    /// 任务状态
    /// </summary>
    public enum TaskStatusEnums
    {
        TASK_STATUS_NORMA = 0,
        TASK_STATUS_ABNORMA = 1,
    }
}
