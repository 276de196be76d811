/*
 * Wraps the batch-task endpoints. Each call first gets the current access token from the shared
 * SDKClient, builds a URL on its JSS host and sends the request with a signature that client
 * computes. Most calls then deserialize ResultData into a typed response. The two batch-creation
 * methods do more: after a successful create they poll the batch by its ID up to three times, one
 * second apart, and report success only when every record has succeeded, otherwise returning a
 * generic error. Requests that carry a ClientID get it from the client configuration before they
 * are serialized and signed.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PELVAVIO.TPLINK.SDK.Helper;
using PELVAVIO.TPLINK.SDK.Models.Request.Batch;
using PELVAVIO.TPLINK.SDK.Models.Response.Batch;
using PELVAVIO.TPLINK.SDK.Models.Response.BatchDetail;
using PELVAVIO.TPLINK.SDK.Models.Response.BatchOperate;
using PELVAVIO.TPLINK.SDK.Models.Response.OperateResult;
using PELVAVIO.TPLINK.SDK.Models.Response.OperateResult.TimedLoop;
using PELVAVIO.TPLINK.SDK.Models.Response.OperateResult.WakeDevice;

namespace PELVAVIO.TPLINK.SDK
{
    /// <summary>
    /// 批量任务操作
    /// </summary>
    public partial class SDKBatch
    {
        /// <summary>
        /// Shared client that supplies tokens, the host URL, the configuration and the signing
        /// helpers for every call.
        /// </summary>
        private readonly SDKClient _sdkClient;
        public SDKBatch(SDKClient sdkClient)
        {
            _sdkClient = sdkClient;
        }

        /// <summary>
        /// Downloads a receipt with a GET that sends only a bearer token and no signature, and
        /// passes the given file name to the download helper.
        /// </summary>
        public async Task<RspDownloadReceipt> DownloadReceiptAsync(string fileName)
        {
            string accessToken = await _sdkClient.GetCurrentAccessTokenAsync();
            string requestUrl = $"{_sdkClient.GetJssHttpsUrl}/api/v1.0/batch/receipt";

            return await HttpHelper.DownloadFileAsync<RspDownloadReceipt>(requestUrl, HttpMethodEnums.GET, headers =>
            {
                // Headers are cleared first, so the request carries the Authorization header set
                // next and nothing added earlier.
                headers.Clear();
                headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            }, fileName);
        }

        /// <summary>
        /// 获取业务操作回执 
        /// 
        /// 
        /// body: {
        ///  "uploadType"://批量操作类型
        ///  eSmartServicePackage:智能服务套餐
        ///  }
        ///</summary>
        public async Task<RspBatchOperate> GetBatchOperateDetail(ReqBatchOperate req)
        {
            string accessToken = await _sdkClient.GetCurrentAccessTokenAsync();
            string requestUrl = $"{_sdkClient.GetJssHttpsUrl}/api/v1.0/batch/operate";
            // The client ID is written into the request before it is serialized and signed, so the
            // body and the signature agree on it.
            req.ClientID = _sdkClient.ApiConfiguration.ClientID;
            return (await HttpHelper.PostAsync(requestUrl, opJson: JsonHelper.Serialize(req), rowSign: _sdkClient.RowSignApiJsonString(req), accessToken: accessToken)).ResultData.ToObject<RspBatchOperate>();
        }

        /// <summary>
        /// 创建批量设置定时循环 
        ///</summary>
        public async Task<RspTimedLoop> CreatetTimeLoopAsync(ReqCreateTimeLoop req)
        {
            string accessToken = await _sdkClient.GetCurrentAccessTokenAsync();
            string requestUrl = $"{_sdkClient.GetJssHttpsUrl}/api/v1.0/batch";
            req.ClientID = _sdkClient.ApiConfiguration.ClientID;
            return (await HttpHelper.PostAsync(requestUrl, opJson: JsonHelper.Serialize(req), rowSign: _sdkClient.RowSignApiJsonString(req), accessToken: accessToken)).ResultData.ToObject<RspTimedLoop>();
        }

        /// <summary>
        /// 创建批量设置定时循环并指定时间唤醒设备时间
        ///</summary>
        public async Task<RspWakeDevice> CreateBatchSetTimeLoopAsync(ReqCreateBatchSetTimeLoop req)
        {
            string accessToken = await _sdkClient.GetCurrentAccessTokenAsync();
            string requestUrl = $"{_sdkClient.GetJssHttpsUrl}/api/v1.0/batch/timingTask";
            req.ClientID = _sdkClient.ApiConfiguration.ClientID;
            return (await HttpHelper.PostAsync(requestUrl, opJson: JsonHelper.Serialize(req), rowSign: _sdkClient.RowSignApiJsonString(req), accessToken: accessToken)).ResultData.ToObject<RspWakeDevice>();
        }


        /// <summary>
        /// 获取批量任务详情 
        /// </summary>
        public async Task<RspBatchDetail> GetBatchDetailAsync(ReqBatchDetail reqBatchDetail)
        {
            string accessToken = await _sdkClient.GetCurrentAccessTokenAsync();
            // The batch ID goes in the path, while paging and status go in the query string.
            string requestUrl = $"{_sdkClient.GetJssHttpsUrl}/api/v1.0/batch/{reqBatchDetail.BatchID}";

            // Status is sent as its numeric enum value.
            List<RequestParam> paramList = new()
            {
                new RequestParam("page", reqBatchDetail.Page),
                new RequestParam("size", reqBatchDetail.Size),
                new RequestParam("status", (int)reqBatchDetail.Status)
            };

            // The signature is built from the request object itself rather than from the query
            // list.
            return (await HttpHelper.GetAsync(requestUrl, paramList: paramList, rowSign: _sdkClient.RowSignApiParams(reqBatchDetail), accessToken: accessToken)).ResultData.ToObject<RspBatchDetail>();
        }

        /// <summary>
        /// 根据设备列表创建四种批量任务 —金石分销商专供 
        /// </summary>
        public async Task<HttpOperateTwoTask<RspUploadResult, RspOperateResult>> CreateBatchTasksSoloAsync(ReqBatchJss reqBatchTask)
        {
            string accessToken = await _sdkClient.GetCurrentAccessTokenAsync();
            string requestUrl = $"{_sdkClient.GetJssHttpsUrl}/api/v1.0/batch";
            string opJson = JsonHelper.Serialize(reqBatchTask);

            OperationResult rspBatchTask = await HttpHelper.PostAsync(requestUrl, opJson: opJson, rowSign: _sdkClient.RowSignApiJsonString(reqBatchTask), accessToken: accessToken);
            // A failed create is returned as it is, without polling.
            if (!rspBatchTask.Success) return new HttpOperateTwoTask<RspUploadResult, RspOperateResult>(operationResult: rspBatchTask);

            //验证
            RspOperateResult rspOperateResult = rspBatchTask.ResultData.ToObject<RspOperateResult>();

            bool querySuccess = false;
            int maxQueryCount = 3;   //最大查询次数
            int currentCount = 0;     //当前重试次数

            while (!querySuccess)
            {
                // At most three queries are made, each after a one-second wait so that the
                // platform has time to process the records; if none reports every record
                // succeeded, the generic error below is returned.
                if (currentCount == maxQueryCount) break;
                await Task.Delay(1000);

                // Polls using the batch ID returned by the create call.
                RspUploadResult queryRsp = await QueryBatchTaskAsync(rspOperateResult.BatchID);
                currentCount++;
                // Success requires every record to be done: with BatchSize 10, a RecordSuccess of
                // 9 keeps polling, while 10 returns the create result together with the parsed
                // operate result.
                if (queryRsp.RecordSuccess == queryRsp.BatchSize) return new HttpOperateTwoTask<RspUploadResult, RspOperateResult>(operationResult: rspBatchTask, operateResult: rspOperateResult);
            }

            // After three unsuccessful queries the create result is replaced by a generic error
            // whose data is an empty JSON object; the batch already created is not undone here.
            return new HttpOperateTwoTask<RspUploadResult, RspOperateResult>(operationResult: new()
            {
                ErrorCode = (int)SdkResultCodeEnums.通用错误,
                ErrorMsg = $"校验创建结果通用错误,请与疯啦啦技术人员联系",
                Success = false,
                ResultData = "{}"
            });
        }

        /// <summary>
        /// 根据文件创建四种批量任务 （目前支持Excel） 
        ///</summary>
        public async Task<HttpOperateTwoTask<RspUploadResult, RspOperateResult>> CreateBatchTasksCommonAsync(string path)
        {
            string accessToken = await _sdkClient.GetCurrentAccessTokenAsync();
            // A relative path is resolved against the current working directory, while
            // Path.Combine keeps an absolute path as it is.
            string fullPath = Path.Combine(Directory.GetCurrentDirectory(), path);

            (string fileType, string uploadType) = GetFileTypeByExtension(Path.GetExtension(fullPath));
            // The file type and upload type taken from the extension go in the query string, and
            // they are also the only form values signed below.
            string requestUrl = $"{_sdkClient.GetJssHttpsUrl}/api/v1.0/batch/uploadByFile?fileType={fileType}&uploadType={uploadType}";

            string rowSign = _sdkClient.RowSignApiForm(new List<RequestParam>()
            {
                new("fileType",fileType),
                new("uploadType", uploadType),
            });
            // The file is opened read-only, while other processes may still read and write it.
            OperationResult rspBatchFile = await HttpHelper.PostFileAsync(requestUrl, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, fullPath, rowSign, accessToken);

            // An upload failure is returned directly; otherwise the same three-try check as in the
            // device-list method follows.
            if (!rspBatchFile.Success) return new HttpOperateTwoTask<RspUploadResult, RspOperateResult>(operationResult: rspBatchFile);

            //验证
            RspOperateResult rspOperateResult = rspBatchFile.ResultData.ToObject<RspOperateResult>();

            bool querySuccess = false;
            int maxQueryCount = 3;   //最大查询次数
            int currentCount = 0;     //当前重试次数

            while (!querySuccess)
            {
                if (currentCount == maxQueryCount) break;
                // As above, each query waits a second for the platform to process the records.
                await Task.Delay(1000);

                // Uses the batch ID from the upload response.
                RspUploadResult queryRsp = await QueryBatchTaskAsync(rspOperateResult.BatchID);
                currentCount++;
                if (queryRsp.RecordSuccess == queryRsp.BatchSize) return new HttpOperateTwoTask<RspUploadResult, RspOperateResult>(operationResult: rspBatchFile, operateResult: rspOperateResult);
            }

            // Same generic error after three misses, which discards the upload result.
            return new HttpOperateTwoTask<RspUploadResult, RspOperateResult>(operationResult: new()
            {
                ErrorCode = (int)SdkResultCodeEnums.通用错误,
                ErrorMsg = $"校验创建结果通用错误,请与疯啦啦技术人员联系",
                Success = false,
                ResultData = "{}"
            });
        }
    }
}
