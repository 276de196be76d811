/*
 * Holds the shared request plumbing of the SDK client and several API groups as nested static
 * classes. Every public method builds an anonymous or model object and hands it, with a fixed
 * path, to SendRequestAsync, which returns the deserialized SdkResult. SendRequestAsync gets a
 * configured HttpClient from GetHttpClient, adds an X-Authorization header computed from the path,
 * option and body, and posts the body as JSON. The two static fields httpClientFactory and option
 * are the shared state: both must be set before the first request, and option also supplies the
 * base URL and the default organization ID.
 */
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NETCore.Encrypt;
using System;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PELVAVIO.TPLINK.SDK.Models.Request;
using PELVAVIO.TPLINK.SDK.Models.Response;

namespace PELVAVIO.TPLINK.SDK
{
    public partial class Client
    {
        #region 基础设施
        /// <summary>
        /// 获取Http客户端实例
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static HttpClient GetHttpClient()
        {
            // This is checked on every call because the factory is a public static field assigned
            // by callers; until it is set, no request can be made.
            if (httpClientFactory == null)
            {
                throw new ArgumentNullException(nameof(httpClientFactory));
            }
            // option starts out non-null, but it is a public field and can be replaced with null.
            if (option == null)
            {
                throw new ArgumentNullException(nameof(option));
            }
            // A new HttpClient is created each time, so the headers added here and in
            // SendRequestAsync apply to one request only and do not pile up across calls.
            var client = httpClientFactory.CreateClient();
            // Request paths such as /tums/resource/v2/getEnterpriseList are relative and are
            // resolved against this base. new Uri throws if BaseUrl is null or not a valid
            // absolute URI.
            client.BaseAddress = new Uri(option.BaseUrl);
            // Asks for JSON responses, which matches the ReadAsAsync call that parses the body.
            client.DefaultRequestHeaders
                .Accept
                .Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // The timeout is three minutes, longer than HttpClient's default of 100 seconds.
            client.Timeout = new TimeSpan(0, 3, 0);
            return client;
        }
        /// <summary>
        /// 发送请求
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="url"></param>
        /// <param name="reqData"></param>
        /// <returns></returns>
        private static async Task<SdkResult<T>> SendRequestAsync<T>(string url, object reqData = null)
        {
            // Every API method in this document ends up here. T is the payload type the response
            // body is read into as SdkResult<T>.
            var httpClient = GetHttpClient();
            // GenSignData receives the same path and body object that are posted on the next line,
            // together with the method name POST, which matches PostAsJsonAsync.
            httpClient.DefaultRequestHeaders.Add("X-Authorization", Common.GenSignData(url, option, reqData, "POST"));
            // PostAsJsonAsync serializes reqData as the JSON request body. The response is
            // disposed when the method returns, after its content has been read.
            using var response = await httpClient.PostAsJsonAsync(url, reqData);
            // A non-2xx status does not throw. It becomes an error result built by
            // SdkResult<T>.ErrResult from the HTTP reason phrase, so callers must check the
            // returned result rather than catch exceptions.
            if (!response.IsSuccessStatusCode)
            {
                return SdkResult<T>.ErrResult(response.ReasonPhrase);
            }
            // For 2xx responses the body is read as SdkResult<T>. API-level failures arrive inside
            // this envelope as an error code, so a successful HTTP status alone does not mean the
            // operation succeeded.
            return await response.Content.ReadAsAsync<SdkResult<T>>();
        }
        #endregion

        /// <summary>
        /// This must be assigned before any request; GetHttpClient throws ArgumentNullException
        /// while it is null.
        /// </summary>
        public static IHttpClientFactory httpClientFactory;

        /// <summary>
        /// Shared configuration for every request: BaseUrl is the address base, the whole object is
        /// passed to the signing call, and EnterpriseId is the default organization for the
        /// enterprise and message calls.
        /// </summary>
        public static SdkOption option = new SdkOption();

        #region 企业相关
        /// <summary>
        /// Organization calls. GetResourceSummaryAsync reads the configured option.EnterpriseId
        /// instead of taking a parameter.
        /// </summary>
        public class Enterprise
        {
            /// <summary>
            /// 获取企业列表
            /// </summary>
            /// <returns></returns>
            public static async Task<SdkResult<EnterpriseInfo[]>> GetListAsync()
            {
                // An empty anonymous object is posted, so the body is {} rather than no body, and
                // the signature is computed over that empty object.
                return await SendRequestAsync<EnterpriseInfo[]>("/tums/resource/v2/getEnterpriseList", new { });
            }

            /// <summary>
            /// 获取企业资源摘要信息
            /// </summary>
            /// <returns></returns>
            public static async Task<SdkResult<EnterpriseResourceSummary>> GetResourceSummaryAsync()
            {
                return await SendRequestAsync<EnterpriseResourceSummary>("/tums/console/v1/getEnterpriseResourceSummary", new
                {
                    enterpriseId = option.EnterpriseId,
                });
            }
        }
        #endregion

        #region 项目相关
        /// <summary>
        /// Project calls. The list call takes the organization explicitly instead of reading it
        /// from option.
        /// </summary>
        public class Project
        {
            /// <summary>
            /// 获取项目列表
            /// </summary>
            /// <param name="enterpriseId">机构ID</param>
            /// <param name="keyword">项目名、时区、区域位置、项目ID等关键字搜索</param>
            /// <param name="page">第几页（从1开始）</param>
            /// <param name="pageSize">分页大小</param>
            /// <returns></returns>
            public static async Task<SdkResult<PageModel<ProjectInfo>>> GetListAsync(string enterpriseId, string keyword = "", int page = 1, int pageSize = 20)
            {
                // start is the zero-based page number, not a row offset: page 3 with pageSize 20
                // sends start 2 and limit 20. The Resource calls differ here, sending (page - 1) *
                // pageSize. The sort asks for descending order.
                return await SendRequestAsync<PageModel<ProjectInfo>>("/tums/resource/v2/getAllProjectInfo", new
                {
                    criteria = new
                    {
                        enterpriseId,
                        keyword
                    },
                    start = page - 1,
                    limit = pageSize,
                    sort = new object[] { new { order = "desc" } }
                });
            }

            /// <summary>
            /// 获取项目详情
            /// </summary>
            /// <param name="projectId"></param>
            /// <returns></returns>
            public static async Task<SdkResult<ProjectInfo>> GetDetailAsync(string projectId)
            {
                return await SendRequestAsync<ProjectInfo>("/tums/resource/v2/getProjectDetails", new
                {
                    projectId
                });
            }

            /// <summary>
            /// 设置当前项目
            /// </summary>
            /// <param name="projectId"></param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> SetCurrentProjectAsync(string projectId)
            {
                // The Result is typed object, so any payload in the response comes back untyped.
                return await SendRequestAsync<object>("/tums/resource/v2/setCurrentProject", new
                {
                    projectId
                });
            }
        }
        #endregion

        #region 资源管理
        /// <summary>
        /// Resource calls that page by row offset: each sends start = (page - 1) * pageSize, so
        /// page must be 1 or more for start to be non-negative.
        /// </summary>
        public class Resource
        {
            #region 设备分组
            /// <summary>
            /// 获取设备分组列表
            /// </summary>
            /// <param name="projectId">项目ID</param>
            /// <param name="page">第几页（从1开始）</param>
            /// <param name="pageSize">分页大小</param>
            /// <returns></returns>
            public static async Task<SdkResult<DeviceGroupInfoList>> GetGroupListAsync(
                string projectId, int page = 1, int pageSize = 1000)
            {
                // The group list uses a typed request model whose siteId carries the project ID.
                // With the defaults page 1 and pageSize 1000, the grid asks for rows 0 to 999, and
                // page 2 would start at 1000.
                var reqParam = new Models.Request.DeviceGroupListParam
                {
                    siteId = projectId,
                    grid = new Models.Request.DeviceGroupListParam.GridParam
                    {
                        start = (page - 1) * pageSize,
                        limit = pageSize
                    }
                };
                // This call posts to the generic /api/v1 path and names the operation inside the
                // body through ApiParam. The signature is therefore computed over that wrapper
                // object, not over reqParam alone.
                return await SendRequestAsync<DeviceGroupInfoList>("/api/v1",
                    new ApiParam<DeviceGroupListParam>("getDeviceGroupList", reqParam));
            }
            #endregion

            #region 区域管理
            /// <summary>
            /// 获取项目根区域列表-分页
            /// </summary>
            /// <param name="projectId">项目ID</param>
            /// <param name="page">第几页（从1开始）</param>
            /// <param name="pageSize">分页大小</param>
            /// <returns></returns>
            public static async Task<SdkResult<PageModel<RegionInfo>>> GetRootRegionsAsync(
                string projectId, int page = 1, int pageSize = 1000)
            {
                // Offset paging: page 3 with pageSize 50 gives start 100 and limit 50.
                var reqParam = new
                {
                    projectId,
                    start = (page - 1) * pageSize,
                    limit = pageSize
                };
                return await SendRequestAsync<PageModel<RegionInfo>>("/tums/resource/v2/getPagedRootRegions", reqParam);
            }
            /// <summary>
            /// 获取子区域列表-分页
            /// </summary>
            /// <param name="regionId">区域ID</param>
            /// <param name="page">第几页（从1开始）</param>
            /// <param name="pageSize">分页大小</param>
            /// <returns></returns>
            public static async Task<SdkResult<PageModel<RegionInfo>>> GetChildrenRegionsAsync(
                string regionId, int page = 1, int pageSize = 1000)
            {
                // Uses the same offset arithmetic as the root-region call, keyed by the parent
                // regionId instead of the project.
                var reqParam = new
                {
                    regionId,
                    start = (page - 1) * pageSize,
                    limit = pageSize
                };
                return await SendRequestAsync<PageModel<RegionInfo>>("/tums/resource/v2/getPagedRegionChildren", reqParam);
            }
            #endregion
        }
        #endregion

        #region 设备管理
        /// <summary>
        /// Device calls. Most post a deviceIndex, a project ID or a list of indexes, and return a
        /// device model or an untyped result.
        /// </summary>
        public class Device
        {
            #region 设备
            /// <summary>
            /// 获取设备简略列表
            /// </summary>
            /// <param name="projectId">项目ID</param>
            /// <returns></returns>
            public static async Task<SdkResult<PageModel<DeviceInfoBase>>> GetProjectSimpleListAsync(string projectId)
            {
                // Returns the lighter DeviceInfoBase items of a project inside a PageModel; no
                // paging fields are sent.
                return await SendRequestAsync<PageModel<DeviceInfoBase>>("/tums/deviceManager/v2/getProjectSimpleDeviceList", new
                {
                    projectId = projectId
                });
            }
            /// <summary>
            /// 获取设备列表
            /// </summary>
            /// <param name="enterpriseId">企业ID</param>
            /// <param name="projectId">项目ID</param>
            /// <param name="keyword">关键字搜索</param>
            /// <param name="page">第几页（从1开始）</param>
            /// <param name="pageSize">分页大小</param>
            /// <returns></returns>
            public static async Task<SdkResult<PageModel<DeviceInfo>>> GetListAsync(string enterpriseId, string projectId, string keyword = "", int page = 1, int pageSize = 20)
            {
                // The single keyword is copied into deviceId, deviceMacAddr and deviceName of
                // applyCriteria; with the default empty string, all three are empty. The project
                // goes into criteria as siteId. As in Project.GetListAsync, start is the page
                // number minus one, not a row offset.
                return await SendRequestAsync<PageModel<DeviceInfo>>("/tums/deviceManager/v2/getDeviceList", new
                {
                    criteria = new
                    {
                        enterpriseId,
                        siteId = projectId
                    },
                    applyCriteria = new
                    {
                        deviceId = keyword,
                        deviceMacAddr = keyword,
                        deviceName = keyword
                    },
                    start = page - 1,
                    limit = pageSize,
                    sort = new object[] { new { order = "desc" } }
                });
            }
            /// <summary>
            /// 通过二维码绑定设备
            /// </summary>
            /// <param name="projectId">项目ID</param>
            /// <param name="qrCode">设备扫描得到的二维码信息</param>
            /// <param name="operation">新设备添加，填"new"; 已有设备新用户绑定，填"bind"</param>
            /// <param name="deviceUserName">设备登录用户名（"operation"="bind"时必填）</param>
            /// <param name="devicePassword">设备登录密码（"operation"="bind"时必填）</param>
            /// <param name="sysType">类型 vms</param>
            /// <returns></returns>
            public static async Task<SdkResult<DeviceInfo>> BindWithQrcodeAsync(string projectId, string qrCode, string operation, string deviceUserName, string devicePassword, string sysType = "vms")
            {
                // deviceUserName and devicePassword are sent as given, even when operation is new.
                // sysType defaults to vms.
                return await SendRequestAsync<DeviceInfo>("/tums/deviceManager/v1/bindDeviceByQrCode", new
                {
                    projectId,
                    qrCode,
                    operation,
                    deviceUserName,
                    devicePassword,
                    sysType
                });
            }
            /// <summary>
            /// 获取设备详情
            /// </summary>
            /// <param name="deviceIndex">设备索引</param>
            /// <returns></returns>
            public static async Task<SdkResult<DeviceInfo>> GetDetailAsync(string deviceIndex)
            {
                return await SendRequestAsync<DeviceInfo>("/tums/deviceManager/v2/getDeviceDetails", new
                {
                    deviceIndex = deviceIndex
                });
            }
            /// <summary>
            /// 更新设备名称
            /// </summary>
            /// <param name="deviceIndex"></param>
            /// <param name="deviceName"></param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> UpdateNameAsync(string deviceIndex, string deviceName)
            {
                // The new name is sent as deviceName. UpdateOsdInfoAsync sends the same field to a
                // different path.
                return await SendRequestAsync<object>("/tums/deviceManager/v2/modifyDeviceName", new
                {
                    deviceIndex = deviceIndex,
                    deviceName = deviceName
                });
            }
            /// <summary>
            /// 更新设备OSD
            /// </summary>
            /// <param name="deviceIndex"></param>
            /// <param name="deviceName"></param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> UpdateOsdInfoAsync(string deviceIndex, string deviceName)
            {
                // This posts to the same modifyDeviceOsdInfo path as Config.SetOsdInfoAsync, but
                // with deviceName in place of the date and week labels.
                return await SendRequestAsync<object>("/vms/deviceConfig/v1/modifyDeviceOsdInfo", new
                {
                    deviceIndex = deviceIndex,
                    deviceName = deviceName
                });
            }
            /// <summary>
            /// 删除设备列表
            /// </summary>
            /// <param name="deviceIndexList">设备索引</param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> DeleteListAsync(params string[] deviceIndexList)
            {
                // params lets callers pass several indexes or one array. Called with no arguments,
                // an empty deviceIndexList array is posted.
                return await SendRequestAsync<object>("/tums/deviceManager/v2/deleteDeviceList", new
                {
                    deviceIndexList = deviceIndexList
                });
            }
            /// <summary>
            /// 批量重启设备
            /// </summary>
            /// <param name="deviceIndexList">设备索引</param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> RebootListAsync(params string[] deviceIndexList)
            {
                // Uses the same list shape as DeleteListAsync, posted to the reboot path.
                return await SendRequestAsync<object>("/tums/deviceManager/v2/rebootDeviceList", new
                {
                    deviceIndexList = deviceIndexList
                });
            }
            /// <summary>
            /// 批量将设备移动到其他项目
            /// </summary>
            /// <param name="targetProjectId">目标项目ID</param>
            /// <param name="deviceIndexList">设备索引</param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> MoveToProjectAsync(string targetProjectId, params string[] deviceIndexList)
            {
                // The array is sent under the field name deviceIndex, unlike the delete and reboot
                // calls, which use deviceIndexList.
                return await SendRequestAsync<object>("/tums/deviceManager/v2/moveDeviceListToProject", new
                {
                    targetProjectId = targetProjectId,
                    deviceIndex = deviceIndexList
                });
            }
            /// <summary>
            /// 批量将设备移动到项目中的区域
            /// </summary>
            /// <param name="targetRegionId">目标区域ID</param>
            /// <param name="deviceIndexList">设备索引</param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> MoveToRegionAsync(string targetRegionId, params string[] deviceIndexList)
            {
                // Same shape as MoveToProjectAsync, with a region ID as the target; the list again
                // goes out as deviceIndex.
                return await SendRequestAsync<object>("/tums/deviceManager/v2/moveDeviceListToRegion", new
                {
                    targetRegionId = targetRegionId,
                    deviceIndex = deviceIndexList
                });
            }
            /// <summary>
            ///  获取设备的激活状态
            /// </summary>
            /// <param name="projectId">项目ID（项目内唯一）</param>
            /// <param name="sn">设备序列号（项目内唯一）</param>
            /// <returns></returns>
            public static async Task<SdkResult<DeviceActivateStatusInfo>> GetActivateStatusAsync(string projectId, string sn)
            {
                // Looks the device up by project and serial number rather than by deviceIndex.
                return await SendRequestAsync<DeviceActivateStatusInfo>("/vms/deviceConfig/v1/getDeviceActivateStatus", new
                {
                    projectId,
                    sn
                });
            }
            /// <summary>
            /// 激活设备
            /// </summary>
            /// <param name="projectId">项目ID（项目内唯一）</param>
            /// <param name="sn">设备序列号（项目内唯一）</param>
            /// <param name="deviceId">由SN码生成的设备ID（项目内唯一）</param>
            /// <param name="password">激活密码</param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> ActivateAsync(string projectId, string sn, string deviceId, string password)
            {
                // deviceId and password are posted as given, next to the serial number.
                return await SendRequestAsync<object>("/vms/deviceConfig/v1/activateDevice", new
                {
                    projectId,
                    sn,
                    deviceId,
                    password
                });
            }
            #endregion

            /// <summary>
            /// 设备管理-高级
            /// </summary>
            public class Config
            {
                /// <summary>
                /// 获取NVR通道消息推送状态
                /// </summary>
                /// <param name="deviceIndex">设备索引</param>
                /// <returns></returns>
                public static async Task<SdkResult<NarChanneMessagePushInfo>> GetNvrChannelMessagePushStatusAsync(string deviceIndex)
                {
                    // Posts only deviceIndex. It is paired with
                    // SetNvrChannelMessagePushStatusAsync, which changes one channel per call.
                    return await SendRequestAsync<NarChanneMessagePushInfo>("/vms/deviceConfig/v1/getNvrChannelsMessagePushInfo", new
                    {
                        deviceIndex = deviceIndex
                    });
                }
                /// <summary>
                /// 设置NVR通道消息推送状态
                /// </summary>
                /// <param name="deviceIndex">设备索引</param>
                /// <param name="channelId">通道ID</param>
                /// <param name="messagePushEnabled">是否推送消息</param>
                /// <returns></returns>
                public static async Task<SdkResult<object>> SetNvrChannelMessagePushStatusAsync(string deviceIndex, int channelId, bool messagePushEnabled)
                {
                    // Each request carries a single channelId and flag, so changing several
                    // channels takes several requests.
                    return await SendRequestAsync<object>("/vms/deviceConfig/v1/modifyNvrChannelsMessagePushInfo", new
                    {
                        deviceIndex,
                        channelId,
                        messagePushEnabled
                    });
                }
                /// <summary>
                /// 获取设备OSD信息
                /// </summary>
                /// <param name="deviceIndex">设备索引</param>
                /// <returns></returns>
                public static async Task<SdkResult<DeviceOsdInfo>> GetOsdInfoAsync(string deviceIndex)
                {
                    // Result is the response-side DeviceOsdInfo, whose Date and Week labels are
                    // the same Models.Response.OsdLabelInfo type that SetOsdInfoAsync takes.
                    return await SendRequestAsync<DeviceOsdInfo>("/vms/deviceConfig/v1/getDeviceOsdInfo", new
                    {
                        deviceIndex = deviceIndex
                    });
                }
                /// <summary>
                /// 设置设备OSD信息
                /// </summary>
                /// <param name="deviceIndex">设备索引</param>
                /// <param name="date">日期显示</param>
                /// <param name="week">星期显示</param>
                /// <returns></returns>
                public static async Task<SdkResult<object>> SetOsdInfoAsync(string deviceIndex, Models.Response.OsdLabelInfo date, Models.Response.OsdLabelInfo week)
                {
                    // Models.Response.OsdLabelInfo is written out in full because both imported
                    // model namespaces declare an OsdLabelInfo. Both labels are serialized from
                    // their IfShow and coordinate properties.
                    return await SendRequestAsync<object>("/vms/deviceConfig/v1/modifyDeviceOsdInfo", new
                    {
                        deviceIndex,
                        date,
                        week
                    });
                }
                /// <summary>
                /// 手动校时
                /// </summary>
                /// <param name="deviceIndex">设备索引</param>
                /// <param name="time">时间</param>
                /// <returns></returns>
                public static async Task<SdkResult<object>> ManualTimingAsync(string deviceIndex, int time)
                {
                    // time is posted unchanged; this code neither converts nor checks it.
                    return await SendRequestAsync<object>("/vms/deviceConfig/v1/manualTiming", new
                    {
                        deviceIndex,
                        time
                    });
                }
                /// <summary>
                /// 获取IPC的SD卡信息
                /// </summary>
                /// <param name="deviceIndex">设备索引</param>
                /// <returns></returns>
                public static async Task<SdkResult<IpcDeviceSdCardsInfo>> GetIpcSdCardInfoAsync(string deviceIndex)
                {
                    // FormatSdCardAsync takes a card index for the same device.
                    return await SendRequestAsync<IpcDeviceSdCardsInfo>("/vms/deviceConfig/v1/getDeviceSdCardInfo", new
                    {
                        deviceIndex = deviceIndex
                    });
                }
                /// <summary>
                /// 格式化SD卡
                /// </summary>
                /// <param name="deviceIndex">设备索引</param>
                /// <param name="cardIndex">SD卡索引</param>
                /// <returns></returns>
                public static async Task<SdkResult<object>> FormatSdCardAsync(string deviceIndex, int cardIndex)
                {
                    // Only deviceIndex and cardIndex are sent, and there is no confirmation step
                    // in this code before the request goes out.
                    return await SendRequestAsync<object>("/vms/deviceConfig/v1/formatDeviceSdCard", new
                    {
                        deviceIndex,
                        cardIndex
                    });
                }
                /// <summary>
                /// 获取设备视频参数
                /// </summary>
                /// <param name="deviceIndex">设备索引</param>
                /// <returns></returns>
                public static async Task<SdkResult<VideoStreamInfo>> GetVideoInfoAsync(string deviceIndex)
                {
                    // Counterpart of SetVideoInfoAsync; only deviceIndex is posted.
                    return await SendRequestAsync<VideoStreamInfo>("/vms/deviceConfig/v1/getDeviceVideoInfo", new
                    {
                        deviceIndex = deviceIndex
                    });
                }
                /// <summary>
                /// 设置设备视频参数
                /// </summary>
                /// <param name="deviceIndex">设备索引</param>
                /// <param name="streamInfoList">码流参数列表</param>
                /// <returns></returns>
                public static async Task<SdkResult<object>> SetVideoInfoAsync(string deviceIndex, StreamInfo[] streamInfoList)
                {
                    // The whole streamInfoList array is posted in one request together with the
                    // device index.
                    return await SendRequestAsync<object>("/vms/deviceConfig/v1/modifyDeviceVideoInfo", new
                    {
                        deviceIndex,
                        streamInfoList
                    });
                }
                /// <summary>
                /// 设置OSD动态水印
                /// </summary>
                /// <param name="deviceIndex">设备索引</param>
                /// <param name="content">内容</param>
                /// <param name="horizontalCoordinate">水平坐标</param>
                /// <param name="verticalCoordinate">垂直坐标</param>
                /// <returns></returns>
                public static async Task<SdkResult<object>> SetOsdDynamicLabelAsync(string deviceIndex, string content, int horizontalCoordinate, int verticalCoordinate)
                {
                    // The content and coordinates are posted as given; no range is checked here.
                    return await SendRequestAsync<object>("/vms/deviceConfig/v1/modifyDeviceOsdWatermarkDynamicLabelInfo", new
                    {
                        deviceIndex,
                        content,
                        horizontalCoordinate,
                        verticalCoordinate
                    });
                }
                /// <summary>
                /// 设置OSD固定水印
                /// </summary>
                /// <param name="deviceIndex">设备索引</param>
                /// <param name="content">内容</param>
                /// <param name="horizontalCoordinate">水平坐标</param>
                /// <param name="verticalCoordinate">垂直坐标</param>
                /// <param name="sequence">序号</param>
                /// <returns></returns>
                public static async Task<SdkResult<object>> SetOsdSolidLabelAsync(string deviceIndex, string content, int horizontalCoordinate, int verticalCoordinate, int sequence)
                {
                    // Same as the dynamic label call, plus sequence, which is also posted as
                    // given.
                    return await SendRequestAsync<object>("/vms/deviceConfig/v1/modifyDeviceOsdWatermarkSolidLabelInfo", new
                    {
                        deviceIndex,
                        content,
                        horizontalCoordinate,
                        verticalCoordinate,
                        sequence
                    });
                }
                /// <summary>
                /// 设置通道OSD信息（透传）
                /// </summary>
                /// <param name="deviceIndex">设备索引</param>
                /// <param name="label">叠加字符</param>
                /// <param name="showDate">是否显示日期</param>
                /// <param name="showWeek">是否显示星期</param>
                /// <returns></returns>
                public static async Task<SdkResult<object>> SetOsdChannelInfoAsync(string deviceIndex, string label, bool showDate = true, bool showWeek = true)
                {
                    // Builds a complete OSD object for a passthrough request with method set. The
                    // date overlay sits at fixed coordinates and is switched by showDate, and the
                    // week overlay is switched by showWeek. label_info_1 is enabled with the
                    // caller's label, while label_info_2 and label_info_3 are always sent disabled
                    // with fixed text. The font fields and all coordinates are constants that
                    // callers cannot change through this method.
                    var reqParam = new
                    {
                        deviceIndex,
                        requestData = new
                        {
                            method = "set",
                            osd = new OsdInfo
                            {
                                font = new OsdFontInfo
                                {
                                    display = "ntnb",
                                    size = "auto",
                                    color_type = "auto"
                                },
                                date = new OsdDateInfo
                                {
                                    x_coor = 5718,
                                    y_coor = 9166,
                                    enabled = GetSwitchValue(showDate)
                                },
                                week = new OsdLabelInfoBase
                                {
                                    enabled = GetSwitchValue(showWeek)
                                },
                                label_info_1 = new Models.Request.OsdLabelInfo
                                {
                                    x_coor = 328,
                                    y_coor = 583,
                                    enabled = "on",
                                    text = label
                                },
                                label_info_2 = new Models.Request.OsdLabelInfo
                                {
                                    x_coor = 1000,
                                    y_coor = 4000,
                                    enabled = "off",
                                    text = "自定义字符1"
                                },
                                label_info_3 = new Models.Request.OsdLabelInfo
                                {
                                    x_coor = 1000,
                                    y_coor = 4000,
                                    enabled = "off",
                                    text = "自定义字符2"
                                }
                            }
                        }
                    };
                    // Unlike the other Config calls, this goes to a generic passthrough path, with
                    // the device settings nested under requestData.
                    return await SendRequestAsync<object>("/tums/devConfig/v1/passthrough", reqParam);
                }

                /// <summary>
                /// 显示开关转换为"on"/"off"
                /// </summary>
                /// <param name="show"></param>
                /// <returns></returns>
                internal static string GetSwitchValue(bool show)
                {
                    // Used for the date and week switches in SetOsdChannelInfoAsync: true gives on
                    // and false gives off, matching the string form of enabled in
                    // OsdLabelInfoBase.
                    if (!show)
                    {
                        return "off";
                    }
                    return "on";
                }
            }
        }

        #endregion
    }
}
