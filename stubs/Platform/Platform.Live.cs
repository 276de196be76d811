// Part of the platform stand-in (see Platform.cs): its live paths.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace Platform;

/// <summary>
/// Live paths. Devices with a live licence can go live; the calls that change a live act on the
/// current project (setCurrentProject). getLiveStatus and getLiveData take the access token.
/// </summary>
public partial class Platform
{
    private IEnumerable<JsonObject> LiveDevices(string projectId, bool licensed) =>
        Items("devices").Where(d => S(d, "projectId") == projectId && d["live"] is JsonObject live && On(live["licensed"]) == licensed);

    private static JsonObject Live(JsonObject device) =>
        device["live"] is JsonObject live && On(live["licensed"]) ? live : throw new PlatformError(-80393, "不存在支持该操作的设备");

    /// <summary>
    /// The licensed devices of deviceIndexArray in the current project.
    /// </summary>
    private List<JsonObject> LiveTargets(Call c)
    {
        var devices = Devices(c.Body, S(db, "currentProjectId"), "deviceIndexArray");
        devices.ForEach(d => Live(d));
        return devices;
    }

    private JsonObject LiveView(JsonObject device)
    {
        var live = Live(device);
        return new JsonObject
        {
            ["devId"] = S(device, "deviceIndex"),
            ["devName"] = S(device, "deviceName"),
            ["deviceStatus"] = Online(device) ? 1 : 0,
            ["liveStatus"] = Num(live["liveStatus"]),
            ["hlsId"] = $"hls/{S(device, "deviceId")}/av",
            ["htmlStatus"] = live["html"] == null ? 3 : 0,
            ["pictureUrl"] = Str(live["html"]?["pictureUrl"]) ?? "",
            ["visitTimes"] = Num(live["visitTimes"]),
        };
    }

    private void AddLiveRoutes()
    {
        routes["/tums/live/v1/getLiveStatus"] = c =>
            new JsonObject { ["status"] = LiveDevices(ProjectId(c), true).Any(d => Num(d["live"]!["liveStatus"]) == 1) ? 1 : 0 };
        routes["/tums/live/v1/getLiveData"] = c =>
        {
            var lives = LiveDevices(ProjectId(c), true).Select(Live).ToList();
            return new JsonObject
            {
                ["liveNumber"] = lives.Count,
                ["livingNumber"] = lives.Count(l => Num(l["liveStatus"]) == 1),
                ["openNumber"] = lives.Count(l => Num(l["open"]) == 1),
            };
        };
        routes["/tums/live/v1/getLiveList"] = c =>
        {
            var projectId = ProjectId(Str(c.Body["param"]?["projectId"]));
            return Page(LiveDevices(projectId, true).Where(d => Matches(d, Str(c.Body["keyword"]?["deviceName"]), "deviceName")).Select(LiveView), c.Body);
        };
        routes["/tums/live/v1/getDevIdListNotLive"] = c =>
        {
            var projectId = ProjectId(Str(c.Body["param"]?["projectId"]));
            return Page(LiveDevices(projectId, false).Where(d => Matches(d, Str(c.Body["keyword"]?["deviceName"]), "deviceName")).Select(d => new JsonObject
            {
                ["devId"] = S(d, "deviceIndex"),
                ["devName"] = S(d, "deviceName"),
                ["regionId"] = S(d, "regionId"),
                ["isAnnualProduct"] = On(d["live"]!["annual"]),
                ["isAppLimitProduct"] = On(d["live"]!["appLimit"]),
            }), c.Body);
        };
        routes["/tums/live/v1/getLiveDetail"] = c =>
        {
            var device = Device(c.S("devId"));
            var live = Live(device);
            var detail = Pick(live, "startTime", "endTime", "weekDays");
            detail["devId"] = S(device, "deviceIndex");
            detail["devName"] = S(device, "deviceName");
            detail["htmlStatus"] = live["html"] == null ? 3 : 0;
            detail["liveHtmlVo"] = live["html"]?.DeepClone();
            detail["mainUrl"] = $"{c.BaseUrl}/live/{S(device, "deviceIndex")}/main.m3u8";
            detail["minorUrl"] = $"{c.BaseUrl}/live/{S(device, "deviceIndex")}/minor.m3u8";
            return detail;
        };
        // codes 1 opens the devices' live and answers their preview and H5 addresses; 0 closes it.
        routes["/tums/live/v1/openLive"] = c =>
        {
            // Opening and closing only change the stored open and liveStatus flags. Nothing is
            // sent to a device, whereas the platform's own call acts on the devices' live streams.
            var devices = LiveTargets(c);
            var open = c.N("codes") == 1;
            var key = Hex(SHA256.HashData(Encoding.UTF8.GetBytes(string.Join(",", devices.Select(d => S(d, "deviceIndex"))) + settings.SecretKey)))[..16];
            foreach (var live in devices.Select(Live))
            {
                live["open"] = open ? 1 : 0;
                if (!open)
                {
                    live["liveStatus"] = 0;
                }
            }
            return new JsonObject
            {
                ["key"] = key,
                ["liveVos"] = ToArray(devices.Where(_ => open).Select(d => new JsonObject
                {
                    ["devId"] = S(d, "deviceIndex"),
                    ["devName"] = S(d, "deviceName"),
                    ["previewHDUrl"] = $"{c.BaseUrl}/live/{S(d, "deviceIndex")}/hd.m3u8",
                    ["previewVGAUrl"] = $"{c.BaseUrl}/live/{S(d, "deviceIndex")}/vga.m3u8",
                    ["h5Url"] = $"{c.BaseUrl}/live/h5/{S(d, "deviceIndex")}?key={key}",
                })),
            };
        };
        routes["/tums/live/v1/suspendLive"] = c =>
        {
            var devices = LiveTargets(c);
            // Suspending only sets the stored liveStatus to 0, and no stream on a device is
            // stopped. The platform's own call acts on the device's live stream itself.
            devices.ForEach(d => Live(d)["liveStatus"] = 0);
            return ToArray(devices.Select(d => (JsonNode)S(d, "deviceIndex")));
        };
        // Only an opened live can start.
        routes["/tums/live/v1/startLive"] = c =>
        {
            var devices = LiveTargets(c);
            if (devices.Any(d => Num(Live(d)["open"]) != 1))
            {
                throw new PlatformError(-20107, "非法参数", ToArray(devices.Where(d => Num(Live(d)["open"]) != 1).Select(d => Failure(d, S(d, "deviceIndex"), "直播未开启"))));
            }
            devices.ForEach(d => Live(d)["liveStatus"] = 1);
            return null;
        };
        // Times are seconds since midnight; weekDays is the mask of LiveWeekDays.
        routes["/tums/live/v1/saveLiveConfig"] = c =>
        {
            var device = DeviceOrNull(c.S("devId"), S(db, "currentProjectId"))
                ?? throw new PlatformError(-80301, "设备不存在");
            var live = Live(device);
            if (c.N("startTime") < 0 || c.N("endTime") > 86400 || c.N("startTime") >= c.N("endTime") || c.N("weekDays") is < 0 or > 127)
            {
                throw new PlatformError(-201102, "参数值超出范围");
            }
            live["startTime"] = c.N("startTime");
            live["endTime"] = c.N("endTime");
            live["weekDays"] = c.N("weekDays");
            return null;
        };
    }
}
