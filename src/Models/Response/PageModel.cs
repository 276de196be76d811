using System.Collections.Generic;
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    /// <summary>
    /// One page of a list; Total counts every match.
    /// </summary>
    public class PageModel<T>
    {
        [JsonProperty("total")]
        public int Total { get; set; }

        [JsonProperty("list")]
        public List<T> List { get; set; } = new List<T>();
    }
}
