/*
 * Sort direction codes sent to the API, ascending as 1 and descending as 2.
 */
namespace PELVAVIO.TPLINK.SDK.Models.Request
{
    /// <summary>
    /// 排序方式
    /// </summary>
    public enum SortEnum
    {
        ASC = 1,
        DESC = 2,
    }
}
