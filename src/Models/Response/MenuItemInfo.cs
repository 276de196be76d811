/*
 * One menu entry read from a JSON reply, holding its numeric ids and ordering as longs and its
 * text attributes as strings that start empty.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Response
{
    public class MenuItemInfo
    {
        [JsonProperty("menuId")]
        public long MenuId { get; set; }

        [JsonProperty("menuType")]
        public long MenuType { get; set; }

        /// <summary>
        /// A parent id of 0 is also what a reply without parentId produces, so the two cases can't
        /// be told apart.
        /// </summary>
        [JsonProperty("parentId")]
        public long ParentId { get; set; }

        [JsonProperty("menuOrder")]
        public long MenuOrder { get; set; }

        [JsonProperty("menuName")]
        public string MenuName { get; set; } = string.Empty;

        [JsonProperty("menuUrl")]
        public string MenuUrl { get; set; } = string.Empty;
        
        [JsonProperty("menuCategory")]
        public string MenuCategory { get; set; } = string.Empty;
        
        [JsonProperty("sysType")]
        public string SysType { get; set; } = string.Empty;
        
        [JsonProperty("menuIcon")]
        public string MenuIcon { get; set; } = string.Empty;
        
        [JsonProperty("groupType")]
        public string GroupType { get; set; } = string.Empty;
    }
}
