/*
 * Task id reply; with no JsonProperty, the key is matched by name.
 */
namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class TaskInfo
    {
        public string TaskId { get; set; } = string.Empty;
    }
}
