// Part of the platform stand-in (see Platform.cs): its device configuration paths.
using System.Text.Json.Nodes;

namespace Platform;

/// <summary>
/// Device configuration paths. Each device keeps its settings in modules of named parts, made
/// from its type's defaults on first use; a device without the module (a speaker, say) answers
/// -80393, and a refused change changes nothing.
/// </summary>
public partial class Platform
{
    private static readonly string[] Cameras = { "SURVEILLANCECAMERA", "VIDEO.SOLARPOWER" };

    private const string CameraSettings = """
    {
      "system": { "clock": { "time": 0 } },
      "osd": {
        "font": { "enabled": "on", "display": "ntnb", "size": "auto", "color_type": "auto" },
        "date": { "enabled": "on", "x_coor": 5718, "y_coor": 9166 },
        "week": { "enabled": "on", "x_coor": 5718, "y_coor": 9500 },
        "label_info_1": { "enabled": "on", "x_coor": 328, "y_coor": 583, "text": "" },
        "label_info_2": { "enabled": "off", "x_coor": 6300, "y_coor": 583, "text": "" },
        "label_info_3": { "enabled": "off", "x_coor": 328, "y_coor": 9166, "text": "" },
        "dynamic_label": { "enabled": "off", "x_coor": 0, "y_coor": 0, "text": "" }
      },
      "sdCards": { "list": [ { "cardIndex": 1, "totalSpace": 61440, "freeSpace": 20480 } ] },
      "streams": { "list": [
        { "type": "main", "resolution": "2560*1440", "encodeType": "H265", "bitRate": 4096, "bitRateType": "CBR", "frameRate": 25, "quality": 3, "digitalQuality": 50, "virtualFrameNum": 0, "ifOpenSmartCodec": false },
        { "type": "minor", "resolution": "640*360", "encodeType": "H264", "bitRate": 512, "bitRateType": "CVBR", "frameRate": 15, "quality": 2, "digitalQuality": 50, "virtualFrameNum": 0, "ifOpenSmartCodec": false }
      ] },
      "resolution_capability": {
        "main": { "encode_types": [ "h264", "h265" ], "bitrates": [ "1024", "2048", "4096" ], "qualitys": [ "low", "normal", "high" ], "frame_rates": [ "15", "25" ], "bitrate_types": [ "CBR", "CVBR" ], "resolutions": [ "1920*1080", "2560*1440" ] },
        "minor": { "encode_types": [ "h264" ], "bitrates": [ "256", "512" ], "qualitys": [ "low", "normal" ], "frame_rates": [ "10", "15" ], "bitrate_types": [ "CBR", "CVBR" ], "resolutions": [ "640*360", "1280*720" ] }
      },
      "resolution_config": {
        "main": { "name": "main", "encode_type": "h265", "bitrate": "4096", "default_bitrate": "4096", "bitrate_type": "CBR", "frame_rate": "25", "quality": "high", "resolution": "2560*1440", "smart_codec": "off", "socialshare_auto_h264": "off" },
        "minor": { "name": "minor", "encode_type": "h264", "bitrate": "512", "default_bitrate": "512", "bitrate_type": "CVBR", "frame_rate": "15", "quality": "normal", "resolution": "640*360", "smart_codec": "off", "socialshare_auto_h264": "off" }
      },
      "motion_det": { "motion_det": { "enabled": "on", "sensitivity": "middle", "digital_sensitivity": 50, "people_enabled": "off", "vehicle_enabled": "off", "non_vehicle_enabled": "off" } },
      "tamper_det": { "tamper_det": { "enabled": "off", "sensitivity": "middle", "digital_sensitivity": 50, "constant_alarm_enabled": "off" } },
      "detection": { "detection": { "enabled": "off" } },
      "humanRDetection": { "detection": { "enabled": "off", "sensitivity": 50 }, "capability": { "sensitivity_min": 1, "sensitivity_max": 100 } }
    }
    """;

    /// <summary>
    /// The keys under which a passthrough get answers each module, where they differ from it.
    /// </summary>
    private static readonly Dictionary<string, string> AnswerKeys = new()
    {
        ["resolution_capability"] = "video_capability",
        ["resolution_config"] = "video",
        ["motion_det"] = "motion_detection",
        ["tamper_det"] = "tamper_detection",
        ["detection"] = "intrusion_detection",
        ["humanRDetection"] = "people_detection",
    };

    /// <summary>
    /// Which capability list bounds each field of a stream's resolution config.
    /// </summary>
    private static readonly Dictionary<string, string> Choices = new()
    {
        ["encode_type"] = "encode_types",
        ["bitrate"] = "bitrates",
        ["quality"] = "qualitys",
        ["frame_rate"] = "frame_rates",
        ["bitrate_type"] = "bitrate_types",
        ["resolution"] = "resolutions",
    };

    private JsonObject Config(JsonObject device, string module)
    {
        var config = (device["config"] ??= DeviceDefaults(device)).AsObject();
        return config[module] as JsonObject ?? throw new PlatformError(-80393, "不存在支持该操作的设备");
    }

    private static JsonObject DeviceDefaults(JsonObject device)
    {
        if (Cameras.Contains(S(device, "deviceType")))
        {
            var camera = JsonNode.Parse(CameraSettings)!.AsObject();
            camera["osd"]!["label_info_1"]!["text"] = S(device, "deviceName");
            return camera;
        }
        if (S(device, "deviceType") != "NETWORKVIDEORECORDER")
        {
            return new JsonObject();
        }
        var channels = Enumerable.Range(1, (int)Num(device["channels"])).Select(i => new JsonObject { ["channelId"] = i, ["messagePushEnabled"] = true });
        return new JsonObject
        {
            ["system"] = new JsonObject { ["clock"] = new JsonObject { ["time"] = 0 } },
            ["channels"] = new JsonObject { ["list"] = ToArray(channels) },
        };
    }

    private static JsonObject ListItem(JsonObject module, string key, long value, int code, string msg) =>
        module["list"]!.AsArray().Select(n => n!.AsObject()).FirstOrDefault(o => Num(o[key]) == value) ?? throw new PlatformError(code, msg);

    private static JsonObject OsdLabelView(JsonNode? label) => new()
    {
        ["ifShow"] = Str(label?["enabled"]) == "on",
        ["verticalCoordinate"] = Num(label?["y_coor"]),
        ["horizontalCoordinate"] = Num(label?["x_coor"]),
    };

    private static JsonObject OsdLabel(bool show, long x, long y, string? text = null)
    {
        var label = new JsonObject { ["enabled"] = show ? "on" : "off", ["x_coor"] = x, ["y_coor"] = y };
        if (text != null)
        {
            label["text"] = text;
        }
        return label;
    }

    /// <summary>
    /// The device's own configuration interface: paramInfo (requestData from the older Client
    /// surface) holds method "get" with module: { name: [parts] }, or "set" with module: { part:
    /// { fields } }. SdkClient's osd set sends its osd module as params.
    /// </summary>
    private JsonNode? Passthrough(Call c)
    {
        var device = Device(c.S("deviceIndex"));
        var request = (c.Body["paramInfo"] ?? c.Body["requestData"]) as JsonObject ?? new JsonObject();
        var modules = request.Where(p => p.Key != "method").ToList();
        switch (Str(request["method"]))
        {
            case "get":
                var data = new JsonObject();
                foreach (var (module, query) in modules)
                {
                    var parts = Config(device, module);
                    data[AnswerKeys.GetValueOrDefault(module, module)] = new JsonObject(Strs(query?["name"]).Select(name =>
                        KeyValuePair.Create(name, (JsonNode?)(parts[name] ?? throw new PlatformError(-20104, "该方法内参数名不存在")).DeepClone())));
                }
                return new JsonObject { ["responseData"] = data };
            case "set":
                var writes = new List<(JsonObject Part, string Field, JsonNode Value)>();
                foreach (var (key, value) in modules)
                {
                    var module = key == "params" ? "osd" : key;
                    if (module == "resolution_capability")
                    {
                        throw new PlatformError(-20104, "该方法内参数名不存在");
                    }
                    var parts = Config(device, module);
                    foreach (var (name, fields) in value as JsonObject ?? new JsonObject())
                    {
                        var part = parts[name] as JsonObject ?? throw new PlatformError(-20104, "该方法内参数名不存在");
                        foreach (var (field, fieldValue) in fields as JsonObject ?? new JsonObject())
                        {
                            if (fieldValue == null)
                            {
                                continue;
                            }
                            if (module == "resolution_config" && Choices.TryGetValue(field, out var choice)
                                && !Strs(Config(device, "resolution_capability")[name]?[choice]).Contains(Str(fieldValue)))
                            {
                                throw new PlatformError(-20106, "该方法内参数值超出范围");
                            }
                            writes.Add((part, field, fieldValue));
                        }
                    }
                }
                foreach (var (part, field, value) in writes)
                {
                    part[field] = value.DeepClone();
                }
                return null;
            default:
                throw new PlatformError(-201002, "请求指令未带方法或者方法未定义");
        }
    }

    private void AddDeviceConfigRoutes()
    {
        routes["/tums/devConfig/v1/passthrough"] = Passthrough;

        routes["/vms/deviceConfig/v1/getNvrChannelsMessagePushInfo"] = c =>
            new JsonObject { ["infoList"] = Config(Device(c.S("deviceIndex")), "channels")["list"]!.DeepClone() };
        routes["/vms/deviceConfig/v1/modifyNvrChannelsMessagePushInfo"] = c =>
        {
            var channel = ListItem(Config(Device(c.S("deviceIndex")), "channels"), "channelId", c.N("channelId"), -80304, "无效ID");
            channel["messagePushEnabled"] = On(c.Body["messagePushEnabled"]);
            return null;
        };

        routes["/vms/deviceConfig/v1/getDeviceOsdInfo"] = c =>
        {
            var osd = Config(Device(c.S("deviceIndex")), "osd");
            return new JsonObject { ["date"] = OsdLabelView(osd["date"]), ["week"] = OsdLabelView(osd["week"]) };
        };
        // SdkClient sends osdDateInfo and osdWeekInfo, Client.Device.Config date and week, and
        // Client.Device.UpdateOsdInfoAsync the device name, which becomes the first label.
        routes["/vms/deviceConfig/v1/modifyDeviceOsdInfo"] = c =>
        {
            var osd = Config(Device(c.S("deviceIndex")), "osd");
            foreach (var (key, part) in new[] { ("osdDateInfo", "date"), ("date", "date"), ("osdWeekInfo", "week"), ("week", "week") })
            {
                if (c.Body[key] is JsonObject label)
                {
                    osd[part] = OsdLabel(On(label["ifShow"]), Num(label["horizontalCoordinate"]), Num(label["verticalCoordinate"]));
                }
            }
            if (c.Body.ContainsKey("deviceName"))
            {
                osd["label_info_1"]!["text"] = c.S("deviceName");
                osd["label_info_1"]!["enabled"] = "on";
            }
            return null;
        };
        routes["/vms/deviceConfig/v1/modifyDeviceOsdWatermarkDynamicLabelInfo"] = c =>
        {
            Config(Device(c.S("deviceIndex")), "osd")["dynamic_label"] =
                OsdLabel(true, c.N("horizontalCoordinate"), c.N("verticalCoordinate"), c.S("content"));
            return null;
        };
        // A solid label's sequence (1 to 3) picks the osd label it writes.
        routes["/vms/deviceConfig/v1/modifyDeviceOsdWatermarkSolidLabelInfo"] = c =>
        {
            var osd = Config(Device(c.S("deviceIndex")), "osd");
            if (c.N("sequence") is < 1 or > 3)
            {
                throw new PlatformError(-201102, "参数值超出范围");
            }
            osd[$"label_info_{c.N("sequence")}"] = OsdLabel(true, c.N("horizontalCoordinate"), c.N("verticalCoordinate"), c.S("content"));
            return null;
        };

        routes["/vms/deviceConfig/v1/manualTiming"] = c =>
        {
            var system = Config(Device(c.S("deviceIndex")), "system");
            if (c.N("time") <= 0)
            {
                throw new PlatformError(-201102, "参数值超出范围");
            }
            system["clock"] = new JsonObject { ["time"] = c.N("time") };
            return null;
        };

        routes["/vms/deviceConfig/v1/getDeviceSdCardInfo"] = c =>
            new JsonObject { ["sdCardList"] = Config(Device(c.S("deviceIndex")), "sdCards")["list"]!.DeepClone() };
        routes["/vms/deviceConfig/v1/formatDeviceSdCard"] = c =>
        {
            var card = ListItem(Config(Device(c.S("deviceIndex")), "sdCards"), "cardIndex", c.N("cardIndex"), -80420, "未找到存储设备");
            card["freeSpace"] = card["totalSpace"]!.DeepClone();
            return null;
        };

        routes["/vms/deviceConfig/v1/getDeviceVideoInfo"] = c =>
            new JsonObject { ["streamInfoList"] = Config(Device(c.S("deviceIndex")), "streams")["list"]!.DeepClone() };
        routes["/vms/deviceConfig/v1/modifyDeviceVideoInfo"] = c =>
        {
            var streams = Config(Device(c.S("deviceIndex")), "streams")["list"]!.AsArray().Select(n => n!.AsObject()).ToList();
            var changes = (c.Body["streamInfoList"] as JsonArray ?? new JsonArray()).Select(n => n as JsonObject ?? new JsonObject())
                .Select(change => (Stream: streams.FirstOrDefault(s => S(s, "type") == Str(change["type"])) ?? throw new PlatformError(-20106, "该方法内参数值超出范围"), Change: change))
                .ToList();
            foreach (var (stream, change) in changes)
            {
                foreach (var (field, value) in change.Where(f => f.Value != null))
                {
                    stream[field] = value!.DeepClone();
                }
            }
            return null;
        };
    }
}
