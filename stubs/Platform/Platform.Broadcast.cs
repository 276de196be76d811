// Part of the platform stand-in (see Platform.cs): its broadcast paths.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace Platform;

/// <summary>
/// Broadcast paths: tasks, the audio library and its uploads, task audio and devices, speakers,
/// union devices and alarm union tasks. Work that the SDK polls runs as a batch.
/// </summary>
public partial class Platform
{
    // BatchProgressTypeEnums values of the batches made here.
    private const int Tts = 1, MergeAudio = 4, ProcessTask = 6, Transcode = 7;
    private const string Speaker = "AUDIODEVICE.SPEAKER";
    private static readonly string[] AudioExtensions = { ".mp3", ".wav" };

    /// <summary>
    /// The alarm union events, by their alarmType.
    /// </summary>
    private static readonly string[] AlarmNames = { "人体识别报警", "声音监测报警", "哭声侦测报警", "车辆识别报警", "宠物识别报警", "老人情况识别报警" };

    private readonly Dictionary<string, JsonObject> uploads = new();

    private JsonObject Task(string? projectId, string? taskId) =>
        Items("tasks").FirstOrDefault(t => S(t, "projectId") == projectId && S(t, "taskId") == taskId) ?? throw new PlatformError(-80304, "无效ID");

    private JsonObject? Audio(string projectId, string? audioId) =>
        Items("audios").FirstOrDefault(a => S(a, "projectId") == projectId && S(a, "audioId") == audioId);

    private List<JsonObject> TaskAudios(JsonObject task) =>
        Strs(task["audioIds"]).Select(id => Audio(S(task, "projectId"), id)).OfType<JsonObject>().ToList();

    private static List<JsonObject> TaskMaps(JsonObject task) => (task["devices"] ??= new JsonArray()).AsArray().Select(n => n!.AsObject()).ToList();

    private string RegionName(string regionId) => Items("regions").Where(r => S(r, "regionId") == regionId).Select(r => S(r, "regionName")).FirstOrDefault() ?? "";

    private static JsonObject Failure(JsonObject? device, string id, string message) =>
        new() { ["devInfoId"] = id, ["devName"] = device == null ? id : S(device, "deviceName"), ["message"] = message };

    /// <summary>
    /// A failure for each of the devices that is unknown or not online.
    /// </summary>
    private JsonArray OfflineFailures(IEnumerable<string> ids) =>
        ToArray(ids.Select(id => (Id: id, Device: DeviceOrNull(id))).Where(x => !Online(x.Device)).Select(x => Failure(x.Device, x.Id, "设备离线")));

    private JsonObject TaskView(JsonObject task)
    {
        var audios = TaskAudios(task);
        var devices = TaskMaps(task).Select(m => DeviceOrNull(S(m, "devInfoId"))).ToList();
        var view = Pick(task, "taskId", "taskName", "regionId", "volume", "status", "loopType", "loopTypeParam", "lastExecuteTime",
            "permanent", "description", "executePoint", "executeWeekDay", "startDate", "endDate");
        view["regionName"] = RegionName(S(task, "regionId"));
        view["duration"] = audios.Sum(a => Num(a["duration"]));
        view["audioNum"] = audios.Count;
        view["devNum"] = devices.Count;
        view["audioListStatus"] = audios.Count == 0 ? 1 : 0;
        view["devListStatus"] = devices.Count == 0 || devices.Any(d => !Online(d)) ? 1 : 0;
        return view;
    }

    private JsonObject AudioView(JsonObject audio)
    {
        var view = Pick(audio, "audioId", "audioName", "duration", "size", "uploadTime");
        view["usedNum"] = Items("tasks").Count(t => Strs(t["audioIds"]).Contains(S(audio, "audioId")));
        return view;
    }

    private JsonObject TaskList(Call c, long taskType)
    {
        var param = c.Body["param"] as JsonObject ?? new JsonObject();
        var projectId = ProjectId(Str(param["projectId"]));
        var list = Items("tasks").Where(t => S(t, "projectId") == projectId && Num(t["taskType"]) == taskType
                && (!param.ContainsKey("regionId") || S(t, "regionId") == Str(param["regionId"]))
                && Matches(t, Str(c.Body["keyword"]?["taskName"]), "taskName"))
            .Select(TaskView).Where(t => !param.ContainsKey("devListStatus") || S(t, "devListStatus") == Str(param["devListStatus"]));
        return Page(list, c.Body);
    }

    /// <summary>
    /// Milliseconds from a number (seconds or milliseconds) or a date text.
    /// </summary>
    private static long Millis(JsonNode? node)
    {
        var text = Str(node) ?? "";
        if (long.TryParse(text, out var number))
        {
            return text.Length == 13 ? number : number * 1000;
        }
        return DateTimeOffset.TryParse(text, out var date) ? date.ToUnixTimeMilliseconds() : throw new PlatformError(-20107, "非法参数");
    }

    /// <summary>
    /// Seconds of sound: a WAV file's data over its byte rate, else 128 kbit/s.
    /// </summary>
    private static long AudioSeconds(byte[] bytes) =>
        bytes.Length >= 44 && Encoding.ASCII.GetString(bytes, 0, 4) == "RIFF" && BitConverter.ToInt32(bytes, 28) > 0
            ? (bytes.Length - 44) / BitConverter.ToInt32(bytes, 28)
            : bytes.Length / 16000;

    private JsonObject NewAudio(string projectId, string name, long duration, long size, string groupId, string hash)
    {
        var audio = new JsonObject
        {
            ["audioId"] = NewId("audio"),
            ["projectId"] = projectId,
            ["audioName"] = name,
            ["duration"] = duration,
            ["size"] = size,
            ["uploadTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            ["groupId"] = groupId,
            ["audioHash"] = hash,
        };
        Arr("audios").Add(audio);
        return audio;
    }

    /// <summary>
    /// A new task of the project, at the default volume, with no audio and no devices yet.
    /// </summary>
    private JsonObject NewTask(string projectId, long taskType, string? taskName, string regionId, int status)
    {
        var taskId = NewId("task");
        var task = new JsonObject
        {
            ["taskId"] = taskId,
            ["projectId"] = projectId,
            ["taskType"] = taskType,
            ["taskName"] = taskName ?? taskId,
            ["regionId"] = regionId,
            ["volume"] = 50,
            ["loopType"] = 0,
            ["loopTypeParam"] = 0,
            ["status"] = status,
            ["lastExecuteTime"] = 0,
            ["audioIds"] = new JsonArray(),
            ["devices"] = new JsonArray(),
        };
        Arr("tasks").Add(task);
        return task;
    }

    private static int[] SupportedAlarms(JsonObject device) => S(device, "deviceType") switch
    {
        "SURVEILLANCECAMERA" => new[] { 0, 1, 3 },
        "VIDEO.SOLARPOWER" => new[] { 0 },
        _ => Array.Empty<int>(),
    };

    private void AddBroadcastRoutes()
    {
        routes["/tums/broadcastManager/v2/getTimedTaskByPage"] = c => TaskList(c, 1);
        routes["/tums/broadcastManager/v2/getImmediateTaskByPage"] = c => TaskList(c, 0);
        routes["/tums/broadcastManager/v2/getSpeakTaskByPage"] = c => TaskList(c, 3);
        routes["/tums/broadcastManager/v1/addTask"] = c =>
        {
            var projectId = ProjectId(c);
            if (c.N("taskType") is < 0 or > 3)
            {
                throw new PlatformError(-20107, "非法参数");
            }
            var regionId = c.Body.ContainsKey("regionId") ? S(Region(c.S("regionId")), "regionId") : "";
            var task = NewTask(projectId, c.N("taskType"), c.Body.ContainsKey("name") ? c.S("name") : null, regionId, 0);
            return new JsonObject { ["taskId"] = S(task, "taskId") };
        };
        routes["/tums/broadcastManager/v1/editTask"] = c =>
        {
            var task = Task(ProjectId(c), c.S("taskId"));
            if (Num(task["taskType"]) != c.N("taskType") || c.N("volume") is < 0 or > 100)
            {
                throw new PlatformError(-20107, "非法参数");
            }
            foreach (var key in new[] { "regionId", "volume", "loopType", "loopTypeParam", "status", "executePoint", "executeWeekDay", "permanent", "startDate", "endDate" })
            {
                if (c.Body[key] is JsonNode value)
                {
                    task[key] = value.DeepClone();
                }
            }
            return null;
        };
        routes["/tums/broadcastManager/v1/deleteTask"] = c =>
        {
            var projectId = ProjectId(c);
            var tasks = Strs(c.Body["taskIdList"]).Select(id => Task(projectId, id)).ToList();
            if (tasks.Any(t => Num(t["taskType"]) != c.N("taskType")))
            {
                throw new PlatformError(-20107, "非法参数");
            }
            tasks.ForEach(t => Arr("tasks").Remove(t));
            return null;
        };

        routes["/tums/broadcastManager/v1/getAudioByPage"] = c =>
        {
            var param = c.Body["param"] as JsonObject ?? new JsonObject();
            var projectId = ProjectId(Str(param["projectId"]));
            var tasks = Items("tasks").Where(t => S(t, "projectId") == projectId
                && (!param.ContainsKey("taskId") || S(t, "taskId") == Str(param["taskId"]))
                && (!param.ContainsKey("taskType") || Num(t["taskType"]) == Num(param["taskType"]))).ToList();
            var used = tasks.SelectMany(t => Strs(t["audioIds"])).ToHashSet();
            var byTask = param.ContainsKey("taskId") || param.ContainsKey("taskType");
            long? from = param.ContainsKey("uploadTimeStart") ? Millis(param["uploadTimeStart"]) : null;
            long? to = param.ContainsKey("uploadTimeEnd") ? Millis(param["uploadTimeEnd"]) : null;
            var list = Items("audios").Where(a => S(a, "projectId") == projectId
                    && (!param.ContainsKey("groupId") || S(a, "groupId") == Str(param["groupId"]))
                    && (from == null || Num(a["uploadTime"]) >= from) && (to == null || Num(a["uploadTime"]) <= to)
                    && (!byTask || used.Contains(S(a, "audioId")))
                    && Matches(a, Str(c.Body["keyword"]?["audioName"]), "audioName"))
                .OrderByDescending(a => Num(a["uploadTime"])).Select(AudioView);
            return Page(list, c.Body);
        };
        routes["/tums/broadcastManager/v2/renameAudio"] = c =>
        {
            var audio = Audio(ProjectId(c), c.S("audioId")) ?? throw new PlatformError(-80304, "无效ID");
            audio["audioName"] = string.IsNullOrWhiteSpace(c.S("name")) ? throw new PlatformError(-20107, "非法参数") : c.S("name");
            return null;
        };
        routes["/tums/broadcastManager/v2/auditionById"] = c =>
        {
            var audio = Audio(ProjectId(c), c.S("audioId")) ?? throw new PlatformError(-80304, "无效ID");
            return new JsonObject { ["url"] = $"{c.BaseUrl}/broadcast/audio/{S(audio, "audioId")}/{Uri.EscapeDataString(S(audio, "audioName"))}" };
        };
        routes["/tums/broadcastManager/v1/deleteAudio"] = c =>
        {
            var projectId = ProjectId(c);
            var ids = Strs(c.Body["audioIdList"]);
            var unknown = ids.Where(id => Audio(projectId, id) == null).ToList();
            if (unknown.Count > 0)
            {
                throw new PlatformError(-80304, "无效ID", ToArray(unknown.Select(id => new JsonObject { ["audioId"] = id })));
            }
            foreach (var id in ids)
            {
                Arr("audios").Remove(Audio(projectId, id));
                foreach (var task in Items("tasks").Where(t => S(t, "projectId") == projectId))
                {
                    task["audioIds"] = ToArray(Strs(task["audioIds"]).Where(a => a != id).Select(a => (JsonNode)a));
                }
            }
            return null;
        };

        // Upload: the check hands out storage credentials for a place of this upload's own; the
        // files are then PUT there (see Store), and the finish checks that each one arrived.
        routes["/tums/broadcastManager/v2/checkUploadAudio"] = c =>
        {
            var projectId = ProjectId(c);
            var files = (c.Body["audioList"] as JsonArray ?? new JsonArray()).Select(n => n as JsonObject ?? new JsonObject()).ToList();
            var failList = new JsonArray();
            foreach (var file in files)
            {
                var (code, message) = !AudioExtensions.Contains(Path.GetExtension(S(file, "name")).ToLowerInvariant()) ? (-20107, "文件格式不支持")
                    : Num(file["size"]) is <= 0 or > 50 << 20 ? (-20107, "文件大小不合法")
                    : Items("audios").Any(a => S(a, "projectId") == projectId && S(a, "audioHash") == S(file, "audioHash")) ? (-111028, "上传重复素材")
                    : (0, "");
                if (code != 0)
                {
                    failList.Add(new JsonObject { ["name"] = S(file, "name"), ["audioHash"] = S(file, "audioHash"), ["errorCode"] = code, ["message"] = message });
                }
            }
            if (files.Count == 0 || failList.Count > 0)
            {
                c.FailList = failList;
                return null;
            }
            var uuid = Guid.NewGuid().ToString("N");
            var grant = new JsonObject
            {
                ["startTime"] = Now,
                ["expiredTime"] = Now + 1800,
                ["tempSecretId"] = NewId("secret"),
                ["tempSecretKey"] = Hex(RandomNumberGenerator.GetBytes(16)),
                ["token"] = Hex(RandomNumberGenerator.GetBytes(24)),
                ["region"] = "local-1",
                ["bucket"] = $"audio-{projectId}",
                ["path"] = $"upload/{uuid}/",
            };
            storeGrants[S(grant, "token")] = grant;
            uploads[uuid] = new JsonObject { ["projectId"] = projectId, ["groupId"] = c.S("groupId"), ["files"] = ToArray(files.Select(f => f.DeepClone())), ["grant"] = grant.DeepClone() };
            return new JsonObject { ["uuid"] = uuid, ["tempCosVo"] = grant.DeepClone() };
        };
        routes["/tums/broadcastManager/v2/finishUploadAudioToCos"] = c =>
        {
            var projectId = ProjectId(c);
            var uuid = c.S("uuid");
            var upload = uploads.GetValueOrDefault(uuid);
            if (upload == null || S(upload, "projectId") != projectId)
            {
                throw new PlatformError(-80304, "无效ID");
            }
            uploads.Remove(uuid);
            var grant = upload["grant"]!.AsObject();
            var failList = new JsonArray();
            var files = upload["files"]!.AsArray().Select(n => n!.AsObject()).ToList();
            foreach (var file in files)
            {
                var bytes = store.GetValueOrDefault($"{S(grant, "region")}/{S(grant, "bucket")}/{S(grant, "path")}{S(file, "name")}");
                var message = bytes == null ? "文件未上传"
                    : bytes.Length != Num(file["size"]) || Hex(MD5.HashData(bytes)) != S(file, "audioHash").ToLowerInvariant() ? "文件校验失败"
                    : null;
                if (message != null)
                {
                    failList.Add(new JsonObject { ["name"] = S(file, "name"), ["message"] = message });
                    continue;
                }
                NewAudio(projectId, S(file, "name"), AudioSeconds(bytes!), bytes!.Length, S(upload, "groupId"), S(file, "audioHash").ToLowerInvariant());
            }
            NewBatch(files.Count, failList, new JsonObject { ["batchType"] = Transcode }, uuid);
            return null;
        };
        routes["/tums/broadcastManager/v1/getExecuteProgress"] = c =>
        {
            ProjectId(c);
            return PollBatch(c.S("uuid"), c.N("batchType").ToString());
        };

        // Text to speech: the conversion is a batch, whose text the save turns into a named
        // audio, transcoded in a batch of its own. Speech takes a quarter second a character.
        routes["/tums/broadcastManager/v2/textToSpeech"] = c =>
        {
            ProjectId(c);
            if (string.IsNullOrWhiteSpace(c.S("text")) || c.S("text").Length > 500)
            {
                throw new PlatformError(-111016, "文字转语音文本不合法");
            }
            return new JsonObject { ["uuid"] = NewBatch(1, new JsonArray(), new JsonObject { ["batchType"] = Tts, ["text"] = c.S("text") }) };
        };
        routes["/tums/broadcastManager/v2/saveTextToSpeech"] = c =>
        {
            var projectId = ProjectId(c);
            var tts = Batch(c.S("uuid"), Tts.ToString());
            if (string.IsNullOrWhiteSpace(c.S("audioName")))
            {
                throw new PlatformError(-20107, "非法参数");
            }
            var text = S(tts, "text");
            // No sound is made here, unlike a real text-to-speech service: a 10-character text
            // becomes a 3-second audio of 48000 bytes, hashed from the text.
            var seconds = Math.Max(1, (text.Length + 3) / 4);
            NewAudio(projectId, c.S("audioName"), seconds, seconds * 16000, c.S("groupId"), Hex(MD5.HashData(Encoding.UTF8.GetBytes(text))));
            return new JsonObject { ["uuid"] = NewBatch(1, new JsonArray(), new JsonObject { ["batchType"] = Transcode }) };
        };

        routes["/tums/broadcastManager/v2/getTaskAudioList"] = c =>
        {
            var audios = TaskAudios(Task(ProjectId(c), c.S("taskId")));
            return new JsonObject
            {
                ["totalSize"] = audios.Sum(a => Num(a["size"])),
                ["audioListStatus"] = audios.Count == 0 ? 1 : 0,
                ["audioList"] = ToArray(audios.Select(a =>
                {
                    var view = Pick(a, "audioId", "audioName", "duration", "size");
                    view["status"] = 0;
                    return view;
                })),
            };
        };
        // Replaces the audio of each task; the merge runs as a batch, one item a task.
        routes["/tums/broadcastManager/v1/setTaskAudioList"] = c =>
        {
            var projectId = ProjectId(c);
            var tasks = Strs(c.Body["taskList"]).Select(id => Task(projectId, id)).ToList();
            var audioIds = Strs(c.Body["audioList"]);
            if (tasks.Any(t => Num(t["taskType"]) != c.N("taskType")) || audioIds.Any(id => Audio(projectId, id) == null))
            {
                throw new PlatformError(-80304, "无效ID");
            }
            tasks.ForEach(t => t["audioIds"] = ToArray(audioIds.Select(id => (JsonNode)id)));
            return new JsonObject { ["uuid"] = NewBatch(tasks.Count, new JsonArray(), new JsonObject { ["batchType"] = MergeAudio }) };
        };

        routes["/tums/broadcastManager/v1/getTaskDevsByPage"] = c =>
        {
            var param = c.Body["param"] as JsonObject ?? new JsonObject();
            var task = Task(ProjectId(Str(param["projectId"])), Str(param["taskId"]));
            var list = TaskMaps(task).Select(m => (Map: m, Device: DeviceOrNull(S(m, "devInfoId")))).Where(x => x.Device != null
                    && (!param.ContainsKey("devRegionId") || S(x.Device, "regionId") == Str(param["devRegionId"]))
                    && Matches(x.Device, Str(c.Body["keyword"]?["devName"]), "deviceName"))
                .Select(x => new JsonObject
                {
                    ["mapId"] = S(x.Map, "mapId"),
                    ["devInfoId"] = S(x.Device!, "deviceIndex"),
                    ["devName"] = S(x.Device!, "deviceName"),
                    ["regionId"] = S(x.Device!, "regionId"),
                    ["regionName"] = RegionName(S(x.Device!, "regionId")),
                    ["status"] = Num(x.Device!["deviceStatus"]),
                    ["relateTimedTaskNumStatus"] = Items("tasks").Count(t => Num(t["taskType"]) == 1
                        && TaskMaps(t).Any(m => S(m, "devInfoId") == S(x.Device!, "deviceIndex"))) > 1 ? 1 : 0,
                });
            return Page(list, c.Body);
        };
        // Speakers of the project join the task; any other device comes back in the fail list.
        routes["/tums/broadcastManager/v1/addDevForTask"] = c =>
        {
            var projectId = ProjectId(c);
            var task = Task(projectId, c.S("taskId"));
            if (Num(task["taskType"]) != c.N("taskType"))
            {
                throw new PlatformError(-20107, "非法参数");
            }
            var failList = new JsonArray();
            foreach (var id in (c.Body["devList"] as JsonArray ?? new JsonArray()).Select(n => Str(n?["devInfoId"]) ?? ""))
            {
                var device = DeviceOrNull(id, projectId);
                var message = device == null ? "设备不存在"
                    : S(device, "deviceType") != Speaker ? "非广播设备"
                    : TaskMaps(task).Any(m => S(m, "devInfoId") == id) ? "设备已在任务中"
                    : null;
                if (message != null)
                {
                    failList.Add(Failure(device, id, message));
                    continue;
                }
                task["devices"]!.AsArray().Add(new JsonObject { ["mapId"] = NewId("map"), ["devInfoId"] = id });
            }
            c.FailList = failList;
            return null;
        };
        routes["/tums/broadcastManager/v1/deleteDevForTask"] = c =>
        {
            var task = Task(ProjectId(c), c.S("taskId"));
            var mapIds = Strs(c.Body["devTaskMapIdList"]);
            if (mapIds.Any(id => TaskMaps(task).All(m => S(m, "mapId") != id)))
            {
                throw new PlatformError(-80304, "无效ID");
            }
            task["devices"] = ToArray(TaskMaps(task).Where(m => !mapIds.Contains(S(m, "mapId"))).Select(m => m.DeepClone()));
            return null;
        };

        // setStatus 1 starts the tasks and 0 stops them. An immediate task plays on its devices
        // in a batch, where an offline device (or, unless ignorePlaying, a busy one) fails; a
        // speak task answers the address that its talk is pushed to.
        routes["/tums/broadcastManager/v2/executeTask"] = c =>
        {
            var projectId = ProjectId(c);
            var tasks = Strs(c.Body["taskIdList"]).Select(id => Task(projectId, id)).ToList();
            if (tasks.Count == 0 || tasks.Any(t => Num(t["taskType"]) != c.N("taskType")))
            {
                throw new PlatformError(-20107, "非法参数");
            }
            var start = c.N("setStatus") == 1;
            foreach (var task in tasks)
            {
                task["status"] = start ? 1 : 0;
                if (start)
                {
                    task["lastExecuteTime"] = Now;
                }
            }
            var result = new JsonObject { ["taskId"] = S(tasks[0], "taskId") };
            if (c.N("taskType") == 0)
            {
                var maps = tasks.SelectMany(TaskMaps).Select(m => (Id: S(m, "devInfoId"), Device: DeviceOrNull(S(m, "devInfoId")))).ToList();
                var failList = ToArray(maps.Select(x => !Online(x.Device) ? Failure(x.Device, x.Id, "设备离线")
                        : start && !On(c.Body["ignorePlaying"]) && x.Device["playing"] != null ? Failure(x.Device, x.Id, "设备正在播放")
                        : null).OfType<JsonObject>());
                result["uuid"] = NewBatch(maps.Count, failList, new JsonObject { ["batchType"] = ProcessTask });
            }
            if (c.N("taskType") == 3)
            {
                result["pushUrl"] = $"{c.S("protocol")}://{new Uri(c.BaseUrl).Authority}/broadcast/speak/{S(tasks[0], "taskId")}";
            }
            return result;
        };
        // Each immediate task plays on the listed devices of its own; an unknown task fails.
        routes["/tums/broadcastManager/v1/executeTaskWithDevList"] = c =>
        {
            var projectId = ProjectId(c);
            var items = (c.Body["list"] as JsonArray ?? new JsonArray()).Select(n => n as JsonObject ?? new JsonObject()).ToList();
            var tasks = items.Select(i => Items("tasks").FirstOrDefault(t => S(t, "projectId") == projectId && S(t, "taskId") == Str(i["taskId"]) && Num(t["taskType"]) == 0)).ToList();
            var unknown = items.Where((item, i) => tasks[i] == null).Select(item => new JsonObject { ["taskId"] = Str(item["taskId"]), ["taskName"] = Str(item["taskId"]) });
            if (unknown.Any())
            {
                c.FailList = ToArray(unknown);
                return null;
            }
            var ids = items.SelectMany((item, i) => Strs(item["devList"]).Where(id => TaskMaps(tasks[i]!).Any(m => S(m, "devInfoId") == id))).ToList();
            foreach (var task in tasks)
            {
                task!["status"] = 1;
                task["lastExecuteTime"] = Now;
            }
            return new JsonObject { ["uuid"] = NewBatch(ids.Count, OfflineFailures(ids), new JsonObject { ["batchType"] = ProcessTask }) };
        };

        List<JsonObject> Speakers(Call c)
        {
            var speakers = Devices(c.Body, null, "devIndexs");
            return speakers.All(d => S(d, "deviceType") == Speaker) ? speakers : throw new PlatformError(-80393, "不存在支持该操作的设备");
        }
        routes["/tums/broadcastDeviceManager/v1/getDeviceInRegionByType"] = c =>
        {
            var region = Region(c.S("regionId"));
            var regions = Items("regions").Where(r => r == region || Ancestors(r).Contains(region)).Select(r => S(r, "regionId")).ToList();
            return ToArray(Items("devices").Where(d => regions.Contains(S(d, "regionId")) && S(d, "deviceType") == c.S("devType")).Select(d => new JsonObject
            {
                ["regionId"] = S(d, "regionId"),
                ["regionName"] = RegionName(S(d, "regionId")),
                ["parentId"] = Str(Region(S(d, "regionId"))["parentId"]),
                ["devInfoId"] = S(d, "deviceIndex"),
                ["devName"] = S(d, "deviceName"),
                ["devUnion"] = Items("unionMaps").Any(u => S(u, "audioDevInfoId") == S(d, "deviceIndex")),
                ["devStatus"] = Num(d["deviceStatus"]),
            }));
        };
        // single is 1 for one speaker and 0 for a group; the setting syncs to the speakers in a
        // batch, whose id comes back and which SyncSetSpeakerInAsync polls.
        routes["/tums/broadcastDeviceManager/v1/setSpeakerInfo"] = c =>
        {
            var speakers = Speakers(c);
            if ((On(c.Body["single"]) && speakers.Count != 1) || c.N("volume") is < 0 or > 100)
            {
                throw new PlatformError(-201102, "参数值超出范围");
            }
            foreach (var speaker in speakers)
            {
                speaker["volume"] = c.N("volume");
                speaker["audioSwitch"] = c.N("audioSwitch");
            }
            var failList = OfflineFailures(speakers.Select(d => S(d, "deviceIndex")));
            var list = ToArray(speakers.Select(d => Pick(d, "deviceIndex", "deviceName", "deviceType", "deviceStatus")));
            return NewBatch(speakers.Count, failList, new JsonObject { ["batchType"] = "speaker", ["list"] = list });
        };
        routes["/tums/broadcastDeviceManager/v1/syncSetSpeakerIn"] = c =>
        {
            var progress = PollBatch(c.S("taskId"), "speaker");
            var status = Num(progress["status"]);
            return new JsonObject { ["list"] = progress["list"]!.DeepClone(), ["percent"] = status > 0 ? 50 : status < 0 ? -1 : 100 };
        };
        routes["/tums/broadcastDeviceManager/v1/tryPlay"] = c =>
        {
            var speakers = Speakers(c);
            c.FailList = OfflineFailures(speakers.Select(d => S(d, "deviceIndex")));
            return new JsonObject
            {
                ["list"] = ToArray(speakers.Where(Online).Select(d => Pick(d, "deviceIndex", "deviceName", "deviceType", "deviceStatus"))),
            };
        };

        // Union devices: cameras linked to a speaker of the project.
        JsonObject AudioDevice(Call c)
        {
            var projectId = ProjectId(c);
            var speaker = DeviceOrNull(c.S("audioDevInfoId"), projectId);
            return speaker != null && S(speaker, "deviceType") == Speaker ? speaker : throw new PlatformError(-111001, "云广播设备不存在");
        }
        List<JsonObject> Unions(JsonObject speaker) => Items("unionMaps").Where(u => S(u, "audioDevInfoId") == S(speaker, "deviceIndex")).ToList();
        routes["/tums/broadcastManager/v1/getUnionDev"] = c =>
        {
            var speaker = AudioDevice(c);
            return new JsonObject
            {
                ["audioDevInfoId"] = S(speaker, "deviceIndex"),
                ["projectId"] = S(speaker, "projectId"),
                ["regionId"] = S(speaker, "regionId"),
                ["devUnionList"] = ToArray(Unions(speaker).OrderBy(u => Num(u["priority"])).Select(u =>
                {
                    var device = DeviceOrNull(S(u, "devInfoId"));
                    var item = Pick(u, "mapId", "devInfoId", "priority");
                    item["devName"] = device == null ? "" : S(device, "deviceName");
                    item["devType"] = device == null ? "" : S(device, "deviceType");
                    item["regionId"] = device == null ? "" : S(device, "regionId");
                    item["regionName"] = device == null ? "" : RegionName(S(device, "regionId"));
                    return item;
                })),
            };
        };
        routes["/tums/broadcastManager/v1/addUnionDev"] = c =>
        {
            var speaker = AudioDevice(c);
            var failList = new JsonArray();
            foreach (var id in (c.Body["devUnionList"] as JsonArray ?? new JsonArray()).Select(n => Str(n?["devInfoId"]) ?? ""))
            {
                var device = DeviceOrNull(id, S(speaker, "projectId"));
                var message = device == null ? "设备不存在"
                    : !Cameras.Contains(S(device, "deviceType")) ? "非视频设备"
                    : Unions(speaker).Any(u => S(u, "devInfoId") == id) ? "设备已联动"
                    : null;
                if (message != null)
                {
                    failList.Add(Failure(device, id, message));
                    continue;
                }
                Arr("unionMaps").Add(new JsonObject
                {
                    ["mapId"] = NewId("union"),
                    ["projectId"] = S(speaker, "projectId"),
                    ["audioDevInfoId"] = S(speaker, "deviceIndex"),
                    ["devInfoId"] = id,
                    ["priority"] = Unions(speaker).Select(u => Num(u["priority"])).DefaultIfEmpty(0).Max() + 1,
                });
            }
            c.FailList = failList;
            return null;
        };
        // operation 0 deletes the listed maps.
        routes["/tums/broadcastManager/v1/setUnionDev"] = c =>
        {
            var unions = Unions(AudioDevice(c));
            var mapIds = Strs(c.Body["devUnionMapIdList"]);
            if (c.N("operation") != 0 || mapIds.Any(id => unions.All(u => S(u, "mapId") != id)))
            {
                throw new PlatformError(-20107, "非法参数");
            }
            unions.Where(u => mapIds.Contains(S(u, "mapId"))).ToList().ForEach(u => Arr("unionMaps").Remove(u));
            return null;
        };

        // Alarm union tasks: a task of type 2 per device and alarm event that the device supports.
        routes["/tums/alarm/v1/getSupportedAlarmEvents"] = c =>
        {
            var devices = Devices(c.Body, ProjectId(c), "devInfos");
            var support = ToArray(devices.Select(d => new JsonObject
            {
                ["deviceIndex"] = S(d, "deviceIndex"),
                ["list"] = ToArray(SupportedAlarms(d).Select(a => new JsonObject { ["msgType"] = 1, ["msgSubType"] = a, ["alarmType"] = a, ["typeName"] = AlarmNames[a] })),
            }));
            return new JsonObject { ["uuid"] = NewBatch(devices.Count, new JsonArray(), new JsonObject { ["batchType"] = "events", ["devSupportVo"] = support }) };
        };
        routes["/tums/alarm/v1/getSupportedAlarmEventsProgress"] = c =>
        {
            ProjectId(c);
            return PollBatch(c.S("uuid"), "events");
        };
        routes["/tums/broadcastManager/v1/addUnionTask"] = c =>
        {
            var projectId = ProjectId(c);
            var entries = (c.Body["list"] as JsonArray ?? new JsonArray()).Select(n => (Id: Str(n?["devInfoId"]) ?? "", Alarm: Num(n?["alarmType"]))).ToList();
            var failList = ToArray(entries.Select(e => (Entry: e, Device: DeviceOrNull(e.Id, projectId)))
                .Select(x => x.Device == null ? Failure(null, x.Entry.Id, "设备不存在")
                    : !SupportedAlarms(x.Device).Contains((int)x.Entry.Alarm) ? Failure(x.Device, x.Entry.Id, "设备不支持该报警事件")
                    : Items("tasks").Any(t => Num(t["taskType"]) == 2 && S(t, "devInfoId") == x.Entry.Id && Num(t["alarmType"]) == x.Entry.Alarm) ? Failure(x.Device, x.Entry.Id, "联动任务已存在")
                    : null).OfType<JsonObject>());
            if (failList.Count > 0)
            {
                throw new PlatformError(-20107, "非法参数", failList);
            }
            return ToArray(entries.Select(e =>
            {
                var device = Device(e.Id);
                var task = NewTask(projectId, 2, $"{S(device, "deviceName")} {AlarmNames[e.Alarm]}",
                    c.Body.ContainsKey("regionId") ? c.S("regionId") : S(device, "regionId"), 1);
                task["devInfoId"] = e.Id;
                task["alarmType"] = e.Alarm;
                return (JsonNode)Pick(task, "taskId", "taskType", "regionId", "devInfoId", "alarmType", "loopType", "loopTypeParam");
            }));
        };
        routes["/tums/broadcastManager/v1/batchEditTask"] = c =>
        {
            var edits = (c.Body["list"] as JsonArray ?? new JsonArray()).Select(n => n as JsonObject ?? new JsonObject())
                .Select(e => (Edit: e, Task: Task(ProjectId(Str(e["projectId"])), Str(e["taskId"])))).ToList();
            if (edits.Any(e => Num(e.Task["taskType"]) != Num(e.Edit["taskType"])))
            {
                throw new PlatformError(-20107, "非法参数");
            }
            foreach (var (edit, task) in edits)
            {
                task["loopType"] = Num(edit["loopType"]);
                task["loopTypeParam"] = Num(edit["loopTypeParam"]);
            }
            return null;
        };
        // Deletes the union tasks of the listed device and alarm pairs in a batch; a pair without
        // a task fails.
        routes["/tums/broadcastManager/v1/deleteUnionTaskByAlarm"] = c =>
        {
            var projectId = ProjectId(c);
            var pairs = (c.Body["list"] as JsonArray ?? new JsonArray()).Select(n => (Id: Str(n?["devInfoId"]) ?? "", Alarm: Num(n?["alarmType"]))).ToList();
            var failList = new JsonArray();
            foreach (var (id, alarm) in pairs)
            {
                var task = Items("tasks").FirstOrDefault(t => S(t, "projectId") == projectId && Num(t["taskType"]) == 2 && S(t, "devInfoId") == id && Num(t["alarmType"]) == alarm);
                if (task == null)
                {
                    failList.Add(Failure(DeviceOrNull(id), id, "联动任务不存在"));
                    continue;
                }
                Arr("tasks").Remove(task);
            }
            return new JsonObject { ["uuid"] = NewBatch(pairs.Count, failList, new JsonObject { ["batchType"] = ProcessTask }) };
        };
    }
}
