/*
 * Generic envelope that unwraps the JSON member responseData into T; stays null when that member
 * is absent.
 */
namespace PELVAVIO.TPLINK.SDK.Models.Passthorough
{
    public class TResponseData<T>
        where T : class
    {
        [Newtonsoft.Json.JsonProperty("responseData")]
        public T? ResponseData { get; set; }
    }
}
