/*
 * Wraps a remote HTTP platform API in static methods grouped into nested classes by area:
 * messages, voice files, video, broadcast, devices, enterprise, projects, regions and live
 * streams. Init must run first. It stores the shared SdkOption and builds the service provider
 * from which the HttpClient factory and AccessTokenService are taken. Each API method reaches the
 * server through SendRequestAsync or SendUploadFileRequestAsync. These build a configured client,
 * authenticate the request by access token or by signed header, and decode the body into
 * SdkResult<T>. Many operations chain calls, poll a progress endpoint until a status settles, or
 * page through results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Net.Mime;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using COSXML;
using COSXML.Auth;
using COSXML.Transfer;
using PELVAVIO.TPLINK.SDK.Models.Response;
using PELVAVIO.TPLINK.SDK.Models.Request;
using PELVAVIO.TPLINK.SDK.Models.Response.Enterprise;
using PELVAVIO.TPLINK.SDK.Models.Response.Live;
using PELVAVIO.TPLINK.SDK.Models.Request.Live;
using PELVAVIO.TPLINK.SDK.Models.Passthorough;
using PELVAVIO.TPLINK.SDK.Services;

namespace PELVAVIO.TPLINK.SDK
{
    /// <summary>
    /// Only static members are declared, so all state is shared process-wide: the option, the
    /// provider and the factory. Every nested class reads them through the private helpers below.
    /// Creating an instance gives no separate configuration.
    /// </summary>
    public class SdkClient
    {


        /// <summary>
        /// Null until Init runs. GetAccessToken resolves AccessTokenService through it with a
        /// null-conditional call, so before Init that lookup yields null and ends in an exception
        /// rather than a NullReferenceException.
        /// </summary>
        internal static ServiceProvider? ServiceProvider;
        /// <summary>
        /// Taken from ServiceProvider during Init and cached. GetHttpClient throws
        /// ArgumentNullException while it is still null, so every request sent before Init fails at
        /// the client-creation step.
        /// </summary>
        internal static IHttpClientFactory? httpClientFactory;

        public SdkClient()
        {
        }

        /// <summary>
        /// Sets the shared option and builds the provider that holds the HttpClient factory and
        /// AccessTokenService. Call it once before any other call.
        /// </summary>
        public static void Init(SdkOption sdkOption)
        {
            // The option is stored before the provider is built. It is read on every request for
            // BaseUrl and for signing, and some methods take EnterpriseId or ProjectId defaults
            // from it.
            option = sdkOption;
            // AccessTokenService is registered as a singleton, so every GetAccessToken call after
            // this reads the same instance. Calling Init again builds a new provider, and with it
            // a new service instance whose token state starts over.
            ServiceProvider = new ServiceCollection().AddHttpClient().AddSingleton<AccessTokenService>().BuildServiceProvider();
            // The factory is resolved once here so each request only calls CreateClient and does
            // not go back through the provider.
            httpClientFactory = ServiceProvider.GetRequiredService<IHttpClientFactory>();
        }


        /// <summary>
        /// Requests to these paths are not signed. SendRequestAsync appends the stored access token
        /// as a query parameter instead. Matching is exact string equality against the path as
        /// passed in, with no normalisation.
        /// </summary>
        public static string[] ApiListWithAccessToken = new[] {
        "/tums/live/v1/getLiveStatus",
        "/tums/live/v1/getLiveData"
    };
        /// <summary>
        /// For these paths a decoded response is not returned as it came. SendRequestAsync replaces
        /// it with SdkResult&lt;T&gt;.SuccessResult given only the decoded Msg, so its Error_code
        /// and Result are not passed on. A non-success HTTP status still yields an error result
        /// before this point.
        /// </summary>
        public static string[] ApiListWithIgnoreErrorResponse = new[] {
        "/tums/live/v1/getLiveStatus",
        "/tums/live/v1/getLiveData"
    };

        /// <summary>
        /// Starts as a default SdkOption so the field holds an object before Init, which then
        /// overwrites it. GetHttpClient takes BaseUrl from whatever instance is here at the time of
        /// each request.
        /// </summary>
        public static SdkOption option = new SdkOption();


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public static AccessTokenInfo? GetAccessToken()
        {
            // Yields null in two cases: when Init has not run, because ServiceProvider is null, or
            // when the service holds no AccessTokenInfo. Both end in the exception below.
            var result = ServiceProvider?.GetRequiredService<AccessTokenService>().AccessTokenInfo;
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }
            // Despite the nullable return type, this method does not return null. A missing token
            // throws instead, so SendRequestAsync can read AccessToken from the result without a
            // check.
            return result;
        }

        /// <summary>
        /// Each call makes a fresh client from the factory and sets its base address, a JSON Accept
        /// header and a timeout. Callers then add per-request headers such as X-Authorization to
        /// that client's defaults, which only works because the client is not shared between
        /// requests.
        /// </summary>
        private static HttpClient GetHttpClient()
        {
            if (httpClientFactory == null)
            {
                throw new ArgumentNullException("httpClientFactory");
            }


            if (option == null)
            {
                throw new ArgumentNullException("option");
            }

            HttpClient client = httpClientFactory.CreateClient();
            // BaseUrl must be an absolute URI, or the Uri constructor throws. The relative paths
            // passed to SendRequestAsync, such as /tums/resource/v2/getProjectDetails, are
            // resolved against it.
            client.BaseAddress = new Uri(option.BaseUrl);
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(MediaTypeNames.Application.Json));
            // The constructor takes hours, minutes and seconds, so this is a three-minute timeout
            // for each request.
            client.Timeout = new TimeSpan(0, 3, 0);
            return client;
        }

        /// <summary>
        /// Posts reqData as JSON to url and decodes the body as SdkResult&lt;T&gt;. A non-success
        /// HTTP status becomes an error result carrying the reason phrase. Exceptions from the
        /// network call or from decoding reach the caller unchanged. Almost every public method in
        /// the nested classes ends in a call to this helper.
        /// </summary>
        private static async Task<SdkResult<T>> SendRequestAsync<T>(string url, object reqData = null)
        {
            // The bare path is kept because url may gain a query string below. The ignore-error
            // check after decoding must compare against the path exactly as it appears in
            // ApiListWithIgnoreErrorResponse.
            var oldUrl = url;
            HttpClient client = GetHttpClient();
            // A token-listed path such as /tums/live/v1/getLiveStatus is sent as
            // /tums/live/v1/getLiveStatus?accessToken= followed by the token, with no signature
            // header. Every other path takes the else branch and is signed instead.
            if (ApiListWithAccessToken.Any(m => m == url))
            {
                // Throws ArgumentNullException when no token is available, so token-route calls
                // fail before any request is sent.
                var accessToken = GetAccessToken();
                url += "?accessToken=" + accessToken.AccessToken;

            }
            else
            {
                // Common.GenSignData receives the path, the shared option, the same reqData object
                // that is posted below, and the POST method. The header lands in this fresh
                // client's defaults, so it applies only to this request.
                client.DefaultRequestHeaders.Add("X-Authorization", Common.GenSignData(url, option, reqData, "POST", false));
            }


            // The response is awaited before the try block. An exception thrown by the post itself
            // leaves no response to dispose.
            var res = await client.PostAsJsonAsync(url, reqData);
            // The finally block disposes the response on every exit: the early error return, the
            // rewritten success for ignore-listed paths, the normal return, and a decoding
            // exception.
            try
            {
                if (!res.IsSuccessStatusCode)
                {
                    return SdkResult<T>.ErrResult(res.ReasonPhrase, null);
                }
                // ReadAsAsync picks a formatter from the response content type. The Accept header
                // set in GetHttpClient asks the server for JSON, which the default formatters
                // decode into SdkResult<T>.
                var finalRes = await res.Content.ReadAsAsync<SdkResult<T>>();

                if (ApiListWithIgnoreErrorResponse.Any(m => m == oldUrl))
                {
                    return SdkResult<T>.SuccessResult(finalRes.Msg);
                }

                return finalRes;
            }
            finally
            {
                res.Dispose();
            }
        }

        /// <summary>
        /// Uploads a file's raw bytes as the body, with the remaining arguments sent as a query
        /// string. Unlike SendRequestAsync, this helper always signs and never uses the token
        /// route. The signature is computed over the bare path with a null body, before the query
        /// string is appended.
        /// </summary>
        private static async Task<SdkResult<T>> SendUploadFileRequestAsync<T>(string url, object queryParams = null, string filePath = "")
        {
            HttpClient client = GetHttpClient();
            client.DefaultRequestHeaders.Add("X-Authorization", Common.GenSignData(url, option, null, "POST", false));
            // Only a non-blank path that does not exist throws here. A null or blank filePath
            // passes this check and goes on to File.ReadAllBytes.
            if (!String.IsNullOrWhiteSpace(filePath) && !File.Exists(filePath))
            {
                throw new FileNotFoundException("file is not exists.");
            }
            // The whole file is read into memory and sent as one octet-stream body. Its size is
            // therefore bounded by available memory.
            var byteContent = new ByteArrayContent(File.ReadAllBytes(filePath));
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            // queryParams is turned into a query string by Common.ToQueryString, with "?" as the
            // prefix, and appended to the signed path. Status handling and disposal below match
            // SendRequestAsync, without the ignore-error rewrite.
            var res = await client.PostAsync(url + Common.ToQueryString(queryParams, "?"), byteContent);
            try
            {
                if (!res.IsSuccessStatusCode)
                {
                    return SdkResult<T>.ErrResult(res.ReasonPhrase, null);
                }
                return await res.Content.ReadAsAsync<SdkResult<T>>();
            }
            finally
            {
                res.Dispose();
            }
        }

        /// <summary>
        /// Alarm configuration and message-push configuration calls. Enterprise-scoped calls fall
        /// back to the EnterpriseId in the shared option.
        /// </summary>
        public class Message
        {
            /// <summary>
            /// Returns the alarm configuration list for one project, with projectId as the only
            /// body field.
            /// </summary>
            public static async Task<SdkResult<AlarmConfigInfo[]>> GetAlarmConfigListAsync(string projectId)
            {
                return await SendRequestAsync<AlarmConfigInfo[]>("/nms/alarm/v2/getAlarmCfgList", new
                {
                    projectId,
                });
            }

            /// <summary>
            /// 
            /// </summary>
            /// <returns></returns>
            public static async Task<SdkResult<MessagePushConfig>> GetMessagePushConfigAsync(string enterpriseId = null)
            {
                // A null enterpriseId falls back to the one in the shared option. An empty string
                // is not null, so it is sent as given.
                enterpriseId = enterpriseId ?? option.EnterpriseId;
                return await SendRequestAsync<MessagePushConfig>("/tums/msgTranspond/v1/getMsgPushConfig", new
                {
                    enterpriseId,
                });
            }

            public static async Task<SdkResult<object>> SetMessagePushConfigAsync(MessagePushConfig config)
            {
                // config is modified in place. If its EnterpriseId is null, it is filled from the
                // option, and the caller's object keeps that value after the call.
                config.EnterpriseId = config.EnterpriseId ?? option.EnterpriseId;
                var res = await SendRequestAsync<object>("/tums/msgTranspond/v1/createMsgPushConfig", config);
                // Create is always tried first. Only when the server answers with the 配置已存在 code
                // is the same config sent to the update path, which gives create-or-update
                // behaviour. Any other outcome of create, success or error, is returned unchanged.
                if (res.Error_code == SdkResultCodeEnums.配置已存在)
                {
                    res = await SendRequestAsync<object>("/tums/msgTranspond/v1/updateMsgPushConfig", config);
                }
                return res;
            }
        }

        /// <summary>
        /// Voice-file calls under /vms/file: paged listing, location lookup, upload, deletion and
        /// playback of a chosen file on one device.
        /// </summary>
        public class Voice
        {
            /// <summary>
            /// 
            /// </summary>
            /// <param name="type"></param>
            /// <param name="page"></param>
            /// <param name="pageSize"></param>
            /// <returns></returns>
            public static async Task<SdkResult<VoiceFilePageListInfo>> GetListAsync(string projectId, int type = 1, int page = 1, int pageSize = 20)
            {
                // Filters travel in a nested param dictionary, while paging goes as top-level
                // start and limit. start is a zero-based offset: page 3 with pageSize 20 gives
                // start 40 and limit 20. Page 1 gives start 0.
                var param = new Dictionary<string, object>() {
                {"rootProjectId", projectId },
                {"type",type },
            };
                return await SendRequestAsync<VoiceFilePageListInfo>("/vms/file/v1/getVoiceListByPage", new
                {
                    param,
                    start = (page - 1) * pageSize,
                    limit = pageSize,
                });
            }


            /// <summary>
            /// 获取音频信息
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="fileIdList"></param>
            /// <returns></returns>
            public static async Task<SdkResult<VoiceFileListInfo>> GetVoiceInfoAsync(string projectId, string[] fileIdList)
            {
                return await SendRequestAsync<VoiceFileListInfo>("/vms/file/v1/getVoiceLocations", new
                {
                    projectId,
                    fileIdList,
                });
            }


            /// <summary>
            /// 
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="clientId">平台对应的用户名（只支持字母数字 长度32位）</param>
            /// <param name="filePath"></param>
            /// <returns></returns>
            public static async Task<SdkResult<VoiceFileInfoBase>> UploadVoiceAsync(string projectId, string clientId, string fileName, string filePath)
            {
                // Goes through the upload helper. projectId, clientId and fileName travel in the
                // query string, and the file content is the body. A missing non-blank filePath
                // throws FileNotFoundException before anything is sent.
                return await SendUploadFileRequestAsync<VoiceFileInfoBase>("/vms/file/v2/uploadVoice", new
                {
                    projectId,
                    clientId,
                    fileName,
                }, filePath);
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="fileIdList"></param>
            /// <returns></returns>
            public static async Task<SdkResult<DeleteVoiceResultInfo>> DeleteVoicesAsync(string projectId, string[] fileIdList)
            {
                return await SendRequestAsync<DeleteVoiceResultInfo>("/vms/file/v1/deleteVoices", new
                {
                    projectId,
                    fileIdList
                });
            }

            /// <summary>
            /// 播放自定义语音
            /// </summary>
            /// <param name="deviceIndex">设备唯一标识</param>
            /// <param name="fileId">文件ID</param>
            /// <param name="vol">音量，0-100</param>
            /// <param name="force">播放标志，1-强制播放（打断当前播放）；2-插队播放（当前播放完后，再播放）</param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> PlayCustomVoiceAsync(string deviceIndex, string fileId, int vol = 50, int force = 1)
            {
                // vol and force are posted as given. The ranges in the doc comment are not checked
                // here, so out-of-range values reach the server unchanged.
                return await SendRequestAsync<object>("/vms/file/v1/playCustomAudio", new
                {
                    deviceIndex,
                    fileId,
                    vol,
                    force,
                });
            }

        }

        /// <summary>
        /// Stream-address, playback-search and snapshot calls. The snapshot calls submit a task,
        /// then poll until the server reports a result.
        /// </summary>
        public class Video
        {

            /// <summary>
            /// 获取流地址
            /// </summary>
            /// <param name="deviceIndex">设备唯一标识</param>
            /// <param name="streamType">live-播放实时视频流；playback-播放回放视频流；talkback-发起语音请求</param>
            /// <param name="clientType">H5终端类型：desktop(PC浏览器)，mobile(移动端)</param>
            /// <param name="clientUUID">客户端唯一标识，字母数字 长度32位</param>
            /// <param name="windowUUID">窗格UUID(可置空),同一浏览器实例的不同视频播放窗口传入相同，手机端请置为空</param>
            /// <param name="storageLocation">指请求播放的存储位置，必填：0-本地存储优先；1-云同步存储优先</param>
            /// <param name="resolution">M3L保留参数，默认置为：2</param>
            /// <returns></returns>
            public static async Task<SdkResult<SdkStreamUrlInfo>> GetStreamUrlAsync(string deviceIndex, string streamType, string clientType, string clientUUID, string windowUUID, int storageLocation = 0, int resolution = 2)
            {
                // The domain is a fixed value written in code, not read from the shared option. It
                // is sent in the body alongside the stream parameters.
                var domain = "smbcloud.tp-link.com.cn";
                // deviceIndex is sent under the field name devId. streamType, clientType and both
                // UUIDs are passed as given, with no check of their format.
                return await SendRequestAsync<SdkStreamUrlInfo>("/tums/relay/v1/sdk/requestStreamUrl", new
                {
                    devId = deviceIndex,
                    clientType,
                    clientUUID,
                    streamType = streamType,
                    domain,
                    windowUUID,
                    storageLocation,
                    resolution,
                });
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="deviceIndex">设备唯一标识</param>
            /// <param name="year">年份(大于1970年)</param>
            /// <returns></returns>
            public static async Task<SdkResult<HistoryVideoDatesInfo[]>> GetVideoDateOfYearAsync(string deviceIndex, int year)
            {
                // The endpoint takes a list of devices. A one-element list is built so a single
                // device can be queried, and each entry becomes an object with a videoDevId field.
                var deviceIndexList = new string[] { deviceIndex };
                return await SendRequestAsync<HistoryVideoDatesInfo[]>("/tums/playback/v1/searchYear", new
                {
                    devInfos = deviceIndexList.Select(videoDevId => new
                    {
                        videoDevId,
                    }),
                    year,
                });
            }

            /// <summary>
            /// 按条件搜索指定日的录像，根据日期区间请求视频资源
            /// </summary>
            /// <param name="deviceIndex">设备唯一标识</param>
            /// <param name="searchDay">　搜索日期，格式yyyyMMdd</param>
            /// <param name="startIdx">　开始搜索的下标 ，范围0 ~ 9999</param>
            /// <param name="endIdx">　结束搜索的下标 ， 范围0 ~ 9999， 由于默认搜索数为100，所以start， end的差值需小于等于99</param>
            /// <returns></returns>
            public static async Task<SdkResult<HistoryVideoInfo>> GetVideoOfDayAsync(string deviceIndex, string searchDay, int startIdx, int endIdx)
            {
                // Searches one index window, then fetches following windows by recursion while
                // each returned page is full. All pages are merged into a single result.
                var res = await SendRequestAsync<HistoryVideoInfo>("/tums/playback/v2/searchVideo", new
                {
                    videoDevId = deviceIndex,
                    searchDay,
                    startIdx,
                    endIdx,
                });

                // Both transport success and an explicit 成功 code are required to go on. Otherwise
                // only the code and message are copied into a new result, and Result stays unset.
                if (!res.IsSuccess || res.Error_code != SdkResultCodeEnums.成功)
                {
                    return new SdkResult<HistoryVideoInfo>() { Error_code = res.Error_code, Msg = res.Msg };
                }

                var videos = res.Result.Videos.ToList();
                var userId = res.Result.UserId;
                // A page with 100 or more entries is treated as meaning more exist. The next
                // window starts just past endIdx and keeps the same width. For example, startIdx 0
                // and endIdx 99 lead to 100 to 199, then 200 to 299, until a page returns fewer
                // than 100.
                if (videos.Count >= 100)
                {
                    //下一页
                    var moreVideos = await GetVideoOfDayAsync(deviceIndex, searchDay, endIdx + 1, endIdx + 1 + (endIdx - startIdx));
                    // A failed later page is returned as it is: its code and message, no videos.
                    if (!moreVideos.IsSuccess)
                    {
                        return moreVideos;
                    }
                    // Later pages are appended after this page, so the merged list follows index
                    // order. The user id from the deepest page reached replaces this page's value.
                    videos.AddRange(moreVideos.Result.Videos);
                    userId = moreVideos.Result.UserId;
                }
                // A fresh result with an empty Msg is built around the merged list, so no server
                // message from any page reaches the caller on success.
                return new SdkResult<HistoryVideoInfo>() { Error_code = SdkResultCodeEnums.成功, Msg = "", Result = new HistoryVideoInfo() { Videos = videos.ToArray(), UserId = userId } };
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="deviceIndex">设备唯一标识</param>
            /// <param name="searchDay">　搜索日期，格式yyyyMMdd</param>
            /// <param name="startTime">开始时间，date类型的data.getTime()</param>
            /// <param name="endTime">结束时间，date类型的data.getTime()</param>
            /// <param name="isWatchInAlarm">
            /// 表示请求回放资源的途径，0:普通回放，1:报警回放，默认报警回放
            /// 该接口返回：回放资源的起止时间
            /// 	当isWatchInAlarm=0时，返回资源中不包含报警录像资源
            /// 	当isWatchInAlarm=1时，返回资源中包含报警录像资源
            /// <see cref="HistoryVideoInfo"/>
            /// </param>
            /// <returns></returns>
            public static async Task<SdkResult<HistoryVideoInfo>> GetVideoOfSpecifyTimeAsync(string deviceIndex, string searchDay, int startTime, int endTime, int isWatchInAlarm = 1)
            {
                // Uses the same success check as GetVideoOfDayAsync but sends a single request
                // without paging. startTime and endTime are ints posted as given.
                var res = await SendRequestAsync<HistoryVideoInfo>("/tums/playback/v2/searchVideoSpecifyTime", new
                {
                    videoDevId = deviceIndex,
                    searchDay,
                    startTime,
                    endTime,
                    isWatchInAlarm,
                });

                if (!res.IsSuccess || res.Error_code != SdkResultCodeEnums.成功)
                {
                    return new SdkResult<HistoryVideoInfo>() { Error_code = res.Error_code, Msg = res.Msg };
                }

                var videoList = res.Result.Videos.ToList();
                var userId = res.Result.UserId;

                // On success, the result is rebuilt with an empty Msg around a copy of the video
                // list, so any message the server sent is dropped.
                return new SdkResult<HistoryVideoInfo>() { Error_code = SdkResultCodeEnums.成功, Msg = "", Result = new HistoryVideoInfo() { Videos = videoList.ToArray(), UserId = userId } };
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="deviceIndex"></param>
            /// <returns></returns>
            public static async Task<SdkResult<CaptureInfo>> CaptureAsync(string projectId, string deviceIndex)
            {

                // Submits a snapshot task. If the submission fails, that result is returned and no
                // polling starts.
                var res = await SendRequestAsync<CaptureInfo>("/vms/videoFetchManager/v1/submitLiveImgTask", new
                {
                    projectId = projectId,
                    deviceIndex = deviceIndex,
                });

                if (!res.IsSuccess)
                {
                    return res;
                }

                // A fixed 800 ms wait before the first fetch. After that, fetches repeat every 200
                // ms while the task is unfinished.
                await Task.Delay(800);

                // This local function reads projectId and deviceIndex from the enclosing method.
                // It calls itself after 200 ms while the server answers 抓拍任务尚未完成, with no attempt
                // limit, so the total time depends only on when the task leaves that state. Any
                // other error is returned as it is.
                async Task<SdkResult<CaptureInfo>> GetCaptureImg(string taskId)
                {
                    var res = await SendRequestAsync<CaptureInfo>("/vms/videoFetchManager/v1/getLiveImg", new
                    {
                        projectId = projectId,
                        deviceIndex = deviceIndex,
                        taskId = taskId,
                    });

                    if (res.Error_code == SdkResultCodeEnums.抓拍任务尚未完成)
                    {
                        await Task.Delay(200);
                        return await GetCaptureImg(taskId);
                    }
                    if (res.IsSuccess)
                    {
                        // The task id from the submit step is written onto a successful fetch
                        // result, overwriting whatever the fetch decoded there.
                        res.Result.TaskId = taskId;
                    }
                    return res;
                }

                // Polling uses the TaskId from the submit response. The value returned is the
                // final fetch result, not the submit result.
                return await GetCaptureImg(res.Result.TaskId);
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="deviceIndex"></param>
            /// <returns></returns>
            public static async Task<SdkResult<CaptureInfo>> CapturePlaybackAsync(string projectId, string deviceIndex, string playbackDateTime)
            {

                // Same submit, wait and poll flow as CaptureAsync. playbackDateTime is added to
                // the submission and sent as given, and fetches go to the playback image path.
                var res = await SendRequestAsync<CaptureInfo>("/vms/videoFetchManager/v1/submitPlaybackImgTask", new
                {
                    projectId = projectId,
                    deviceIndex = deviceIndex,
                    playbackDateTime = playbackDateTime
                });

                if (!res.IsSuccess)
                {
                    return res;
                }
                await Task.Delay(800);

                async Task<SdkResult<CaptureInfo>> GetCaptureImg(string taskId)
                {
                    var res = await SendRequestAsync<CaptureInfo>("/vms/videoFetchManager/v1/getPlaybackImg", new
                    {
                        projectId = projectId,
                        deviceIndex = deviceIndex,
                        taskId = taskId,
                    });

                    // Shares CaptureAsync's polling rules: 200 ms between fetches, no attempt
                    // limit, and the task id is copied onto a successful result.
                    if (res.Error_code == SdkResultCodeEnums.抓拍任务尚未完成)
                    {
                        await Task.Delay(200);
                        return await GetCaptureImg(taskId);
                    }
                    if (res.IsSuccess)
                    {
                        res.Result.TaskId = taskId;
                    }
                    return res;
                }

                return await GetCaptureImg(res.Result.TaskId);
            }
        }

        /// <summary>
        /// Broadcast tasks, the audio library, speakers, linked devices and alarm-linked tasks.
        /// Many operations start a batch job on the server and then wait for it in
        /// AwaitExecuteProgressCompletedAsync.
        /// </summary>
        public class Broadcast
        {
            /// <summary>
            /// 
            /// </summary>
            /// <returns></returns>
            public static async Task<SdkResult<PageModel<BroadcastTaskInfo>>> GetTimedTaskListAsync(string projectId, string regionId = "", string status = "",
                string keyword = "", int page = 1, int pageSize = 20)
            {
                // Optional filters are added only when non-empty, so an empty regionId or status
                // means no filter rather than an empty value. status is sent under the name
                // devListStatus.
                var param = new Dictionary<string, object>() {
                { "projectId", projectId },
            };
                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }
                if (!String.IsNullOrEmpty(status)) { param.Add("devListStatus", status); }

                // keyword is always sent, nested as taskName, even when empty. Paging uses the
                // same zero-based start as elsewhere: page 2 with pageSize 20 gives start 20.
                return await SendRequestAsync<PageModel<BroadcastTaskInfo>>("/tums/broadcastManager/v2/getTimedTaskByPage", new
                {
                    param,
                    keyword = new { taskName = keyword },
                    start = (page - 1) * pageSize,
                    limit = pageSize,
                });
            }

            /// <summary>
            /// Same request shape as GetTimedTaskListAsync. Only the path and the result type
            /// differ.
            /// </summary>
            public static async Task<SdkResult<PageModel<ImmediateTaskInfo>>> GetImmediateTaskListAsync(string projectId, string regionId = "", string status = "",
               string keyword = "", int page = 1, int pageSize = 20)
            {
                var param = new Dictionary<string, object>() {
                { "projectId", projectId },
            };
                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }
                if (!String.IsNullOrEmpty(status)) { param.Add("devListStatus", status); }

                return await SendRequestAsync<PageModel<ImmediateTaskInfo>>("/tums/broadcastManager/v2/getImmediateTaskByPage", new
                {
                    param,
                    keyword = new { taskName = keyword },
                    start = (page - 1) * pageSize,
                    limit = pageSize,
                });
            }

            /// <summary>
            /// Same request shape as the two task-list methods above, this time for speak tasks.
            /// </summary>
            public static async Task<SdkResult<PageModel<SpackTaskInfo>>> GetSpeakTaskListAsync(string projectId, string regionId = "", string status = "",
              string keyword = "", int page = 1, int pageSize = 20)
            {
                var param = new Dictionary<string, object>() {
                {"projectId" ,projectId},
            };
                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }
                if (!String.IsNullOrEmpty(status)) { param.Add("devListStatus", status); }

                return await SendRequestAsync<PageModel<SpackTaskInfo>>("/tums/broadcastManager/v2/getSpeakTaskByPage", new
                {
                    param,
                    keyword = new { taskName = keyword },
                    start = (page - 1) * pageSize,
                    limit = pageSize,
                });
            }


            /// <summary>
            /// Creates a task and, when setting is given, immediately edits it using the new task
            /// id. regionId and taskName are added to the body only when non-empty.
            /// </summary>
            public static async Task<SdkResult<TaskInfo>> AddTaskAsync(string projectId, TaskTypeEnums taskType, string? regionId = null, string taskName = "", TaskEditParam setting = null)
            {
                var param = new Dictionary<string, object>() {
                { "projectId", projectId },
                { "taskType", taskType },
            };
                if (!String.IsNullOrEmpty(regionId))
                {
                    param.Add("regionId", regionId);
                }
                if (!String.IsNullOrEmpty(taskName)) { param.Add("name", taskName); }

                var res = await SendRequestAsync<TaskInfo>("/tums/broadcastManager/v1/addTask", param);
                if (!res.IsSuccess)
                {
                    return res;
                }
                if (setting != null)
                {
                    // setting is modified in place: its TaskId is overwritten with the id of the
                    // task just created.
                    setting.TaskId = res.Result.TaskId;
                    // The edit result is not kept. The method returns the add result even when the
                    // edit fails, so a caller who needs the edit applied must check it separately.
                    await EditTaskAsync(setting);
                }
                return res;
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="param"></param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> EditTaskAsync(TaskEditParam param)
            {


                // Common.ToDictionary turns the whole param object into a dictionary, which
                // becomes the JSON body.
                return await SendRequestAsync<object>("/tums/broadcastManager/v1/editTask", Common.ToDictionary(param));
            }

            public static async Task<SdkResult<object>> DeleteTaskAsync(string projectId, TaskTypeEnums taskType, string[] taskIdList)
            {
                var param = new
                {
                    projectId,
                    taskType,
                    taskIdList,
                };
                return await SendRequestAsync<object>("/tums/broadcastManager/v1/deleteTask", param);
            }

            /// <summary>
            /// Each optional filter is added to param only when present. taskType is checked with
            /// HasValue rather than by string emptiness.
            /// </summary>
            public static async Task<SdkResult<PageModel<AudioItemInfo>>> GetAudioListAsync(string projectId, string groupId = "", string uploadTimeStart = "", string uploadTimeEnd = "", string taskId = "",
              TaskTypeEnums? taskType = null, string keyword = "", int page = 1, int pageSize = 20)
            {
                var param = new Dictionary<string, object>() {
                {"projectId",projectId
            }};
                if (!String.IsNullOrEmpty(groupId)) { param.Add("groupId", groupId); }
                if (!String.IsNullOrEmpty(uploadTimeStart)) { param.Add("uploadTimeStart", uploadTimeStart); }
                if (!String.IsNullOrEmpty(uploadTimeEnd)) { param.Add("uploadTimeEnd", uploadTimeEnd); }
                if (!String.IsNullOrEmpty(taskId)) { param.Add("taskId", taskId); }
                if (taskType.HasValue) { param.Add("taskType", taskType); }
                // orderParam always holds one entry asking for descending order, with no field
                // named.
                var orderParam = new object[]
                {
                new{order="desc"}
                };

                // The keyword is nested as audioName and is sent even when empty.
                return await SendRequestAsync<PageModel<AudioItemInfo>>("/tums/broadcastManager/v1/getAudioByPage", new
                {
                    param,
                    keyword = new { audioName = keyword },
                    orderParam,
                    start = (page - 1) * pageSize,
                    limit = pageSize,
                });
            }

            /// <summary>
            /// 上传音频
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="audioFileList">要上传的音频文件路径集合</param>
            /// <param name="groupId"></param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> UploadAudioAsync(string projectId, string[] audioFileList, string groupId = "")
            {
                /*
                * 
                * 1、根据文件路径提取上传文件名,返回结果为文件名带后缀名
                * 2、向平台获取临时COS账户
                * 3、上传文件
                */

                var audioFileInfoList = audioFileList.Select(m =>
                {
                    // Every path is checked, hashed and measured before any server call. ToList
                    // forces this for all files up front, so a single missing file throws
                    // FileNotFoundException and nothing at all is sent.
                    var fileName = Path.GetFileName(m);
                    if (!File.Exists(m))
                    {
                        throw new FileNotFoundException(fileName + " 文件不存在");
                    }

                    // One stream per file. Common.MD5Encrypt reads it for the hash, and Length
                    // gives the file size in bytes whatever the read position. The stream is
                    // closed as the using block ends.
                    using (FileStream stream = File.OpenRead(m))
                    {
                        return new AudioFileParam()
                        {
                            AudioHash = Common.MD5Encrypt(stream),
                            Name = fileName,
                            Size = stream.Length,
                        };
                    }
                }).ToList();

                // The hashed file entries go to the check call. Its result supplies COS
                // credentials, a bucket, a key path and a uuid that ties the later finish and
                // progress calls to this batch.
                var param = new Dictionary<string, object>() {
                { "projectId", projectId },
                { "audioList", audioFileInfoList },
            };
                if (!String.IsNullOrEmpty(groupId)) { param.Add("groupId", groupId); }

                //向平台检查是否上、并返回临死cos账户
                var checkResult = await SendRequestAsync<AudioUploadResultInfo>("/tums/broadcastManager/v2/checkUploadAudio", param);
                // A failed check becomes a plain error built from FormatMsg, and the decoded
                // result is not returned.
                if (!checkResult.IsSuccess)
                {
                    return SdkResult<object>.ErrResult(checkResult.FormatMsg, null);
                }

                // If the server lists any rejected file in FailList, nothing is uploaded and the
                // check result itself is returned, converted to object.
                if (checkResult.FailList != null && checkResult.FailList.Length > 0)
                {
                    return checkResult.ConvertTo<object>();
                }

                // Region, credentials, expiry, session token, bucket and key path for the uploads
                // all come from this one object in the check response.
                var tencentCos = checkResult.Result.TempCosVo;


                // A new COS configuration and client are built on each call, so credentials from
                // one upload batch are not reused for the next.
                CosXmlConfig cosXmlConfig = new CosXmlConfig.Builder()
                    .SetRegion(tencentCos.Region)  //设置一个默认的存储桶地域
                    .SetDebugLog(true)  //显示日志
                    .Build();  //创建 CosXmlConfig 对象

                // The temporary id, key, expiry time and session token are passed straight from
                // the check response to the session credential provider.
                QCloudCredentialProvider cosCredentialProvider = new DefaultSessionQCloudCredentialProvider(
                    tencentCos.TempSecretId, tencentCos.TempSecretKey, tencentCos.ExpiredTime, tencentCos.Token);

                CosXmlServer cosXml = new CosXmlServer(cosXmlConfig, cosCredentialProvider);

                // 初始化高级上传接口
                TransferConfig transferConfig = new TransferConfig();
                // TransferManager is created with a default TransferConfig and used for each file
                // below.
                TransferManager transferManager = new TransferManager(cosXml, transferConfig);


                // Counts files whose upload returned and also reported full progress. The count is
                // compared with the number of files to decide the outcome.
                int finishedCount = 0;
                // Files are uploaded one at a time, in the order given. The local path is the same
                // string that was hashed earlier.
                foreach (var audioFile in audioFileList)
                {
                    var fileName = Path.GetFileName(audioFile);
                    var bucket = tencentCos.Bucket; //存储桶，格式：BucketName-APPID
                    var folderName = tencentCos.Path; //对象在存储桶中的位置标识符，即称对象键
                    var srcPath = audioFile; //本地文件绝对路径
                    bool currentUploadSuccessed = false;
                    // The object key is the server-given path followed directly by the file name,
                    // with no separator added. A path "audio/" and file "a.mp3" give
                    // "audio/a.mp3".
                    COSXMLUploadTask uploadTask = new COSXMLUploadTask(bucket, folderName + fileName);
                    uploadTask.SetSrcPath(srcPath);
                    // The callback prints progress to the console and sets the flag once completed
                    // reaches total. 512 of 1024 bytes prints "progress = 50%" and leaves the flag
                    // false.
                    uploadTask.progressCallback = delegate (long completed, long total)
                    {
                        Console.WriteLine(String.Format("progress = {0:##.##}%", completed * 100.0 / total));
                        currentUploadSuccessed = completed >= total;
                    };
                    try
                    {
                        COSXMLUploadTask.UploadTaskResult result =
                                    await transferManager.UploadAsync(uploadTask);
                        Console.WriteLine(result.GetResultInfo());
                        // After UploadAsync returns, the code waits in 100 ms steps until the
                        // progress callback has reported completion. The file is counted only
                        // after that. This wait has no timeout.
                        do
                        {
                            await Task.Delay(100);
                        }
                        while (!currentUploadSuccessed);
                        finishedCount += 1;
                    }
                    catch (COSXML.CosException.CosClientException clientEx)
                    {
                        Console.WriteLine("CosClientException: " + clientEx);
                    }
                    catch (COSXML.CosException.CosServerException serverEx)
                    {
                        Console.WriteLine("CosServerException: " + serverEx.GetInfo());
                    }
                }
                // The finish call is sent even when some uploads failed, and before the count is
                // checked.
                var finishRes = await FinishUploadAsync();

                // A partial or total upload failure returns a fixed error message, whatever the
                // finish call answered.
                if (finishedCount < audioFileInfoList.Count)
                {
                    return SdkResult<object>.ErrResult("上传失败(或部分)");
                }

                if (!finishRes.IsSuccess)
                {
                    return finishRes;
                }
                // On full success, the method waits for the server's transcode batch for this uuid
                // and returns that progress result as object.
                return (await AwaitExecuteProgressCompletedAsync(projectId, checkResult.Result.Uuid, BatchProgressTypeEnums.PROGRESS_TRANSCODE)).ConvertTo<object>();
                //完成上传

                async Task<SdkResult<object>> FinishUploadAsync()
                {
                    // The local function reads checkResult from the enclosing scope. It is only
                    // called after the check succeeded, so Result.Uuid is the batch uuid from that
                    // response.
                    return await SendRequestAsync<object>("/tums/broadcastManager/v2/finishUploadAudioToCos", new
                    {
                        projectId,
                        uuid = checkResult.Result.Uuid,
                    });
                }
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="uuid"></param>
            /// <param name="batchType"></param>
            /// <returns></returns>
            public static async Task<SdkResult<ExecuteProgressInfo>> AwaitExecuteProgressCompletedAsync(string projectId, string uuid, BatchProgressTypeEnums batchType)
            {
                // This polls the batch progress for uuid. Status above 0 means still running and
                // is polled again every 200 ms. Below 0 is returned at once. 0 means finished.
                // There is no attempt limit. A failed poll is returned at once.
                var res = await SendRequestAsync<ExecuteProgressInfo>("/tums/broadcastManager/v1/getExecuteProgress", new
                {
                    projectId,
                    uuid,
                    batchType,
                });
                // A failed poll is returned as it is, and polling stops.
                if (!res.IsSuccess)
                {
                    return res;
                }
                if (res.Result.Status > 0)
                {
                    await Task.Delay(200);
                    return await AwaitExecuteProgressCompletedAsync(projectId, uuid, batchType);
                }
                if (res.Result.Status < 0)
                {
                    return res;
                }

                if (res.Result.FailList != null)
                {
                    // On completion, each FailList entry of the progress result is copied into the
                    // top-level FailList. Entries that are not JObject are replaced by empty
                    // JObjects, so the array holds one JObject per failure.
                    res.FailList = res.Result.FailList.Select(m => m as JObject ?? new JObject()).ToArray();
                }

                return res;
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="text"></param>
            /// <param name="audioName"></param>
            /// <param name="groupId"></param>
            /// <returns></returns>
            public static async Task<SdkResult<UuidInfo>> TextToSpeechAsync(string projectId, string text, string audioName, string groupId = "")
            {

                // Two-stage flow: synthesise the text, wait for the TTS batch, save the output as
                // a named audio, then wait for transcoding. audioName and groupId are used only in
                // the save step.
                var res = await SendRequestAsync<UuidInfo>("/tums/broadcastManager/v2/textToSpeech", new
                {
                    projectId,
                    text,
                });
                if (!res.IsSuccess)
                {
                    // A failed synthesis becomes a plain error built from FormatMsg.
                    return SdkResult<UuidInfo>.ErrResult(res.FormatMsg);
                }

                // The wait's outcome is not checked. The save is attempted even if the TTS batch
                // ended with a negative status or the poll failed.
                await AwaitExecuteProgressCompletedAsync(projectId, res.Result.Uuid, BatchProgressTypeEnums.PROGRESS_TTS);

                var param = new Dictionary<string, object>() {
                    { "projectId", projectId },
                    { "uuid", res.Result.Uuid },
                    { "audioName", audioName },
                };
                if (!String.IsNullOrEmpty(groupId)) { param.Add("groupId", groupId); }
                // res is reassigned, so the uuid returned to the caller comes from the save step,
                // not from the synthesis step.
                res = await SendRequestAsync<UuidInfo>("/tums/broadcastManager/v2/saveTextToSpeech", param);
                if (!res.IsSuccess)
                {
                    return res;
                }

                // The transcode wait's result is not checked. The method returns the save result,
                // and the caller cannot see whether transcoding succeeded.
                await AwaitExecuteProgressCompletedAsync(projectId, res.Result.Uuid, BatchProgressTypeEnums.PROGRESS_TRANSCODE);
                return res;
            }

            /// <summary>
            /// 重命名音频
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="audioId"></param>
            /// <param name="newName"></param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> RenameAudioAsync(string projectId, string audioId, string newName)
            {
                // newName is sent under the field name name, together with projectId and audioId.
                return await SendRequestAsync<object>("/tums/broadcastManager/v2/renameAudio", new
                {
                    projectId,
                    audioId,
                    name = newName

                });
            }

            /// <summary>
            /// 获取音频下载地址
            /// </summary>
            /// <param name="audioId"></param>
            /// <returns></returns>
            public static async Task<SdkResult<UrlInfo>> GetAudioUrlAsync(string projectId, string audioId)
            {
                // Returns the URL information for one audio item, chosen by projectId and audioId.
                return await SendRequestAsync<UrlInfo>("/tums/broadcastManager/v2/auditionById", new
                {
                    projectId,
                    audioId

                });
            }

            /// <summary>
            /// 删除音频
            /// </summary>
            /// <param name="audioIdList"></param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> DeleteAudioAsync(string projectId, string[] audioIdList)
            {
                return await SendRequestAsync<object>("/tums/broadcastManager/v1/deleteAudio", new
                {
                    projectId,
                    audioIdList
                });
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="taskId"></param>
            /// <returns></returns>
            public static async Task<SdkResult<TaskAudioListInfo>> GetTaskAudioListAsync(string projectId, string taskId, string regionId = "")
            {
                // regionId is added only when non-empty. The task is chosen by taskId.
                var param = new Dictionary<string, object>() {
                { "projectId", projectId },
                { "taskId", taskId },
            };
                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }

                return await SendRequestAsync<TaskAudioListInfo>("/tums/broadcastManager/v2/getTaskAudioList", param);
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="taskList"></param>
            /// <param name="taskType"></param>
            /// <param name="audioList"></param>
            /// <returns></returns>
            public static async Task<SdkResult<UuidInfo>> SetTaskAudioListAsync(string projectId, string[] taskList, TaskTypeEnums taskType, string[] audioList, string regionId = "")
            {
                var param = new Dictionary<string, object>() {
                { "projectId", projectId },
                { "taskList", taskList },
                { "taskType", taskType },
                { "audioList",audioList }
                };
                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }
                // A failed set is returned as it is, with no wait.
                var res = await SendRequestAsync<UuidInfo>("/tums/broadcastManager/v1/setTaskAudioList", param);
                if (!res.IsSuccess)
                {
                    return res;
                }
                // Waits for the merge-audio batch but returns the set result with its uuid, not
                // the progress result. A merge that ends badly is not reported here.
                await AwaitExecuteProgressCompletedAsync(projectId, res.Result.Uuid, BatchProgressTypeEnums.PROGRESS_MERGE_AUDIO);

                return res;
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="taskId"></param>
            /// <param name="regionId"></param>
            /// <returns></returns>
            public static async Task<SdkResult<PageModel<TaskDeviceItemInfo>>> GetTaskDeviceListAsync(string projectId, string taskId, string regionId = "", string devRegionId = "", string keyword = "", int page = 1, int pageSize = 20)
            {
                // Two separate optional region filters are supported: regionId for the task and
                // devRegionId for devices. keyword is nested as devName.
                var param = new Dictionary<string, object>() {
                { "projectId", projectId },
                { "taskId", taskId },
            };
                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }
                if (!String.IsNullOrEmpty(devRegionId)) { param.Add("devRegionId", devRegionId); }

                return await SendRequestAsync<PageModel<TaskDeviceItemInfo>>("/tums/broadcastManager/v1/getTaskDevsByPage", new
                {
                    param,
                    keyword = new { devName = keyword },
                    start = (page - 1) * pageSize,
                    limit = pageSize,
                });
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="taskId"></param>
            /// <param name="deviceIndexList"></param>
            /// <param name="regionId"></param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> AddDevicesToTaskAsync(string projectId, string taskId, TaskTypeEnums taskType, string[] deviceIndexList, string regionId = "")
            {
                // Each device index is wrapped as an object with a devInfoId field. The Select is
                // lazy and runs when the body is serialised.
                var deviceList = deviceIndexList.Select(m => new
                {
                    devInfoId = m
                });

                var param = new Dictionary<string, object>() {
                { "projectId", projectId },
                { "taskId", taskId },
                { "taskType", taskType },
                { "devList",deviceList },

            };
                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }
                // Unlike most methods here, IsSuccess is not checked. An error result without a
                // FailList is returned as it is.
                var result = await SendRequestAsync<object>("/tums/broadcastManager/v1/addDevForTask", param);
                // Any per-device failure turns the whole call into an error. Its message names
                // only the first failed device: devName "A" with message "busy" gives
                // "失败:[A]busy". The full FailList is attached to the error result.
                if (result.FailList != null && result.FailList.Length > 0)
                {
                    JObject f = result.FailList.First();
                    string devName = f.Value<string>("devName");
                    string msg = f.Value<string>("message");
                    return SdkResult<object>.ErrResult("失败:[" + devName + "]" + msg, result.FailList);
                }
                return result;
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="taskId"></param>
            /// <param name="devTaskMapIdList"></param>
            /// <param name="regionId"></param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> DeleteDevicesFromTaskAsync(string projectId, string taskId, string[] devTaskMapIdList, string regionId = "")
            {
                // Devices are removed by their task mapping ids, not by device index. regionId is
                // added only when non-empty.
                var param = new Dictionary<string, object>() {
                { "projectId", projectId },
                { "taskId", taskId },
                { "devTaskMapIdList", devTaskMapIdList },
            };
                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }

                return await SendRequestAsync<object>("/tums/broadcastManager/v1/deleteDevForTask", param);
            }

            public static async Task<SdkResult<ExecuteTaskResultInfo>> ExecuteImmediateTaskAsync(string projectId, string[] taskIdList, string regionId = "", bool ignorePlaying = true)
            {
                // Always sends setStatus 1 with taskType IMMEDIATE_TASK. ignorePlaying is passed
                // through as given.
                var param = new Dictionary<string, object>() {
                { "projectId", projectId },
                { "taskIdList", taskIdList },
                 { "taskType", TaskTypeEnums.IMMEDIATE_TASK },
                { "setStatus", 1 },
                { "ignorePlaying", ignorePlaying }
            };
                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }
                var res = await SendRequestAsync<ExecuteTaskResultInfo>("/tums/broadcastManager/v2/executeTask", param);
                if (!res.IsSuccess)
                {
                    return res;
                }

                // Waits for the process-task batch and returns the execute result. The progress
                // outcome is not checked or returned.
                await AwaitExecuteProgressCompletedAsync(projectId, res.Result.Uuid, BatchProgressTypeEnums.PROGRESS_PROCESS_TASK);
                return res;
            }

            public static async Task<SdkResult<ExecuteTaskResultInfo>> ExecuteSpeakTaskAsync(string projectId, string[] taskIdList, string regionId = "", string protocol = "webrtc")
            {
                // Sends the execute request with setStatus 1 and prints the returned push URL to
                // the console. It then sends the same request with setStatus 0 and returns that
                // second result, so the push URL reaches the caller only through the console.
                var param = new Dictionary<string, object>() {
                { "projectId", projectId },
                { "taskIdList", taskIdList },
                 { "taskType", TaskTypeEnums.SPEAK_TASK },
                 { "protocol",protocol },
                { "setStatus", 1 },
            };


                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }
                var res = await SendRequestAsync<ExecuteTaskResultInfo>("/tums/broadcastManager/v2/executeTask", param);
                if (!res.IsSuccess)
                {
                    return res;
                }
                Console.WriteLine(res.Result.PushUrl);
                // The same dictionary is reused, so only setStatus differs between the two
                // requests.
                param["setStatus"] = 0;
                return await SendRequestAsync<ExecuteTaskResultInfo>("/tums/broadcastManager/v2/executeTask", param);
            }

            /// <summary>
            /// General form of the two methods above. Extra fields depend on taskType:
            /// ignorePlaying only for IMMEDIATE_TASK, protocol only for SPEAK_TASK. The follow-up
            /// steps depend on it too. Other task types get a single request and no wait.
            /// </summary>
            public static async Task<SdkResult<ExecuteTaskResultInfo>> ExecuteTaskAsync(string projectId, string[] taskIdList, TaskTypeEnums taskType, int setStatus, string regionId = "", bool ignorePlaying = true, string protocol = "webrtc")
            {
                var param = new Dictionary<string, object>() {
                { "projectId", projectId },
                { "taskIdList", taskIdList },
                 { "taskType", taskType },
                { "setStatus",  setStatus},
            };
                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }
                if (taskType == TaskTypeEnums.IMMEDIATE_TASK) { param.Add("ignorePlaying", ignorePlaying); }
                if (taskType == TaskTypeEnums.SPEAK_TASK) { param.Add("protocol", protocol); }
                var res = await SendRequestAsync<ExecuteTaskResultInfo>("/tums/broadcastManager/v2/executeTask", param);
                if (!res.IsSuccess)
                {
                    return res;
                }
                if (taskType == TaskTypeEnums.IMMEDIATE_TASK)
                {
                    // As in ExecuteImmediateTaskAsync, the progress result is not checked, and the
                    // execute result is returned.
                    await AwaitExecuteProgressCompletedAsync(projectId, res.Result.Uuid, BatchProgressTypeEnums.PROGRESS_PROCESS_TASK);
                }
                if (taskType == TaskTypeEnums.SPEAK_TASK)
                {
                    Console.WriteLine(res.Result.PushUrl);
                    // For SPEAK_TASK the follow-up always uses setStatus 0, whatever setStatus the
                    // caller passed, and its result replaces the first.
                    param["setStatus"] = 0;
                    res = await SendRequestAsync<ExecuteTaskResultInfo>("/tums/broadcastManager/v2/executeTask", param);
                }
                return res;
            }

            /// <summary>
            /// 立即任务分别执行
            /// </summary>
            /// <returns></returns>
            public static async Task<SdkResult<UuidInfo>> ExecuteTaskWithDevListAsync(string projectId, TaskWithDevListParam[] list, bool ignorePlaying = true, string regionId = "")
            {
                // The whole list, each task with its device list, is also sent in the body.
                // setStatus is fixed at 1 and taskType at IMMEDIATE_TASK.
                var param = new Dictionary<string, object>() {
                { "projectId", projectId },
                 { "taskType", TaskTypeEnums.IMMEDIATE_TASK },
                { "ignorePlaying", ignorePlaying },
                { "setStatus", 1 },
                 { "list", list }
            };
                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }
                // Devices are first added to each task, one task at a time and without regionId.
                // The add results are not checked, so execution goes ahead even if an add failed.
                foreach (var item in list)
                {
                    await AddDevicesToTaskAsync(projectId, item.TaskId, TaskTypeEnums.IMMEDIATE_TASK, item.DevList);
                }
                var res = await SendRequestAsync<UuidInfo>("/tums/broadcastManager/v1/executeTaskWithDevList", param);

                if (!res.IsSuccess)
                {
                    return SdkResult<UuidInfo>.ErrResult(res.FormatMsg);
                }

                // Only the first failing task's name goes into the error message. The uuid is
                // dropped and no wait takes place.
                if (res.FailList != null && res.FailList.Length > 0)
                {
                    return SdkResult<UuidInfo>.ErrResult("任务[" + res.FailList.First().Value<string>("taskName") + "]执行失败");
                }
                // Waits for process-task completion. The value returned is the execute result with
                // its uuid.
                await AwaitExecuteProgressCompletedAsync(projectId, res.Result.Uuid, BatchProgressTypeEnums.PROGRESS_PROCESS_TASK);
                return res;
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="regionId"></param>
            /// <param name="deviceType"></param>
            /// <returns></returns>
            public static async Task<SdkResult<RegionDeviceInfo[]>> GetDeviceInRegionByTypeAsync(string regionId, DeviceTypeEnums deviceType = DeviceTypeEnums.AUDIODEVICE_SPEAKER)
            {
                // deviceType is sent as its GetDescription() string, not as the enum value. The
                // default is AUDIODEVICE_SPEAKER.
                return await SendRequestAsync<RegionDeviceInfo[]>("/tums/broadcastDeviceManager/v1/getDeviceInRegionByType", new
                {
                    regionId,
                    devType = deviceType.GetDescription(),
                });
            }

            /// <summary>
            /// 设置喇叭信息
            /// <paramref name="single"/> 1-单个，0-成组
            /// </summary>
            /// <returns></returns>
            public static async Task<SdkResult<string>> SetSpeakerInfoAsync(string[] deviceIndexs, int volume, int audioSwitch, bool single)
            {
                // single is posted as a JSON boolean. The device list goes under devIndexs, and
                // volume and audioSwitch are sent as given.
                return await SendRequestAsync<string>("/tums/broadcastDeviceManager/v1/setSpeakerInfo", new
                {
                    devIndexs = deviceIndexs,
                    volume,
                    audioSwitch,
                    single,
                });
            }


            /// <summary>
            /// 
            /// </summary>
            /// <returns></returns>
            public static async Task<SdkResult<SyncSpeakerResultInfo>> SyncSetSpeakerInAsync(string taskId)
            {
                // Reads the synchronisation result for one taskId.
                return await SendRequestAsync<SyncSpeakerResultInfo>("/tums/broadcastDeviceManager/v1/syncSetSpeakerIn", new
                {
                    taskId,
                });
            }


            /// <summary>
            /// 
            /// </summary>
            /// <returns></returns>
            public static async Task<SdkResult<DeviceInfoBaseList>> TryPlayAsync(string[] deviceIndexs)
            {
                // The device list is sent under devIndexs, the same field name SetSpeakerInfoAsync
                // uses.
                return await SendRequestAsync<DeviceInfoBaseList>("/tums/broadcastDeviceManager/v1/tryPlay", new
                {
                    devIndexs = deviceIndexs,
                });
            }


            /// <summary>
            /// 
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="audioDeviceIndex"></param>
            /// <returns></returns>
            public static async Task<SdkResult<AudioUnionDeviceInfo>> GetUnionDeviceListAsync(string projectId, string audioDeviceIndex, string regionId = "")
            {
                // The audio device index is sent under the name audioDevInfoId. regionId is added
                // only when non-empty.
                var param = new Dictionary<string, object>() {
                    { "projectId",projectId},
                    { "audioDevInfoId", audioDeviceIndex} };

                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }

                return await SendRequestAsync<AudioUnionDeviceInfo>("/tums/broadcastManager/v1/getUnionDev", param);
            }

            /// <summary>
            /// 添加音频联动设备
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="audioDeviceIndex"></param>
            /// <param name="deviceIndexList"></param>
            /// <param name="regionId"></param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> AddUnionDeviceAsync(string projectId, string audioDeviceIndex, string[] deviceIndexList, string regionId = null)
            {
                // Each linked device is wrapped as an object with devInfoId. ToArray builds the
                // list before the body is sent.
                var param = new Dictionary<string, object>() {
                    { "projectId",projectId},
                    { "audioDevInfoId", audioDeviceIndex},
                    { "devUnionList",deviceIndexList.Select(m=>new { devInfoId=m }).ToArray() }
                };
                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }

                return await SendRequestAsync<object>("/tums/broadcastManager/v1/addUnionDev", param);
            }

            /// <summary>
            /// 删除音频联动设备
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="audioDeviceIndex"></param>
            /// <param name="unionMapIdList"></param>
            /// <param name="regionId"></param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> DeleteUnionDeviceAsync(string projectId, string audioDeviceIndex, string[] unionMapIdList, string regionId = null)
            {
                // Deletion goes through the setUnionDev path with operation 0 and the mapping ids;
                // no separate delete path is used.
                var param = new Dictionary<string, object>()
                {
                        { "projectId",projectId},
                        { "audioDevInfoId",audioDeviceIndex},
                        { "operation",0},
                        { "devUnionMapIdList",unionMapIdList}
                };
                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }
                return await SendRequestAsync<object>("/tums/broadcastManager/v1/setUnionDev", param);
            }

            public static async Task<SdkResult<SupportEventProgressInfo>> GetSupportedAlarmEventsAsync(string projectId, string[] deviceIndexList)
            {

                // Polls every 100 ms while Status is above 0, with no attempt limit. A status of 0
                // or below, or a failed poll, is returned as it is.
                async Task<SdkResult<SupportEventProgressInfo>> GetProgress(string uuid)
                {
                    var res = await SendRequestAsync<SupportEventProgressInfo>("/tums/alarm/v1/getSupportedAlarmEventsProgress", new
                    {
                        projectId,
                        uuid,
                    });
                    if (!res.IsSuccess)
                    {
                        return res;
                    }
                    if (res.Result.Status > 0)
                    {
                        await Task.Delay(100);
                        return await GetProgress(uuid);
                    }
                    return res;
                }

                // Starts the query. deviceIndexList is sent under devInfos as plain strings, not
                // wrapped objects.
                var res = await SendRequestAsync<UuidInfo>("/tums/alarm/v1/getSupportedAlarmEvents", new
                {
                    projectId,
                    devInfos = deviceIndexList,
                });


                if (!res.IsSuccess)
                {
                    // A failed start is converted to the progress result type so both paths return
                    // the same type.
                    return res.ConvertTo<SupportEventProgressInfo>();
                }
                return await GetProgress(res.Result.Uuid);
            }

            /// <summary>
            /// Three steps: add one union task per device and alarm pair, batch-edit each new
            /// task's loop settings, then assign the audio and wait for the merge. A failure at any
            /// step stops the chain and is returned converted to ExecuteProgressInfo.
            /// </summary>
            public static async Task<SdkResult<ExecuteProgressInfo>> AddUnionTaskAsync(string projectId, DeviceUnionAlarmTaskParam[] unionTaskParams, string audioId, string? regionId = null)
            {
                // The add step sends only device id and alarm type. The loop settings follow in
                // the edit step. The Select is lazy and runs when the body is serialised.
                var param = new Dictionary<string, object>() {
                {"projectId",projectId },
                {"list", unionTaskParams.Select(m => new
                    {
                        devInfoId = m.DevInfoId,
                        alarmType = m.AlarmType,
                    }) },
            };
                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }


                //获取区域
                var addResult = await SendRequestAsync<DeviceUnionAlarmTaskParam[]>("/tums/broadcastManager/v1/addUnionTask", param);
                if (!addResult.IsSuccess)
                {
                    return addResult.ConvertTo<ExecuteProgressInfo>();
                }

                // Builds one edit entry per input. The task id is found by matching DevInfoId in
                // the add response and taking the first match, so two inputs with the same
                // DevInfoId get the same task id.
                IDictionary<string, object> FindDevUnionInfo(DeviceUnionAlarmTaskParam m)
                {
                    IDictionary<string, object> p = new Dictionary<string, object>() {
                    { "projectId", projectId },
                    { "taskId",  addResult.Result.FirstOrDefault(x => x.DevInfoId == m.DevInfoId).TaskId},
                    { "taskType", TaskTypeEnums.UNION_TASK },
                    { "loopType", m.LoopType },
                    { "loopTypeParam",m.LoopTypeParam},


                };
                    if (!String.IsNullOrEmpty(regionId)) { p.Add("regionId", regionId); }
                    return p;
                }

                // Lazy projection. FindDevUnionInfo runs for each input when the batch-edit body
                // is serialised, after addResult is filled.
                var list = unionTaskParams.Select(m => FindDevUnionInfo(m));
                var editResult = await SendRequestAsync<object>("/tums/broadcastManager/v1/batchEditTask", new
                {
                    list
                });
                if (!editResult.IsSuccess)
                {
                    return editResult.ConvertTo<ExecuteProgressInfo>();
                }
                // All task ids from the add response, in response order, are given the same single
                // audio.
                return await SetUnionTaskAudioAsync(projectId, addResult.Result.Select(m => m.TaskId).ToArray(), audioId, regionId);
            }

            public static async Task<SdkResult<ExecuteProgressInfo>> SetUnionTaskAudioAsync(string projectId, string[] taskList, string audioId, string? regionId = null)
            {
                // taskType is fixed at UNION_TASK here and in AddUnionTaskAsync, so union tasks
                // use the same type on both paths.
                var param = new Dictionary<string, object>() {
                {"projectId",projectId },
                {"audioList",new string[]{audioId }},
                { "taskList",taskList},
                {"taskType",TaskTypeEnums.UNION_TASK }
            };
                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }
                var res = await SendRequestAsync<UuidInfo>("/tums/broadcastManager/v1/setTaskAudioList", param);
                if (!res.IsSuccess)
                {
                    return res.ConvertTo<ExecuteProgressInfo>();
                }
                // Unlike SetTaskAudioListAsync, this method returns the progress result itself, so
                // a negative status reaches the caller.
                return await AwaitExecuteProgressCompletedAsync(projectId, res.Result.Uuid, BatchProgressTypeEnums.PROGRESS_MERGE_AUDIO);
            }

            public static async Task<SdkResult<ExecuteProgressInfo>> DeleteUnionTaskAudioAsync(string projectId, DeviceUnionTaskAudioParam[] deviceUnionTaskAudios, string? regionId = null)
            {
                var param = new Dictionary<string, object>() {
                {"projectId",projectId },
                { "list", deviceUnionTaskAudios}
            };
                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }
                // Waits under PROGRESS_PROCESS_TASK, not the merge type, and returns the progress
                // result.
                var res = await SendRequestAsync<UuidInfo>("/tums/broadcastManager/v1/deleteUnionTaskByAlarm", param);

                if (!res.IsSuccess)
                {
                    return res.ConvertTo<ExecuteProgressInfo>();
                }
                return await AwaitExecuteProgressCompletedAsync(projectId, res.Result.Uuid, BatchProgressTypeEnums.PROGRESS_PROCESS_TASK);
            }
        }

        /// <summary>
        /// Device listing, details, location, binding, activation, and batch move, reboot and
        /// delete calls. Per-device configuration sits in the nested Config class.
        /// </summary>
        public class Device
        {
            /// <summary>
            /// 
            /// </summary>
            /// <param name="projectId"></param>
            /// <returns></returns>
            public static async Task<SdkResult<PageModel<DeviceInfoBase>>> GetProjectSimpleListAsync(string projectId)
            {
                // Returns the project's simple device list in one request, with projectId as the
                // only field.
                return await SendRequestAsync<PageModel<DeviceInfoBase>>("/tums/deviceManager/v2/getProjectSimpleDeviceList", new
                {
                    projectId,
                });

            }


            /// <summary>
            /// 
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="keyword"></param>
            /// <param name="page"></param>
            /// <param name="pageSize"></param>
            /// <param name="type"></param>
            /// <returns></returns>
            public static async Task<SdkResult<PageModel<DeviceInfo>>> GetListAsync(string projectId, DeviceTypeEnums? type = null, string regionId = "", string status = "", string keyword = "", int page = 1, int pageSize = 20)
            {
                var param = new Dictionary<string, object>() {
                { "projectId", projectId },
            };
                // type becomes a one-element deviceTypeList holding its description string.
                // regionId and status are added only when non-empty.
                if (type.HasValue) { param.Add("deviceTypeList", new[] { type.GetDescription() }); }
                if (!String.IsNullOrEmpty(regionId)) { param.Add("regionId", regionId); }
                if (!String.IsNullOrEmpty(status)) { param.Add("deviceStatus", status); }

                // keyword is always sent, three times under different names. Paging uses a
                // zero-based start, and orderParam asks for descending order.
                return await SendRequestAsync<PageModel<DeviceInfo>>("/tums/deviceManager/v2/getDeviceList", new
                {
                    param,
                    keyword = new
                    {
                        keyword,
                        keyword2 = keyword,//请求名称不一致，camer，bell
                        keyword3 = keyword,//
                    },
                    start = (page - 1) * pageSize,
                    limit = pageSize,
                    orderParam = new object[] { new { Order = "desc" } }
                });
            }


            /// <summary>
            /// 
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="keyword"></param>
            /// <returns></returns>
            public static async Task<SdkResult<PageModel<DeviceInfo>>> GetAllListAsync(string projectId, DeviceTypeEnums? type = null, string? regionId = "", string status = "", string keyword = "")
            {

                // Fetches pages of 1000 until the number of slots requested reaches the total
                // reported by the first page. All items are gathered into the first page's result.
                var page = 1;
                // The first page's Total overwrites this value before the loop condition is
                // checked again.
                var totalSize = 100000;
                SdkResult<PageModel<DeviceInfo>> result = new SdkResult<PageModel<DeviceInfo>>();
                var i = 0;
                // Total 2500 fetches pages 1, 2 and 3, with i at 0, 1000 and 2000, and stops when
                // i reaches 3000. Total 0 fetches page 1 only.
                while (i < totalSize)
                {
                    var res = await GetListAsync(projectId, type, regionId, status, keyword, page, 1000);
                    // A failed page is returned as it is, with its code and message.
                    if (!res.IsSuccess)
                    {
                        return res;
                    }
                    if (page == 1)
                    {
                        totalSize = res.Result.Total;
                        // The first page's result object becomes the returned one. Later pages are
                        // appended to its List in place.
                        result = res;
                    }
                    else
                    {
                        result.Result.List.AddRange(res.Result.List);
                    }
                    page += 1;
                    // i counts requested slots, not received items, so a short page does not end
                    // the loop early.
                    i += 1000;


                }

                return result;

            }


            /// <summary>
            /// 
            /// </summary>
            /// <param name="deviceIndex"></param>
            /// <returns></returns>
            public static async Task<SdkResult<DeviceInfo>> GetDetailAsync(string deviceIndex)
            {
                // Returns full details for one device, chosen by deviceIndex.
                return await SendRequestAsync<DeviceInfo>("/tums/deviceManager/v2/getDeviceDetails", new
                {
                    deviceIndex,
                });
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="deviceIndex"></param>
            /// <param name="deviceName"></param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> UpdateNameAsync(string deviceIndex, string deviceName)
            {
                return await SendRequestAsync<object>("/tums/deviceManager/v2/modifyDeviceName", new
                {
                    deviceIndex,
                    deviceName,
                });
            }

            public static async Task<SdkResult<object>> UpdateInstallLocationAsync(string deviceIndex, string installLocation)
            {
                // This path takes deviceIndex and installLocation, both sent as given.
                return await SendRequestAsync<object>("/tums/deviceManager/v1/updateInstallLocationByDeviceIndex", new
                {
                    deviceIndex,
                    installLocation,
                });
            }

            /// <summary>
            /// 获取设备的地图点位信息
            /// </summary>
            /// <param name="deviceIndex"></param>
            /// <returns></returns>
            public static async Task<SdkResult<DeviceLocationInfo>> GetLocationAsync(string deviceIndex)
            {
                return await SendRequestAsync<DeviceLocationInfo>("/tums/deviceManager/v1/getDeviceLocation", new
                {
                    deviceIndex,
                });
            }

            /// <summary>
            /// 设置设备的地图点位信息
            /// </summary>
            /// <param name="param"></param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> SetLocationAsync(DeviceLocationParam param)
            {
                // The location object is wrapped under a field named param, unlike calls that post
                // their parameter object directly.
                return await SendRequestAsync<object>("/tums/deviceManager/v1/setDeviceLocation", new
                {
                    param
                });
            }

            /// <summary>
            /// 设备加入空间(支持二维码)
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="qrCode"></param>
            /// <param name="operation"></param>
            /// <param name="deviceUserName"></param>
            /// <param name="devicePassword"></param>
            /// <returns></returns>
            public static async Task<SdkResult<DeviceInfo>> BindWithQrcodeAsync(string projectId, string qrCode, string operation, string deviceUserName, string devicePassword, string sysType = "vms")
            {
                // The device user name and password go in the JSON body as given. sysType defaults
                // to "vms".
                return await SendRequestAsync<DeviceInfo>("/tums/deviceManager/v1/bindDeviceByQrCode", new
                {
                    projectId,
                    qrCode,
                    operation,
                    deviceUserName,
                    devicePassword,
                    sysType,
                });
            }


            /// <summary>
            /// 
            /// </summary>
            /// <returns></returns>
            public static async Task<SdkResult<DeviceActivateStatusInfo>> GetActivateStatusAsync(string projectId, string sn)
            {
                return await SendRequestAsync<DeviceActivateStatusInfo>("/vms/deviceConfig/v1/getDeviceActivateStatus", new
                {
                    projectId,
                    sn,
                });
            }

            public static async Task<SdkResult<object>> ActivateAsync(string projectId, string sn, string deviceId, string password)
            {
                // sn and deviceId identify the device, and the password is sent in the body as
                // given.
                return await SendRequestAsync<object>("/vms/deviceConfig/v1/activateDevice", new
                {
                    projectId,
                    sn,
                    deviceId,
                    password,
                });
            }

            /// <summary>
            /// 批量设备转移到空间
            /// </summary>
            /// <param name="targetProjectId"></param>
            /// <param name="deviceIndexList"></param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> MoveToProjectAsync(string targetProjectId, params string[] deviceIndexList)
            {
                // Because the list is a params array, a call with no device indexes sends an empty
                // list. The target project is sent under projectId.
                return await SendRequestAsync<object>("/tums/deviceManager/v2/moveDeviceListToProject", new
                {
                    projectId = targetProjectId,
                    deviceIndexList,
                });
            }

            /// <summary>
            /// 批量移动设备到区域
            /// </summary>
            /// <param name="targetRegionId"></param>
            /// <param name="deviceIndexList"></param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> MoveToRegionAsync(string targetRegionId, params string[] deviceIndexList)
            {
                // Same shape as MoveToProjectAsync, with the target sent under regionId.
                return await SendRequestAsync<object>("/tums/deviceManager/v2/moveDeviceListToRegion", new
                {
                    regionId = targetRegionId,
                    deviceIndexList,
                });
            }

            /// <summary>
            /// 批量设备重启
            /// </summary>
            /// <param name="deviceIndexList"></param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> RebootListAsync(params string[] deviceIndexList)
            {
                // Reboots every listed device in one request; an empty call sends an empty list.
                return await SendRequestAsync<object>("/tums/deviceManager/v2/rebootDeviceList", new
                {
                    deviceIndexList,
                });
            }

            /// <summary>
            /// 批量删除设备
            /// </summary>
            /// <param name="deviceIndexList"></param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> DeleteListAsync(params string[] deviceIndexList)
            {
                // Deletes every listed device in one request; an empty call sends an empty list.
                return await SendRequestAsync<object>("/tums/deviceManager/v2/deleteDeviceList", new
                {
                    deviceIndexList,
                });
            }


            /// <summary>
            /// Per-device configuration. Passthrough holds the calls that go through the single
            /// passthrough path, and the methods after it use dedicated /vms/deviceConfig paths.
            /// </summary>
            public class Config
            {
                /// <summary>
                /// Every call here posts to /tums/devConfig/v1/passthrough with deviceIndex and a
                /// paramInfo object. paramInfo's method is "get" or "set", and its other keys
                /// choose which device settings are read or written.
                /// </summary>
                public class Passthrough
                {
                    /// <summary>
                    /// 设置通道OSD信息
                    /// </summary>
                    /// <param name="deviceIndex">通道设备DeviceIndex对应接口设备的channelCode</param>
                    /// <param name="label1"></param>
                    /// <param name="showDate"></param>
                    /// <param name="showWeek"></param>
                    /// <param name="label2"></param>
                    /// <param name="label3"></param>
                    /// <param name="label2X"></param>
                    /// <param name="label3Y"></param>
                    /// <returns></returns>
                    public static async Task<SdkResult<object>> SetOsdChannelInfoAsync(string deviceIndex, string label1, bool showDate = true, bool showWeek = true, string label2 = "", string label3 = "", int label2X = 6300, int label3Y = 9166)
                    {
                        // Turns a bool into the "on" or "off" strings the OSD fields expect.
                        static string GetSwitchValue(bool show)
                        {
                            return show ? "on" : "off";
                        }

                        // Label 1 is always enabled. Labels 2 and 3 are on only when their text is
                        // non-empty. All coordinates other than label2X and label3Y are fixed in
                        // this code.
                        var param = new
                        {
                            deviceIndex,
                            paramInfo = new
                            {
                                method = "set",
                                @params = new OsdParam()
                                {


                                    font = new OsdFontInfo()
                                    {
                                        color_type = "auto",
                                        display = "ntnb",
                                        size = "auto"
                                    },
                                    date = new OsdDateInfo()
                                    {
                                        x_coor = 5718,
                                        y_coor = 9166,
                                        enabled = GetSwitchValue(showDate),
                                    },
                                    week = new OsdLabelBase()
                                    {
                                        enabled = GetSwitchValue(showWeek)
                                    },
                                    label_info_1 = new OsdLabelParam()
                                    {
                                        x_coor = 328,
                                        y_coor = 583,
                                        enabled = "on",
                                        text = label1,
                                    },
                                    label_info_2 = new OsdLabelParam()
                                    {
                                        x_coor = label2X,
                                        y_coor = 583,
                                        enabled = String.IsNullOrEmpty(label2) ? "off" : "on",
                                        text = label2,
                                    },
                                    label_info_3 = new OsdLabelParam()
                                    {
                                        x_coor = 328,
                                        y_coor = label3Y,
                                        enabled = String.IsNullOrEmpty(label3) ? "off" : "on",
                                        text = label3
                                    }
                                }
                            },
                        };

                        return await SendRequestAsync<object>("/tums/devConfig/v1/passthrough", param);
                    }

                    /// <summary>
                    /// 获取通道分辨率能力集与配置信息
                    /// </summary>
                    /// <param name="deviceIndex"></param>
                    /// <returns></returns>
                    public static async Task<SdkResult<TResponseData<VideoCapabilityResponseData>>> GetVideoCapabilityInfoAsync(string deviceIndex)
                    {
                        // The same two names are requested in both the capability and the config
                        // section, so one call returns both kinds of data for main and minor.
                        string[] resolutionList = new[] { "main", "minor" };

                        var param = new
                        {
                            deviceIndex,
                            paramInfo = new
                            {
                                method = "get",
                                resolution_capability = new
                                {
                                    name = resolutionList
                                },
                                resolution_config = new
                                {
                                    name = resolutionList
                                },
                            }
                        };
                        return await SendRequestAsync<TResponseData<VideoCapabilityResponseData>>("/tums/devConfig/v1/passthrough", param);
                    }

                    /// <summary>
                    /// 设置通道分辨率
                    /// <para> 注意：10秒后生效</para>
                    /// </summary>
                    /// <param name="deviceIndex"></param>
                    /// <param name="main"></param>
                    /// <param name="minor"></param>
                    /// <returns></returns>
                    public static async Task<SdkResult<object>> SetVideoInfoAsync(string deviceIndex, VideoCapability_Config_Model main, VideoCapability_Config_Model minor)
                    {

                        // main and minor are sent together under resolution_config, so both
                        // configurations are written in one call. timeout sits at the top level,
                        // beside paramInfo.
                        var param = new
                        {
                            deviceIndex,
                            paramInfo = new
                            {
                                method = "set",
                                resolution_config = new
                                {
                                    main = main,
                                    minor = minor,
                                }
                            },
                            // 此API设备端执行10秒后生效
                            timeout = 10000,
                        };
                        return await SendRequestAsync<object>("/tums/devConfig/v1/passthrough", param);
                    }

                    /// <summary>
                    /// 
                    /// </summary>
                    /// <param name="deviceIndex"></param>
                    /// <returns></returns>
                    public static async Task<SdkResult<TResponseData<MoveDetectionData>>> GetMoveDetectionConfigAsync(string deviceIndex)
                    {

                        // The section key under paramInfo and the requested name are both
                        // motion_det.
                        string[] paramList = new[] { "motion_det" };

                        var param = new
                        {
                            deviceIndex,
                            paramInfo = new
                            {
                                method = "get",
                                motion_det = new
                                {
                                    name = paramList
                                }
                            }
                        };
                        return await SendRequestAsync<TResponseData<MoveDetectionData>>("/tums/devConfig/v1/passthrough", param);
                    }

                    /// <summary>
                    /// 设置移动侦测配置
                    /// </summary>
                    /// <param name="deviceIndex"></param>
                    /// <param name="config"></param>
                    /// <returns></returns>
                    public static async Task<SdkResult<object>> SetMoveDetectionConfigAsync(string deviceIndex, MoveDetectionConfig config)
                    {

                        // The config is nested twice under motion_det, first as the section key
                        // and then as the name inside it.
                        var param = new
                        {
                            deviceIndex,
                            paramInfo = new
                            {
                                method = "set",
                                motion_det = new
                                {
                                    motion_det = config
                                }
                            }
                        };
                        return await SendRequestAsync<object>("/tums/devConfig/v1/passthrough", param);
                    }

                    /// <summary>
                    /// 
                    /// </summary>
                    /// <param name="deviceIndex"></param>
                    /// <returns></returns>
                    public static async Task<SdkResult<TResponseData<TamperDetectionData>>> GetTamperDetectionConfigAsync(string deviceIndex)
                    {

                        // The section key and the requested name are both tamper_det, as in the
                        // motion-detection read.
                        string[] paramList = new[] { "tamper_det" };

                        var param = new
                        {
                            deviceIndex,
                            paramInfo = new
                            {
                                method = "get",
                                tamper_det = new
                                {
                                    name = paramList
                                }
                            }
                        };
                        return await SendRequestAsync<TResponseData<TamperDetectionData>>("/tums/devConfig/v1/passthrough", param);
                    }

                    /// <summary>
                    /// 设置遮挡侦测配置
                    /// </summary>
                    /// <param name="deviceIndex"></param>
                    /// <param name="config"></param>
                    /// <returns></returns>
                    public static async Task<SdkResult<object>> SetTamperDetectionConfigAsync(string deviceIndex, TamperDetectionConfig config)
                    {

                        // Same double nesting as the motion-detection write, here under
                        // tamper_det.
                        var param = new
                        {
                            deviceIndex,
                            paramInfo = new
                            {
                                method = "set",
                                tamper_det = new
                                {
                                    tamper_det = config
                                }
                            }
                        };
                        return await SendRequestAsync<object>("/tums/devConfig/v1/passthrough", param);
                    }

                    /// <summary>
                    /// 
                    /// </summary>
                    /// <param name="deviceIndex"></param>
                    /// <returns></returns>
                    public static async Task<SdkResult<TResponseData<IntrusionDetectionData>>> GetIntrusionDetectionConfigAsync(string deviceIndex)
                    {

                        // The section is detection, asked for by the name detection.
                        string[] paramList = new[] { "detection" };

                        var param = new
                        {
                            deviceIndex,
                            paramInfo = new
                            {
                                method = "get",
                                detection = new
                                {
                                    name = paramList
                                }
                            }
                        };
                        return await SendRequestAsync<TResponseData<IntrusionDetectionData>>("/tums/devConfig/v1/passthrough", param);
                    }

                    /// <summary>
                    /// 设置双光热成像通道区域入侵侦测信息
                    /// </summary>
                    /// <param name="deviceIndex"></param>
                    /// <param name="enabled">开关</param>
                    /// <returns></returns>
                    public static async Task<SdkResult<object>> SetIntrusionDetectionConfigAsync(string deviceIndex, string enabled)
                    {
                        // Only the enabled switch is written. It is a string passed through as
                        // given, not converted from a bool.
                        var param = new
                        {
                            deviceIndex,
                            paramInfo = new
                            {
                                method = "set",
                                detection = new
                                {
                                    detection = new
                                    {
                                        enabled = enabled
                                    }
                                }
                            }
                        };
                        return await SendRequestAsync<object>("/tums/devConfig/v1/passthrough", param);
                    }

                    /// <summary>
                    /// 
                    /// </summary>
                    /// <param name="deviceIndex"></param>
                    /// <returns></returns>
                    public static async Task<SdkResult<TResponseData<PeopleDetectionData>>> GetPeopleDetectionConfigAsync(string deviceIndex)
                    {
                        // Requests two names, detection and capability, under the humanRDetection
                        // section.
                        string[] paramList = new[] { "detection", "capability" };

                        var param = new
                        {
                            deviceIndex,
                            paramInfo = new
                            {
                                method = "get",
                                humanRDetection = new
                                {
                                    name = paramList
                                }
                            }
                        };
                        return await SendRequestAsync<TResponseData<PeopleDetectionData>>("/tums/devConfig/v1/passthrough", param);
                    }

                    /// <summary>
                    /// 
                    /// </summary>
                    /// <param name="deviceIndex"></param>
                    /// <param name="enabled"></param>
                    /// <param name="sensitivity"></param>
                    /// <returns></returns>
                    public static async Task<SdkResult<object>> SetPeopleDetectionConfigAsync(string deviceIndex, string enabled, int sensitivity)
                    {
                        // enabled and sensitivity are written together under detection; neither
                        // value is checked here.
                        var param = new
                        {
                            deviceIndex,
                            paramInfo = new
                            {
                                method = "set",
                                humanRDetection = new
                                {
                                    detection = new
                                    {
                                        enabled = enabled,
                                        sensitivity = sensitivity
                                    }
                                }
                            }
                        };
                        return await SendRequestAsync<object>("/tums/devConfig/v1/passthrough", param);
                    }


                }

                /// <summary>
                /// 
                /// </summary>
                /// <param name="deviceIndex"></param>
                /// <returns></returns>
                public static async Task<SdkResult<NarChanneMessagePushInfo>> GetNvrChannelMessagePushStatusAsync(string deviceIndex)
                {

                    // Reads the push settings for the NVR given by deviceIndex.
                    return await SendRequestAsync<NarChanneMessagePushInfo>("/vms/deviceConfig/v1/getNvrChannelsMessagePushInfo", new
                    {
                        deviceIndex
                    });
                }

                /// <summary>
                /// 设置NVR 消息推送开关
                /// </summary>
                /// <returns></returns>
                public static async Task<SdkResult<object>> SetNvrChannelMessagePushStatusAsync(string deviceIndex, int channelId, bool messagePushEnabled)
                {

                    // channelId chooses one channel on the NVR given by deviceIndex, and the bool
                    // is posted as given.
                    return await SendRequestAsync<object>("/vms/deviceConfig/v1/modifyNvrChannelsMessagePushInfo", new
                    {
                        deviceIndex,
                        channelId = channelId,
                        messagePushEnabled = messagePushEnabled
                    });
                }

                /// <summary>
                /// Both OSD methods here carry an Obsolete message that points to
                /// Passthrough.SetOsdChannelInfoAsync, so calling them produces a compiler warning.
                /// </summary>
                [Obsolete("已弃用，请使用 Passthrough.SetOsdChannelInfoAsync ")]
                public static async Task<SdkResult<DeviceOsdInfo>> GetOsdInfoAsync(string deviceIndex)
                {
                    return await SendRequestAsync<DeviceOsdInfo>("/vms/deviceConfig/v1/getDeviceOsdInfo", new
                    {
                        deviceIndex
                    });
                }

                [Obsolete("已弃用，请使用 Passthrough.SetOsdChannelInfoAsync ")]
                public static async Task<SdkResult<object>> SetOsdInfoAsync(string deviceIndex, Models.Response.OsdLabelInfo date, Models.Response.OsdLabelInfo week)
                {
                    return await SendRequestAsync<object>("/vms/deviceConfig/v1/modifyDeviceOsdInfo", new
                    {
                        deviceIndex,
                        osdDateInfo = date,
                        osdWeekInfo = week,
                    });
                }


                /// <summary>
                /// 手动时间同步
                /// </summary>
                /// <param name="deviceIndex"></param>
                /// <param name="time">Unix时间戳(秒)</param>
                /// <returns></returns>
                public static async Task<SdkResult<object>> ManualTimingAsync(string deviceIndex, int time)
                {
                    // time is posted as given. The doc comment gives its unit as Unix seconds.
                    return await SendRequestAsync<object>("/vms/deviceConfig/v1/manualTiming", new
                    {
                        deviceIndex,
                        time,
                    });
                }


                /// <summary>
                /// 
                /// </summary>
                /// <param name="deviceIndex"></param>
                /// <returns></returns>
                public static async Task<SdkResult<IpcDeviceSdCardsInfo>> GetIpcSdCardInfoAsync(string deviceIndex)
                {
                    // Reads the SD card information of one IPC device.
                    return await SendRequestAsync<IpcDeviceSdCardsInfo>("/vms/deviceConfig/v1/getDeviceSdCardInfo", new
                    {
                        deviceIndex,
                    });
                }


                public static async Task<SdkResult<object>> FormatSdCardAsync(string deviceIndex, int cardIndex)
                {
                    // The card to format is chosen by cardIndex. No confirmation step takes place
                    // here.
                    return await SendRequestAsync<object>("/vms/deviceConfig/v1/formatDeviceSdCard", new
                    {
                        deviceIndex,
                        cardIndex,
                    });
                }

            }


        }

        /// <summary>
        /// Enterprise-level calls. The summary and token calls read EnterpriseId from the shared
        /// option.
        /// </summary>
        public class Enterprise
        {
            public static async Task<SdkResult<EnterpriseInfo[]>> GetListAsync()
            {
                // Posts an empty JSON object as the body.
                return await SendRequestAsync<EnterpriseInfo[]>("/tums/resource/v2/getEnterpriseList", new { });
            }

            /// <summary>
            /// 
            /// </summary>
            /// <returns></returns>
            public static async Task<SdkResult<EnterpriseResourceSummary>> GetResourceSummaryAsync()
            {

                return await SendRequestAsync<EnterpriseResourceSummary>("/tums/console/v1/getEnterpriseResourceSummary", new
                {
                    enterpriseId = option.EnterpriseId
                });

            }

            public static async Task<SdkResult<AccessTokenInfo>> CreateAccessTokenAsync()
            {
                // Creates a token through the signed route. This method returns it to the caller
                // and does not store it in AccessTokenService.
                return await SendRequestAsync<AccessTokenInfo>("/tums/open-api/v1/createAccessToken", new
                {
                    enterpriseId = option.EnterpriseId
                });
            }
        }

        public class Project
        {

            public static async Task<SdkResult<PageModel<ProjectInfo>>> GetListAsync(string enterpriseId, string keyword = "", int page = 1, int pageSize = 20)
            {
                // Always sorts descending. The key is written Order here, while GetAudioListAsync
                // uses order.
                var orderParam = new object[]
                {
                new{Order="desc"}
                };

                // enterpriseId and keyword both go inside param, and keyword is sent even when
                // empty.
                return await SendRequestAsync<PageModel<ProjectInfo>>("/tums/resource/v2/getAllProjectInfo", new
                {
                    param = new
                    {
                        enterpriseId,
                        keyword,
                    },
                    start = (page - 1) * pageSize,
                    limit = pageSize,
                    orderParam,
                });
            }

            public static async Task<SdkResult<ProjectInfo>> GetDetailAsync(string projectId)
            {
                return await SendRequestAsync<ProjectInfo>("/tums/resource/v2/getProjectDetails", new
                {
                    projectId,
                });
            }


            public static async Task<SdkResult<object>> SetCurrentProjectAsync(string projectId)
            {
                // The Live calls send this with the option's ProjectId before some of their own
                // requests.
                return await SendRequestAsync<object>("/tums/resource/v2/setCurrentProject", new
                {
                    projectId,
                });
            }


            public static async Task<SdkResult<object>> GetDefaultAddDeviceConfigAsync(string projectId)
            {
                return await SendRequestAsync<object>("/tums/deviceManager/v1/getDevAddConfig", new
                {
                    projectId
                });
            }

            public static async Task<SdkResult<object>> SetDefaultAddDeviceConfigAsync(string projectId, bool useH265Encode = true)
            {
                // The bool is sent as 1 or 0, not as a JSON boolean.
                return await SendRequestAsync<object>("/tums/deviceManager/v1/saveDevAddConfig", new
                {
                    useH265Encode = useH265Encode ? 1 : 0,
                    projectId
                });
            }
        }

        /// <summary>
        /// Region and device-group lookups, paged with a zero-based start.
        /// </summary>
        public class Resource
        {
            public static async Task<SdkResult<RegionInfo[]>> GetParentRegionsListAsync(string regionId)
            {
                return await SendRequestAsync<RegionInfo[]>("/tums/resource/v2/getRegionAncestor", new
                {
                    regionId,
                });
            }

            public static async Task<SdkResult<DeviceGroupInfoList>> GetGroupListAsync(string projectId,int page = 1, int pageSize = 1000)
            {

                var param = new DeviceGroupListParam()
                {
                    siteId = projectId,
                    grid = new DeviceGroupListParam.GridParam()
                    {
                        start = (page - 1) * pageSize,
                        limit = pageSize,
                    }
                    
                };

                // Uses the generic /api/v1 path, with the operation name getDeviceGroupList
                // wrapped by ApiParam, rather than a path per operation. The default page size
                // here is 1000.
                return await SendRequestAsync<DeviceGroupInfoList>("/api/v1", new ApiParam<DeviceGroupListParam>("getDeviceGroupList", param));

            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="projectId"></param>
            /// <param name="page"></param>
            /// <param name="pageSize"></param>
            /// <returns></returns>
            public static async Task<SdkResult<PageModel<RegionInfo>>> GetRootRegionsAsync(string projectId, int page = 1, int pageSize = 50)
            {
                // Defaults to 50 per page. page 2 gives start 50.
                var param = new
                {
                    projectId,
                    start = (page - 1) * pageSize,
                    limit = pageSize,
                };

                return await SendRequestAsync<PageModel<RegionInfo>>("/tums/resource/v2/getPagedRootRegions", param);
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="regionId"></param>
            /// <param name="page"></param>
            /// <param name="pageSize"></param>
            /// <returns></returns>
            public static async Task<SdkResult<PageModel<RegionInfo>>> GetChildrenRegionsAsync(string regionId, int page = 1, int pageSize = 50)
            {
                var param = new
                {
                    regionId,
                    start = (page - 1) * pageSize,
                    limit = pageSize,
                };
                // Same paging as GetRootRegionsAsync, keyed by the parent regionId.
                return await SendRequestAsync<PageModel<RegionInfo>>("/tums/resource/v2/getPagedRegionChildren", param);
            }
        }


        /// <summary>
        /// Live-stream calls scoped by the ProjectId in the shared option. Several first call
        /// SetCurrentProjectAsync with that id, without checking its result, before their own
        /// request.
        /// </summary>
        public class Live
        {
            public static async Task<SdkResult<LiveStatusInfo>> GetLiveStatusAsync()
            {
                await Project.SetCurrentProjectAsync(option.ProjectId);
                // This path is in both static path lists, so it uses the access-token route, and a
                // decoded server error code is not passed back as it came.
                return await SendRequestAsync<LiveStatusInfo>("/tums/live/v1/getLiveStatus", new
                {
                    projectId = option.ProjectId
                });
            }


            /// <summary>
            /// 
            /// </summary>
            /// <returns></returns>
            public static async Task<SdkResult<LiveDataInfo>> GetLiveDataAsync()
            {
                await Project.SetCurrentProjectAsync(option.ProjectId);
                // Same token route and result rewrite as GetLiveStatusAsync.
                return await SendRequestAsync<LiveDataInfo>("/tums/live/v1/getLiveData", new
                {
                    projectId = option.ProjectId
                });
            }

            /// <summary>
            /// 获取我可控的直播列表
            /// </summary>
            /// <param name="keyword"></param>
            /// <param name="page"></param>
            /// <param name="pageSize"></param>
            /// <returns></returns>
            public static async Task<SdkResult<LiveDeviceListInfo<LiveDeviceInfo>>> GetLiveListAsync(string keyword = "", int page = 1, int pageSize = 100)
            {
                // Only devListStatus 0 is requested. keyword is nested as deviceName and sent even
                // when empty.
                var param = new
                {
                    param = new
                    {
                        projectId = option.ProjectId,
                        devListStatus = 0//在线
                    },
                    keyword = new { deviceName = keyword },
                    start = (page - 1) * pageSize,
                    limit = pageSize,
                };

                return await SendRequestAsync<LiveDeviceListInfo<LiveDeviceInfo>>("/tums/live/v1/getLiveList", param);
            }
            /// <summary>
            /// 获取当前授权给我的且我不可控的直播列表
            /// </summary>
            /// <param name="keyword"></param>
            /// <param name="page"></param>
            /// <param name="pageSize"></param>
            /// <returns></returns>
            public static async Task<SdkResult<LiveDeviceListInfo<NotLiveDeviceInfo>>> GetNotLiveListAsync(string keyword = "", int page = 1, int pageSize = 100)
            {
                // No status filter, unlike GetLiveListAsync. The project comes from the shared
                // option.
                var param = new
                {
                    param = new
                    {
                        projectId = option.ProjectId,
                    },
                    keyword = new { deviceName = keyword },
                    start = (page - 1) * pageSize,
                    limit = pageSize,
                };

                return await SendRequestAsync<LiveDeviceListInfo<NotLiveDeviceInfo>>("/tums/live/v1/getDevIdListNotLive", param);
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="devId"></param>
            /// <returns></returns>
            public static async Task<SdkResult<DeviceLiveDetailInfo>> GetLiveDetailAsync(string devId)
            {
                // Unlike most Live calls, the current project is not set first.
                var param = new { devId };

                return await SendRequestAsync<DeviceLiveDetailInfo>("/tums/live/v1/getLiveDetail", param);
            }
            /// <summary>
            /// 开启直播
            /// </summary>
            /// <returns></returns>
            public static async Task<SdkResult<OpenStatusInfo>> OpenLiveAsync(string[] deviceIndexArray, int codes = 1)
            {
                await Project.SetCurrentProjectAsync(option.ProjectId);
                var param = new
                {
                    deviceIndexArray,
                    codes,//1开启，0关闭
                };

                // The project is set first. The device array and codes are sent as given.
                return await SendRequestAsync<OpenStatusInfo>("/tums/live/v1/openLive", param);
            }


            /// <summary>
            /// 
            /// </summary>
            /// <returns></returns>
            public static async Task<SdkResult<object>> SaveLiveConfigAsync(LiveConfigParam config)
            {
                await Project.SetCurrentProjectAsync(option.ProjectId);

                // The config object is posted as the body after the current project is set.
                return await SendRequestAsync<object>("/tums/live/v1/saveLiveConfig", config);
            }

            public static async Task<SdkResult<object>> SaveLiveConfigAsync(string deviceIndex, List<LiveWeekDays> weekDays,TimeSpan startTime,TimeSpan endTime)
            {
                // 0 is the empty set, so an empty weekDays list sends WeekDays 0.
                LiveWeekDays days = 0;
                weekDays.ForEach(day =>
                {
                    // The days are combined by bitwise OR. If two chosen days had the values 1 and
                    // 4, the result would be 5.
                    days |= day;
                });
                // Start and end are sent as whole seconds, with any fraction of a second dropped:
                // 08:30 gives 30600.
                return await SaveLiveConfigAsync(new LiveConfigParam { DevId=deviceIndex ,StartTime=(long)startTime.TotalSeconds, EndTime =(long)endTime.TotalSeconds,WeekDays=(int)days});
            }

            public static async Task<SdkResult<string[]>> SuspendLiveAsync(string[] deviceIndexArray)
            {
                await Project.SetCurrentProjectAsync(option.ProjectId);
                // The project is set first, and the response is decoded as a string array.
                return await SendRequestAsync<string[]>("/tums/live/v1/suspendLive", new
                {
                    deviceIndexArray
                });
            }

            public static async Task<SdkResult<object>> StarLiveAsync(string[] deviceIndexArray)
            {
                await Project.SetCurrentProjectAsync(option.ProjectId);
                // The project is set first. The devices are posted to the startLive path.
                return await SendRequestAsync<object>("/tums/live/v1/startLive", new
                {
                    deviceIndexArray
                });
            }

        }
    }
}
