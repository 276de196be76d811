/*
 * Wraps the playlist, playback recording and event-history endpoints. Every method gets the
 * current access token from the shared SDKClient, builds its URL on the client's JSS host and
 * signs the request through that client. JSON bodies are signed from the request object, query
 * requests from their parameter list, and requests with neither from an empty parameter set. Typed
 * results are read from the response's ResultData, while delete and modify return the raw
 * OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PELVAVIO.TPLINK.SDK.Helper;
using PELVAVIO.TPLINK.SDK.Models.Request.Live;
using PELVAVIO.TPLINK.SDK.Models.Response.Live;

namespace PELVAVIO.TPLINK.SDK
{
    /// <summary>
    /// 直播管理
    /// </summary>
    public class SDKLive
    {
        /// <summary>
        /// Shared client for tokens, the host URL, the configuration and signing.
        /// </summary>
        private readonly SDKClient _sdkClient;
        public SDKLive(SDKClient sdkClient)
        {
            _sdkClient = sdkClient;
        }

        #region 播放列表管理

        /// <summary>
        /// 创建播放列表
        /// </summary>
        public async Task<RspPlaylistCreate> CreatePlaylistAsync(ReqPlaylistCreate req)
        {
            string accessToken = await _sdkClient.GetCurrentAccessTokenAsync();
            string requestUrl = $"{_sdkClient.GetJssHttpsUrl}/api/v1.0/stream/play/list";
            // ClientID is set before serializing and signing, so both the body and the signature
            // include it.
            req.ClientID = _sdkClient.ApiConfiguration.ClientID;

            return (await HttpHelper.PostAsync(requestUrl, opJson: JsonHelper.Serialize(req), rowSign: _sdkClient.RowSignApiJsonString(req), accessToken: accessToken)).ResultData.ToObject<RspPlaylistCreate>();
        }

        /// <summary>
        ///  获取播放列表
        ///</summary>
        public async Task<RspPlaylist> GetPlaylistAsync()
        {
            string accessToken = await _sdkClient.GetCurrentAccessTokenAsync();
            string requestUrl = $"{_sdkClient.GetJssHttpsUrl}/api/v1.0/stream/play/list";
            // This GET has no query parameters, so an empty parameter set is signed.
            return (await HttpHelper.GetAsync(requestUrl, rowSign: _sdkClient.RowSignApiParams(new()), accessToken: accessToken)).ResultData.ToObject<RspPlaylist>();
        }

        /// <summary>
        /// 删除播放列表
        ///</summary>
        public async Task<OperationResult> DelPlaylistAsync(string playListId)
        {
            string accessToken = await _sdkClient.GetCurrentAccessTokenAsync();
            // The playlist ID appears only in the path and not in the signed data.
            string requestUrl = $"{_sdkClient.GetJssHttpsUrl}/api/v1.0/stream/play/list/{playListId}";

            return await HttpHelper.DeleteAsync(requestUrl, rowSign: _sdkClient.RowSignApiParams(new()), accessToken: accessToken);
        }

        /// <summary>
        /// 修改播放列表配置
        ///</summary>
        public async Task<OperationResult> ModifyPlaylistAsync(ReqModifyPlaylist req)
        {
            string accessToken = await _sdkClient.GetCurrentAccessTokenAsync();
            // The ID is taken from the request, which is also serialized whole as the PUT body.
            string requestUrl = $"{_sdkClient.GetJssHttpsUrl}/api/v1.0/stream/play/list/{req.PlayListId}";
            return await HttpHelper.PutAsync(requestUrl, opJson: JsonHelper.Serialize(req), rowSign: _sdkClient.RowSignApiJsonString(req), accessToken: accessToken);
        }

        #endregion

        #region 录像管理
        /// <summary>
        /// 查询回放录像的日历
        ///</summary>
        public async Task<RspCqueryPlaybackCalendar> CqueryPlaybackCalendarAsync(string devID)
        {
            string accessToken = await _sdkClient.GetCurrentAccessTokenAsync();
            string requestUrl = $"{_sdkClient.GetJssHttpsUrl}/api/v1.0/stream/playback/list";

            // The same list is sent as the query string and also signed, so the two always match.
            List<RequestParam> paramList = new()
            {
                new RequestParam("devID", devID)
            };
            return (await HttpHelper.GetAsync(requestUrl, paramList: paramList, rowSign: _sdkClient.RowSignApiParams(paramList), accessToken: accessToken)).ResultData.ToObject<RspCqueryPlaybackCalendar>();
        }

        /// <summary>
        /// 查询回放录像的列表
        ///</summary>
        public async Task<RspCqueryPlaybackCalendar> CqueryPlaybackAsync(ReqCqueryPlayback req)
        {
            string accessToken = await _sdkClient.GetCurrentAccessTokenAsync();
            string requestUrl = $"{_sdkClient.GetJssHttpsUrl}/api/v1.0/stream/playback/list";

            // The numeric fields are cast to their enums and sent as text: a value that matches a
            // defined member is sent as that member's name, while an undefined number is sent as
            // its digits, which is how Enum.ToString behaves.
            List<RequestParam> paramList = new()
            {
                new RequestParam("startTime", req.StartTime.ToString()),
                new RequestParam("endTime", req.EndTime.ToString()),
                new RequestParam("scaleType", ((LiveScaleType)req.ScaleType).ToString()),
                new RequestParam("page", req.Page.ToString()),
                new RequestParam("size", req.Size.ToString()),
                new RequestParam("from", ((LiveRecordFrom)req.From).ToString()),
                new RequestParam("to", ((LiveRecordTo)req.To).ToString()),
                new RequestParam("devID", req.DevID)
            };
            // Uses the same path as the calendar query and differs from it only by its parameters;
            // its result is read into the same calendar type.
            return (await HttpHelper.GetAsync(requestUrl, paramList: paramList, rowSign: _sdkClient.RowSignApiParams(paramList), accessToken: accessToken)).ResultData.ToObject<RspCqueryPlaybackCalendar>();
        }
        #endregion

        #region 历史事件  

        /// <summary>
        /// Posts the event-history query as JSON, with the client ID filled in before serializing
        /// and signing.
        /// </summary>
        public async Task<RspEventHistory> GetEventHistoryAsync(ReqEventHistory req)
        {
            string accessToken = await _sdkClient.GetCurrentAccessTokenAsync();
            string requestUrl = $"{_sdkClient.GetJssHttpsUrl}/api/v1.0/stream/event/history";
            req.ClientID = _sdkClient.ApiConfiguration.ClientID;
            return (await HttpHelper.PostAsync(requestUrl, opJson: JsonHelper.Serialize(req), rowSign: _sdkClient.RowSignApiJsonString(req), accessToken: accessToken)).ResultData.ToObject<RspEventHistory>();
        }
        #endregion
    }
}
