/*
 * Builds the regional API host from the configured region and calls the two authorization
 * endpoints: a signed POST that checks the client's authorization and a signed GET that fetches a
 * URL access token. Both requests carry a signature built from the same configuration. It joins
 * the app key, the client ID and a Unix timestamp with an HMAC-SHA1, taken over the lowercased
 * client ID, method and timestamp followed by either the JSON body or the URL path.
 */
using System;
using System.Threading.Tasks;
using PELVAVIO.TPLINK.SDK.Helper;
using PELVAVIO.TPLINK.SDK.Models.Response;
using PELVAVIO.TPLINK.SDK.Models.Response.Auth;

namespace PELVAVIO.TPLINK.SDK
{
    /// <summary>
    /// SDK授权相关
    /// </summary>
    public class SDKAuth
    {
        private readonly ApiConfiguration _apiConfiguration;
        private readonly string _isvRegionUrl;
        public SDKAuth(ApiConfiguration apiConfiguration)
        {
            _apiConfiguration = apiConfiguration;

            // A region of "cn" in any letter case maps to no suffix, giving
            // jssapi.tplinkcloud.com.cn; any other value, such as "XY", is lowercased into
            // jssapixy.tplinkcloud.com.cn. IsvRegion must not be null, since Equals is called on
            // it.
            string regionName = _apiConfiguration.IsvRegion.Equals("cn", StringComparison.OrdinalIgnoreCase) ? "" : _apiConfiguration.IsvRegion.ToLower();

            _isvRegionUrl = string.Format("https://jssapi{0}.tplinkcloud.com.cn", regionName);

            Console.WriteLine($"当前接口地址:{_isvRegionUrl}");
        }

        /// <summary>
        /// row签名
        /// </summary>
        /// <param name="opJson"></param>
        /// <returns></returns>
        private string RowSignApi(string opJson)
        {
            // Seconds since the Unix epoch, read afresh on each call, so every signature carries
            // the moment it was built.
            string timestamp = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds().ToString();
            // The whole message is lowercased before hashing, and that includes the JSON body.
            string rowMsg = $"{_apiConfiguration.ClientID}{_apiConfiguration.Method}{timestamp}{opJson}".ToLower();
            string rowSign = $"{_apiConfiguration.AppKey}_{_apiConfiguration.ClientID}_{timestamp}_{EncryptHelper.HMACSHA1Encrypt(rowMsg, _apiConfiguration.SecretKey)}";
            return rowSign;
        }

        /// <summary>
        /// 给GET方式赋予绑定签名
        /// </summary>
        /// <returns></returns>
        private string GetSignForGetMethod(string urlPath)
        {
            string timestamp = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds().ToString();
            // Same scheme as the POST signature, except that the signed text ends with the request
            // path instead of a body; the caller passes the same path it appends to the host.
            string rowMsg = $"{_apiConfiguration.ClientID}{_apiConfiguration.Method}{timestamp}{urlPath}".ToLower();
            string rowSign = $"{_apiConfiguration.AppKey}_{_apiConfiguration.ClientID}_{timestamp}_{EncryptHelper.HMACSHA1Encrypt(rowMsg, _apiConfiguration.SecretKey)}";
            return rowSign;
        }

        #region 授权管理

        /// <summary>
        /// 获取授权详情
        /// </summary>
        /// <returns></returns>
        public async Task<AuthCheckRsp> GetAuthRspAsync()
        {
            string requestUrl = $"{_isvRegionUrl}/api/v1.0/auth/check";
            string opJson = JsonHelper.Serialize(new
            {
                clientID = _apiConfiguration.ClientID,
                method = _apiConfiguration.Method,
            });

            OperationResult operationResult = await HttpHelper.PostAsync(requestUrl, opJson: opJson, rowSign: RowSignApi(opJson));
            return operationResult.ResultData.ToObject<AuthCheckRsp>();
        }

        /// <summary>
        /// 根据节点授权token获取业务连云token
        ///</summary> 
        public async Task<AuthGetTokenRsp> GetUrlAccessTokenAsync()
        {
            string requestUrl = $"{_isvRegionUrl}/api/v1.0/openApiToken/getUrlAccessToken";
            OperationResult operationResult = await HttpHelper.GetWithHeaderAsync(requestUrl, rowSign: GetSignForGetMethod("/api/v1.0/openApiToken/getUrlAccessToken"));
            return operationResult.ResultData.ToObject<AuthGetTokenRsp>();
        }

        #endregion
    }
}
