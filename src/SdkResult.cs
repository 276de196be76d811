using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PELVAVIO.TPLINK.SDK
{
    /// <summary>
    /// 接口返回结果
    /// </summary>
    public class SdkResult<T>
    {
        [JsonProperty("error_code")]
        public SdkResultCodeEnums Error_code { get; set; }

        [JsonProperty("msg")]
        public string Msg { get; set; } = string.Empty;

        [JsonProperty("result")]
        public T Result { get; set; }

        /// <summary>
        /// 失败列表
        /// </summary>
        [JsonProperty("failList")]
        public JObject[] FailList { get; set; }

        [JsonIgnore]
        public bool IsSuccess => Error_code == SdkResultCodeEnums.成功;

        /// <summary>
        /// The message with the label and number of its code.
        /// </summary>
        [JsonIgnore]
        public string FormatMsg => $"{Error_code}({(int)Error_code}):{Msg}";

        public static SdkResult<T> ErrResult(string msg, JObject[] failList = null)
        {
            return new SdkResult<T>() { Error_code = SdkResultCodeEnums.通用错误, Msg = msg, FailList = failList };
        }

        public static SdkResult<T> SuccessResult(string msg)
        {
            return new SdkResult<T>() { Error_code = SdkResultCodeEnums.成功, Msg = msg };
        }

        /// <summary>
        /// Keeps the code, message and fail list; the result is not carried over.
        /// </summary>
        public SdkResult<U> ConvertTo<U>()
        {
            return new SdkResult<U>() { Error_code = Error_code, Msg = Msg, FailList = FailList };
        }
    }
}
