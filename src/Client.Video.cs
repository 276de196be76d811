/*
 * Wraps the video calls of the SDK client: requesting a live stream address, searching recorded
 * video by year or by day, and taking a live snapshot. Each request goes through the shared
 * SendRequestAsync helper. The day search pages through results by calling itself and throws when
 * any page fails. The snapshot call first submits a task and then polls for its image with short
 * delays, so a single call can issue many requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PELVAVIO.TPLINK.SDK.Models.Request;
using PELVAVIO.TPLINK.SDK.Models.Response;

namespace PELVAVIO.TPLINK.SDK
{
    public partial class Client
    {
        #region 视频
        public class Video
        {
            /// <summary>
            /// 获取视频流地址
            /// </summary>
            /// <param name="deviceIndex">设备索引</param>
            /// <param name="storageLocation">数据流的存储位置（0：SD卡，1：NAS-默认）</param>
            /// <param name="streamType">码流（main,sub）</param>
            /// <param name="resolution">分辨率（1,2,3）</param>
            /// <param name="clientType">客户端类型（web,iosClient,androidClient,pc）</param>
            /// <param name="clientUUID">客户端唯一标识</param>
            /// <param name="windowUUID">窗口索引</param>
            /// <returns></returns>
            public static async Task<SdkResult<SdkStreamUrlInfo>> GetStreamUrlAsync(string deviceIndex, string streamType, string clientType, string clientUUID, string windowUUID, int storageLocation = 0, int resolution = 2)
            {
                // This fixed value is sent as macAddress on every request, whatever deviceIndex is
                // given.
                var macAddress = "smbcloud.tp-link.com.cn";
                // With the defaults, storageLocation 0 and resolution 2 are posted alongside the
                // caller's stream and client identifiers.
                return await SendRequestAsync<SdkStreamUrlInfo>("/tums/relay/v1/sdk/requestStreamUrl", new
                {
                    deviceIndex,
                    clientType,
                    clientUUID,
                    streamType,
                    macAddress = macAddress,
                    windowUUID,
                    storageLocation,
                    resolution,
                });
            }

            #region 远程回放
            /// <summary>
            /// 获取年度视频时间记录
            /// </summary>
            /// <param name="deviceIndex">设备索引</param>
            /// <param name="year">查询年份</param>
            /// <returns></returns>
            public static async Task<SdkResult<HistoryVideoDatesInfo[]>> GetVideoDateOfYearAsync(string deviceIndex, int year)
            {
                // The single device index is wrapped into a one-element sequence of objects with a
                // videoDevId field, so searchIds is serialized as a JSON array holding one object.
                return await SendRequestAsync<HistoryVideoDatesInfo[]>("/tums/playback/v1/searchYear", new
                {
                    searchIds = new[] { deviceIndex }.Select(videoDevId => new
                    {
                        videoDevId,
                    }),
                    year = year
                });
            }

            /// <summary>
            /// 获取视频录像列表
            /// </summary>
            /// <param name="deviceIndex">设备索引</param>
            /// <param name="searchDay">查询日期（yyyy-MM-dd）</param>
            /// <param name="startIdx">开始录像编号</param>
            /// <param name="endIdx">结束录像编号</param>
            /// <returns></returns>
            public static async Task<SdkResult<HistoryVideoInfo>> GetVideoOfDayAsync(string deviceIndex, string searchDay, int startIdx, int endIdx)
            {
                var res = await SendRequestAsync<HistoryVideoInfo>("/tums/playback/v2/searchVideo", new
                {
                    searchId = deviceIndex,
                    searchDay = searchDay,
                    startIdx = startIdx,
                    endIdx = endIdx,
                });
                // Unlike most calls in this SDK, a failure here is thrown as an Exception carrying
                // the server message instead of being returned. This covers both a failed
                // transport result and a non-success error code.
                if (!res.IsSuccess || res.Error_code != SdkResultCodeEnums.成功)
                {
                    throw new Exception(res.Msg);
                }
                // The videos are copied into a list so that later pages can be appended to it.
                var videos = res.Result.Videos.ToList();
                var userId = res.Result.UserId;
                // A page of 100 or more entries is treated as full and the next range of the same
                // width is fetched recursively. With startIdx 0 and endIdx 99, the next request
                // asks for 100 to 199, then 200 to 299.
                if (videos.Count >= 100)
                {
                    // The recursive call repeats the same check on its own page, so nextPage
                    // already holds every later page merged. Any failing page throws out of the
                    // whole chain.
                    var nextPage = await GetVideoOfDayAsync(deviceIndex, searchDay, endIdx + 1, endIdx + 1 + (endIdx - startIdx));
                    videos.AddRange(nextPage.Result.Videos);
                    // The user ID of the last page fetched wins over the earlier ones.
                    userId = nextPage.Result.UserId;
                }
                // A new success result is built from the merged list, so messages or other fields
                // of the individual page responses are not carried over.
                return new SdkResult<HistoryVideoInfo>
                {
                    Error_code = SdkResultCodeEnums.成功,
                    Msg = string.Empty,
                    Result = new HistoryVideoInfo
                    {
                        Videos = videos.ToArray(),
                        UserId = userId,
                    }
                };
            }
            #endregion

            #region 实时抓拍
            /// <summary>
            /// 摄像机实时抓拍
            /// </summary>
            /// <param name="projectId">项目ID</param>
            /// <param name="deviceIndex">设备索引</param>
            /// <returns></returns>
            public static async Task<SdkResult<CaptureInfo>> CaptureAsync(string projectId, string deviceIndex)
            {
                // Submitting only starts a snapshot task; the image itself is fetched by polling
                // with the returned TaskId.
                var res = await SendRequestAsync<CaptureInfo>("/vms/videoFetchManager/v1/submitLiveImgTask", new
                {
                    projectId = projectId,
                    deviceIndex = deviceIndex,
                });
                // If the submit fails, that result is returned directly and no polling happens.
                if (!res.IsSuccess)
                {
                    return res;
                }
                // The first poll waits 800 ms after the submit. If the image is ready on the third
                // poll, the waits add up to 800 + 200 + 200 = 1200 ms plus request time.
                await Task.Delay(800);
                var taskId = res.Result.TaskId;
                // The local function polls getLiveImg with the same projectId, deviceIndex and
                // taskId on every attempt.
                async Task<SdkResult<CaptureInfo>> GetCaptureResult()
                {
                    var result = await SendRequestAsync<CaptureInfo>("/vms/videoFetchManager/v1/getLiveImg", new
                    {
                        projectId = projectId,
                        deviceIndex = deviceIndex,
                        taskId = taskId,
                    });
                    //等待
                    if (result.Error_code == SdkResultCodeEnums.抓拍任务尚未完成)
                    {
                        // Each not-finished answer adds 200 ms and another request. The recursion
                        // continues until the server returns any other code, with no attempt limit
                        // in this code.
                        await Task.Delay(200);
                        return await GetCaptureResult();
                    }
                    if (result.IsSuccess)
                    {
                        // TaskId is copied onto the successful result so the caller can see which
                        // task produced the image.
                        result.Result.TaskId = taskId;
                    }
                    return result;
                }
                return await GetCaptureResult();
            }
            #endregion
        }
        #endregion
    }
}
