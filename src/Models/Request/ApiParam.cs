/*
 * Pairs a method name with a typed parameter object in one request envelope; the constructor fills
 * both.
 */
using Newtonsoft.Json;

namespace PELVAVIO.TPLINK.SDK.Models.Request
{
    /// <summary>
    /// API请求参数
    /// </summary>
    public class ApiParam<T> where T : class
    {
        public ApiParam(string method, T @params)
        {
            this.method = method;
            this.@params = @params;
        }

        public string? method { get; set; }

        public T? @params { get; set; }
    }
}
