// Part of the platform stand-in (see Platform.cs): its message, voice and video paths.
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;

namespace Platform;

/// <summary>
/// Alarm configs, message push, voice files, stream addresses, recordings and captures.
/// </summary>
public partial class Platform
{
    private readonly Dictionary<string, JsonObject> captures = new();

    private JsonObject Camera(string? deviceIndex)
    {
        var device = Device(deviceIndex);
        return Cameras.Contains(S(device, "deviceType")) ? device : throw new PlatformError(-80393, "不存在支持该操作的设备");
    }

    private JsonObject? Voice(string projectId, string fileId) =>
        Items("voices").FirstOrDefault(v => S(v, "projectId") == projectId && S(v, "fileId") == fileId);

    /// <summary>
    /// The recordings of the searched day: count of them, 8 minutes long every 9 minutes from
    /// midnight (UTC), every fifth one an alarm recording.
    /// </summary>
    private List<JsonObject> DayRecordings(Call c)
    {
        // SdkClient sends videoDevId, the older Client surface searchId.
        var deviceIndex = S(Camera(Str(c.Body["videoDevId"] ?? c.Body["searchId"])), "deviceIndex");
        var day = c.S("searchDay").Replace("-", "");
        if (!DateTimeOffset.TryParseExact(day, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var date))
        {
            throw new PlatformError(-20107, "非法参数");
        }
        var midnight = date.ToUnixTimeSeconds();
        var count = Items("recordings").Where(r => S(r, "deviceIndex") == deviceIndex && S(r, "day") == day).Sum(r => Num(r["count"]));
        return Enumerable.Range(0, (int)count).Select(i => new JsonObject
        {
            ["startTime"] = midnight + i * 540,
            ["endTime"] = midnight + i * 540 + 480,
            ["isAlarm"] = i % 5 == 4 ? 1 : 0,
        }).ToList();
    }

    private JsonObject SubmitCapture(Call c, string kind)
    {
        var device = Camera(c.S("deviceIndex"));
        if (S(device, "projectId") != ProjectId(c))
        {
            throw new PlatformError(-80301, "设备不存在");
        }
        if (!Online(device))
        {
            throw new PlatformError(-20571, "设备离线");
        }
        var taskId = NewId("capture");
        var at = kind == "playback" ? c.S("playbackDateTime") : DateTimeOffset.UtcNow.ToString("yyyyMMddHHmmss");
        captures[taskId] = new JsonObject
        {
            ["kind"] = kind,
            ["projectId"] = S(device, "projectId"),
            ["deviceIndex"] = S(device, "deviceIndex"),
            ["polls"] = 0,
            ["imgUrl"] = $"{c.BaseUrl}/capture/{kind}/{S(device, "deviceIndex")}/{Uri.EscapeDataString(at)}.jpg",
        };
        return new JsonObject { ["taskId"] = taskId };
    }

    /// <summary>
    /// A capture answers -87032 on its first poll and then its image address.
    /// </summary>
    private JsonObject PollCapture(Call c, string kind)
    {
        var task = captures.GetValueOrDefault(c.S("taskId"));
        if (task == null || S(task, "kind") != kind || S(task, "deviceIndex") != c.S("deviceIndex") || S(task, "projectId") != c.S("projectId"))
        {
            throw new PlatformError(-80304, "无效ID");
        }
        if (Num(task["polls"]) == 0)
        {
            task["polls"] = 1;
            throw new PlatformError(-87032, "抓拍任务尚未完成");
        }
        return new JsonObject { ["taskId"] = c.S("taskId"), ["imgUrl"] = task["imgUrl"]!.DeepClone() };
    }

    private void AddMediaRoutes()
    {
        routes["/nms/alarm/v2/getAlarmCfgList"] = c =>
        {
            var projectId = ProjectId(c);
            return ToArray(Items("alarmConfigs").Where(a => S(a, "projectId") == projectId).Select(a => Pick(a, "alarmCfgId", "alarmCfgName", "alarmType")));
        };

        JsonObject? PushConfig(Call c)
        {
            CheckEnterprise(c.S("enterpriseId"));
            return db["msgPushConfig"] as JsonObject;
        }
        JsonObject NewPushConfig(Call c) => Pick(c.Body, "enterpriseId", "serverUrl", "msgContentType", "openMsgTransport");
        routes["/tums/msgTranspond/v1/getMsgPushConfig"] = c => (PushConfig(c) ?? throw new PlatformError(-80406, "配置不存在")).DeepClone();
        routes["/tums/msgTranspond/v1/createMsgPushConfig"] = c =>
        {
            db["msgPushConfig"] = PushConfig(c) == null ? NewPushConfig(c) : throw new PlatformError(-80409, "配置已存在");
            return null;
        };
        routes["/tums/msgTranspond/v1/updateMsgPushConfig"] = c =>
        {
            db["msgPushConfig"] = PushConfig(c) != null ? NewPushConfig(c) : throw new PlatformError(-80406, "配置不存在");
            return null;
        };

        // The raw body is the file (a WAV file); projectId, clientId and fileName ride in the query.
        routes["/vms/file/v2/uploadVoice"] = c =>
        {
            var projectId = ProjectId(c.Query["projectId"]);
            var clientId = c.Query["clientId"].ToString();
            if (clientId.Length is 0 or > 32 || !clientId.All(char.IsAsciiLetterOrDigit))
            {
                throw new PlatformError(-71103, "Clientid非法");
            }
            var wav = c.Raw;
            if (wav.Length < 44 || Encoding.ASCII.GetString(wav, 0, 4) != "RIFF" || Encoding.ASCII.GetString(wav, 8, 4) != "WAVE")
            {
                throw new PlatformError(-20107, "非法参数");
            }
            var voice = new JsonObject
            {
                ["fileId"] = NewId("file"),
                ["projectId"] = projectId,
                ["text"] = c.Query["fileName"].ToString(),
                ["type"] = 1,
                ["format"] = "wav",
                ["channel"] = BitConverter.ToInt16(wav, 22),
                ["sampleRate"] = BitConverter.ToInt32(wav, 24) / 1000,
                ["bitWidth"] = BitConverter.ToInt16(wav, 34),
                ["volume"] = 5,
                ["size"] = wav.Length,
            };
            Arr("voices").Add(voice);
            return VoiceView(voice, c);
        };
        JsonObject VoiceView(JsonObject voice, Call c)
        {
            var view = Pick(voice, "fileId", "type", "format", "sampleRate", "bitWidth", "channel", "volume");
            view["voiceUrl"] = $"{c.BaseUrl}/vms/file/voice/{S(voice, "fileId")}.wav";
            view["expireTime"] = 3600;
            return view;
        }
        routes["/vms/file/v1/getVoiceListByPage"] = c =>
        {
            var param = c.Body["param"] as JsonObject ?? new JsonObject();
            var projectId = ProjectId(Str(param["rootProjectId"]));
            var page = Page(Items("voices").Where(v => S(v, "projectId") == projectId && (!param.ContainsKey("type") || S(v, "type") == Str(param["type"])))
                .Select(v => Pick(v, "fileId", "text")), c.Body);
            return new JsonObject { ["total"] = page["total"]!.DeepClone(), ["voiceFileList"] = page["list"]!.DeepClone() };
        };
        // An id that the project doesn't hold answers with its error code in place of the file.
        routes["/vms/file/v1/getVoiceLocations"] = c =>
        {
            var projectId = ProjectId(c);
            return new JsonObject
            {
                ["voiceFileList"] = ToArray(Strs(c.Body["fileIdList"]).Select(id =>
                    Voice(projectId, id) is JsonObject voice ? VoiceView(voice, c) : new JsonObject { ["fileId"] = id, ["errorCode"] = -80304 })),
            };
        };
        routes["/vms/file/v1/deleteVoices"] = c =>
        {
            var projectId = ProjectId(c);
            var failed = new JsonArray();
            foreach (var id in Strs(c.Body["fileIdList"]))
            {
                if (Voice(projectId, id) is JsonObject voice)
                {
                    Arr("voices").Remove(voice);
                }
                else
                {
                    failed.Add(id);
                }
            }
            return new JsonObject { ["failedFileIdList"] = failed };
        };
        routes["/vms/file/v1/playCustomAudio"] = c =>
        {
            var speaker = Device(c.S("deviceIndex"));
            if (S(speaker, "deviceType") != Speaker)
            {
                throw new PlatformError(-80393, "不存在支持该操作的设备");
            }
            _ = Voice(S(speaker, "projectId"), c.S("fileId")) ?? throw new PlatformError(-80304, "无效ID");
            if (c.N("vol") is < 0 or > 100 || c.N("force") is not (1 or 2))
            {
                throw new PlatformError(-201102, "参数值超出范围");
            }
            // Playing only records the request on the speaker's stored entry and echoes it back.
            // No sound reaches a device, whereas the platform's own call plays the file on the
            // speaker.
            speaker["playing"] = Pick(c.Body, "deviceIndex", "fileId", "vol", "force");
            return speaker["playing"]!.DeepClone();
        };

        // SdkClient sends devId and domain, the older Client surface deviceIndex and macAddress.
        routes["/tums/relay/v1/sdk/requestStreamUrl"] = c =>
        {
            var device = Camera(Str(c.Body["devId"] ?? c.Body["deviceIndex"]));
            if (string.IsNullOrEmpty(c.S("streamType")) || string.IsNullOrEmpty(c.S("clientUUID")))
            {
                throw new PlatformError(-20107, "非法参数");
            }
            var host = Str(c.Body["domain"] ?? c.Body["macAddress"]);
            // The address is built directly from the sent host and fields, and no relay is asked
            // for a session. The platform's own call has its relay hand out the stream address.
            return new JsonObject
            {
                ["sdkStreamUrl"] = $"wss://{host}/relay/{c.S("streamType")}/{S(device, "deviceIndex")}?clientType={c.S("clientType")}"
                    + $"&clientUUID={c.S("clientUUID")}&windowUUID={c.S("windowUUID")}&storageLocation={c.N("storageLocation")}&resolution={c.N("resolution")}",
            };
        };

        // SdkClient sends devInfos, the older Client surface searchIds.
        routes["/tums/playback/v1/searchYear"] = c =>
        {
            if (c.N("year") <= 1970)
            {
                throw new PlatformError(-201102, "参数值超出范围");
            }
            var devices = ((c.Body["devInfos"] ?? c.Body["searchIds"]) as JsonArray ?? new JsonArray()).Select(n => S(Camera(Str(n?["videoDevId"])), "deviceIndex")).ToList();
            return ToArray(devices.Select(id => new JsonObject
            {
                ["videoDevId"] = id,
                ["dates"] = ToArray(Items("recordings").Where(r => S(r, "deviceIndex") == id && S(r, "day").StartsWith(c.N("year").ToString()))
                    .Select(r => S(r, "day")).Distinct().Order().Select(d => (JsonNode)d)),
            }));
        };
        // One search returns at most 100 recordings, from startIdx to endIdx.
        routes["/tums/playback/v2/searchVideo"] = c =>
        {
            var videos = DayRecordings(c);
            var (start, end) = (c.N("startIdx"), c.N("endIdx"));
            if (start < 0 || end < start || end - start > 99)
            {
                throw new PlatformError(-201102, "参数值超出范围");
            }
            return new JsonObject { ["videos"] = ToArray(videos.Skip((int)start).Take((int)(end - start + 1))), ["userId"] = settings.EnterpriseId };
        };
        // Only recordings inside the span; isWatchInAlarm 0 leaves the alarm recordings out.
        routes["/tums/playback/v2/searchVideoSpecifyTime"] = c =>
        {
            var videos = DayRecordings(c).Where(v => Num(v["startTime"]) >= c.N("startTime") && Num(v["endTime"]) <= c.N("endTime")
                && (c.N("isWatchInAlarm") != 0 || Num(v["isAlarm"]) == 0));
            return new JsonObject { ["videos"] = ToArray(videos), ["userId"] = settings.EnterpriseId };
        };

        routes["/vms/videoFetchManager/v1/submitLiveImgTask"] = c => SubmitCapture(c, "live");
        routes["/vms/videoFetchManager/v1/getLiveImg"] = c => PollCapture(c, "live");
        routes["/vms/videoFetchManager/v1/submitPlaybackImgTask"] = c => SubmitCapture(c, "playback");
        routes["/vms/videoFetchManager/v1/getPlaybackImg"] = c => PollCapture(c, "playback");
    }
}
