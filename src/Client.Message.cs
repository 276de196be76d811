/*
 * Exposes the message calls of the SDK client as static methods that each post one JSON body to a
 * fixed path through the shared SendRequestAsync helper. The push-configuration calls fall back to
 * option.EnterpriseId when no organization is given, so option must be filled in before they run.
 * SetMessagePushConfigAsync sends a create request first and follows it with an update request
 * when the create reports that a configuration already exists.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading.Tasks;
using PELVAVIO.TPLINK.SDK.Models.Response;

namespace PELVAVIO.TPLINK.SDK
{
    public partial class Client
    {
        #region 消息管理
        public class Message
        {
            #region 告警类型
            /// <summary>
            /// 查询自定义告警配置列表
            /// </summary>
            /// <param name="projectId">项目ID</param>
            /// <returns></returns>
            public static async Task<SdkResult<AlarmConfigInfo[]>> GetAlarmConfigListAsync(string projectId)
            {
                return await SendRequestAsync<AlarmConfigInfo[]>("/nms/alarm/v2/getAlarmCfgList", new
                {
                    projectId,
                });
            }
            #endregion

            #region 消息转发
            /// <summary>
            /// 获取消息推送配置（默认本机构）
            /// </summary>
            /// <param name="enterpriseId">目标机构ID</param>
            /// <returns></returns>
            public static async Task<SdkResult<Models.Request.MessagePushConfig>> GetMessagePushConfigAsync(string enterpriseId = null)
            {
                // Only null falls back to the configured organization; an empty string is sent as
                // it is.
                if (enterpriseId == null)
                {
                    enterpriseId = option.EnterpriseId;
                }
                return await SendRequestAsync<Models.Request.MessagePushConfig>("/tums/msgTranspond/v1/getMsgPushConfig", new
                {
                    enterpriseId,
                });
            }

            /// <summary>
            /// 设置消息推送配置（默认本机构）
            /// </summary>
            /// <param name="config">配置对象，如果未包含机构ID，则默认为本机构</param>
            /// <returns></returns>
            public static async Task<SdkResult<object>> SetMessagePushConfigAsync(Models.Request.MessagePushConfig config)
            {
                if (config.EnterpriseId == null)
                {
                    // The default is written into the caller's own config object, so after the
                    // call the caller's instance also holds option.EnterpriseId.
                    config.EnterpriseId = option.EnterpriseId;
                }
                //尝试创建
                var result = await SendRequestAsync<object>("/tums/msgTranspond/v1/createMsgPushConfig", config);
                // Only this one error code leads to the update request, and the update's result
                // then replaces the create's. Any other failure or success from the create is
                // returned without a second call.
                if (result.Error_code == SdkResultCodeEnums.配置已存在)
                {
                    //如果已存在则尝试编辑
                    result = await SendRequestAsync<object>("/tums/msgTranspond/v1/updateMsgPushConfig", config);
                }
                return result;
            }
            #endregion
        }
        #endregion
    }
}
