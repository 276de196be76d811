// Part of the platform stand-in (see Platform.cs): its enterprise, project, region and device paths.
using System.Text.Json.Nodes;

namespace Platform;

/// <summary>
/// Enterprise, project, region, group and device paths.
/// </summary>
public partial class Platform
{
    private void CheckEnterprise(string? enterpriseId)
    {
        if (enterpriseId != settings.EnterpriseId)
        {
            throw new PlatformError(-80218, "企业不存在");
        }
    }

    private JsonObject Project(string? projectId) => Find("projects", "projectId", projectId, -80202, "项目不存在");

    private JsonObject Region(string? regionId) => Find("regions", "regionId", regionId, -80205, "区域不存在");

    private JsonObject Device(string? deviceIndex) => Find("devices", "deviceIndex", deviceIndex, -80301, "设备不存在");

    /// <summary>
    /// The id of a known project; an unknown one answers -80202.
    /// </summary>
    private string ProjectId(string? projectId) => S(Project(projectId), "projectId");

    private string ProjectId(Call c) => ProjectId(c.S("projectId"));

    /// <summary>
    /// The device, if it is known (and, when a project is given, in that project).
    /// </summary>
    private JsonObject? DeviceOrNull(string? deviceIndex, string? projectId = null) =>
        Items("devices").FirstOrDefault(d => S(d, "deviceIndex") == deviceIndex && (projectId == null || S(d, "projectId") == projectId));

    private static bool Online(JsonObject? device) => device != null && Num(device["deviceStatus"]) == 1;

    /// <summary>
    /// The devices listed under the first of the keys that the body holds. One that is unknown
    /// (or outside the project, when one is given) fails the whole call, with a fail list.
    /// </summary>
    private List<JsonObject> Devices(JsonObject body, string? projectId, params string[] keys)
    {
        var ids = Strs(keys.Select(k => body[k]).FirstOrDefault(n => n != null));
        var found = ids.Select(id => DeviceOrNull(id, projectId)).ToList();
        var unknown = ids.Where((id, i) => found[i] == null).ToList();
        if (unknown.Count > 0)
        {
            throw new PlatformError(-80301, "设备不存在", ToArray(unknown.Select(id => new JsonObject { ["deviceIndex"] = id, ["errorCode"] = -80301 })));
        }
        return found!;
    }

    private static JsonObject DeviceView(JsonObject d) =>
        Pick(d, "deviceIndex", "deviceName", "deviceType", "deviceStatus", "projectId", "regionId", "installLocation");

    private JsonObject ProjectView(JsonObject project)
    {
        var devices = Items("devices").Where(d => S(d, "projectId") == S(project, "projectId")).ToList();
        var view = Pick(project, "projectId", "projectName", "createTime");
        view["deviceNum"] = devices.Count;
        view["onlineNum"] = devices.Count(Online);
        return view;
    }

    /// <summary>
    /// The regions above this one, from the root down to its parent.
    /// </summary>
    private List<JsonObject> Ancestors(JsonObject region)
    {
        var chain = new List<JsonObject>();
        for (var r = region; Num(r["parentId"]) != 0; chain.Insert(0, r))
        {
            r = Region(Str(r["parentId"]));
        }
        return chain;
    }

    private JsonObject RegionView(JsonObject region)
    {
        var view = Pick(region, "regionId", "regionName", "projectId", "parentId");
        var ancestors = Ancestors(region);
        view["regionLevel"] = ancestors.Count + 1;
        view["hasChildren"] = Items("regions").Any(r => S(r, "parentId") == S(region, "regionId")) ? 1 : 0;
        view["regionBranch"] = string.Join("/", ancestors.Append(region).Select(r => S(r, "regionId")));
        return view;
    }

    private void AddResourceRoutes()
    {
        routes["/tums/resource/v2/getEnterpriseList"] = c => new JsonArray(db["enterprise"]!.DeepClone());
        routes["/tums/console/v1/getEnterpriseResourceSummary"] = c =>
        {
            CheckEnterprise(c.S("enterpriseId"));
            var devices = Items("devices").ToList();
            return new JsonObject
            {
                ["projectNum"] = Arr("projects").Count,
                ["deviceNum"] = devices.Count,
                ["onlineNum"] = devices.Count(Online),
            };
        };
        routes["/tums/open-api/v1/createAccessToken"] = c =>
        {
            CheckEnterprise(c.S("enterpriseId"));
            return IssueToken();
        };

        routes["/tums/resource/v2/getAllProjectInfo"] = c =>
        {
            var param = c.Body["param"] ?? c.Body["criteria"];
            CheckEnterprise(Str(param?["enterpriseId"]));
            var list = Items("projects").Where(p => Matches(p, Str(param?["keyword"]), "projectName", "projectId"))
                .OrderByDescending(p => S(p, "createTime")).Select((p, i) =>
                {
                    var view = ProjectView(p);
                    view["order"] = i + 1;
                    return view;
                });
            return Page(list, c.Body);
        };
        routes["/tums/resource/v2/getProjectDetails"] = c => ProjectView(Project(c.S("projectId")));
        routes["/tums/resource/v2/setCurrentProject"] = c =>
        {
            db["currentProjectId"] = ProjectId(c);
            return null;
        };
        routes["/tums/deviceManager/v1/getDevAddConfig"] = c => Pick(Project(c.S("projectId")), "projectId", "useH265Encode");
        routes["/tums/deviceManager/v1/saveDevAddConfig"] = c =>
        {
            Project(c.S("projectId"))["useH265Encode"] = c.N("useH265Encode");
            return null;
        };

        routes["/tums/resource/v2/getRegionAncestor"] = c => ToArray(Ancestors(Region(c.S("regionId"))).Select(RegionView));
        routes["/tums/resource/v2/getPagedRootRegions"] = c =>
        {
            var projectId = ProjectId(c);
            return Page(Items("regions").Where(r => S(r, "projectId") == projectId && Num(r["parentId"]) == 0).Select(RegionView), c.Body);
        };
        routes["/tums/resource/v2/getPagedRegionChildren"] = c =>
        {
            var regionId = S(Region(c.S("regionId")), "regionId");
            return Page(Items("regions").Where(r => S(r, "parentId") == regionId).Select(RegionView), c.Body);
        };
        // The generic path: the operation's name rides in the body's method.
        routes["/api/v1"] = c =>
        {
            if (c.S("method") != "getDeviceGroupList")
            {
                throw new PlatformError(-51206, "请求方法不存在");
            }
            var param = c.Body["params"] as JsonObject ?? new JsonObject();
            var projectId = ProjectId(Str(param["siteId"]));
            return Page(Items("groups").Where(g => S(g, "projectId") == projectId).Select(g => Pick(g, "groupId", "groupName")),
                param["grid"] as JsonObject ?? new JsonObject());
        };

        routes["/tums/deviceManager/v2/getProjectSimpleDeviceList"] = c =>
        {
            var projectId = ProjectId(c);
            return Page(Items("devices").Where(d => S(d, "projectId") == projectId)
                .Select(d => Pick(d, "deviceIndex", "deviceName", "deviceType", "deviceStatus")), c.Body);
        };
        routes["/tums/deviceManager/v2/getDeviceList"] = c =>
        {
            var param = c.Body["param"] as JsonObject ?? new JsonObject();
            // The older Client surface sends criteria and one keyword as the id, MAC and name
            // filters; SdkClient sends param with the same keyword under three names.
            var criteria = c.Body["criteria"] as JsonObject;
            if (criteria != null)
            {
                CheckEnterprise(Str(criteria["enterpriseId"]));
            }
            var projectId = ProjectId(Str(criteria?["siteId"] ?? param["projectId"]));
            var keywordBody = c.Body["applyCriteria"] ?? c.Body["keyword"];
            var keywords = new[] { "deviceId", "deviceMacAddr", "deviceName", "keyword", "keyword2", "keyword3" }
                .Select(k => Str(keywordBody?[k])).Where(k => !string.IsNullOrEmpty(k)).ToList();
            var types = Strs(param["deviceTypeList"]);
            var list = Items("devices").Where(d => S(d, "projectId") == projectId
                && (types.Length == 0 || types.Contains(S(d, "deviceType")))
                && (!param.ContainsKey("regionId") || S(d, "regionId") == Str(param["regionId"]))
                && (!param.ContainsKey("deviceStatus") || S(d, "deviceStatus") == Str(param["deviceStatus"]))
                && (keywords.Count == 0 || keywords.Any(k => Matches(d, k, "deviceName", "deviceId", "mac"))));
            return Page(list.Select(DeviceView), c.Body);
        };

        routes["/tums/deviceManager/v2/getDeviceDetails"] = c => DeviceView(Device(c.S("deviceIndex")));
        routes["/tums/deviceManager/v2/modifyDeviceName"] = c =>
        {
            var device = Device(c.S("deviceIndex"));
            if (string.IsNullOrWhiteSpace(c.S("deviceName")))
            {
                throw new PlatformError(-20107, "非法参数");
            }
            device["deviceName"] = c.S("deviceName");
            return null;
        };
        routes["/tums/deviceManager/v1/updateInstallLocationByDeviceIndex"] = c =>
        {
            Device(c.S("deviceIndex"))["installLocation"] = c.S("installLocation");
            return null;
        };
        routes["/tums/deviceManager/v1/getDeviceLocation"] = c => Device(c.S("deviceIndex"))["location"]?.DeepClone() ?? new JsonObject();
        routes["/tums/deviceManager/v1/setDeviceLocation"] = c =>
        {
            var param = c.Body["param"] as JsonObject ?? new JsonObject();
            var projectId = ProjectId(Str(param["projectId"]));
            foreach (var device in Devices(param, projectId, "deviceIndexList"))
            {
                device["location"] = Pick(param, "longitude", "latitude", "userDefinedName", "formattedAddress", "address");
            }
            return null;
        };

        // "new" adds a factory-new device; "bind" adds one that is already set up, given its
        // user name and password.
        routes["/tums/deviceManager/v1/bindDeviceByQrCode"] = c =>
        {
            var projectId = ProjectId(c);
            var item = Find("inventory", "qrCode", c.S("qrCode"), -20530, "无法通过MAC和SN找到改设备");
            if (Items("devices").Any(d => S(d, "deviceIndex") == S(item, "deviceIndex")))
            {
                throw new PlatformError(-20506, "该设备已经被绑定给其他账户");
            }
            var initialized = On(item["initialized"]);
            if (c.S("operation") != (initialized ? "bind" : "new"))
            {
                throw new PlatformError(-20107, "非法参数");
            }
            if (initialized && (c.S("deviceUserName") != S(item, "deviceUserName") || c.S("devicePassword") != S(item, "devicePassword")))
            {
                throw new PlatformError(-20601, "账户名与密码不匹配");
            }
            var device = Pick(item, "deviceIndex", "deviceName", "deviceType", "sn", "deviceId", "mac");
            // A bound device counts as online at once, because nothing checks whether a device is
            // reachable. On the platform, the status comes from the device itself.
            device["deviceStatus"] = 1;
            device["projectId"] = projectId;
            device["regionId"] = "";
            device["activated"] = initialized ? 1 : 0;
            Arr("devices").Add(device);
            return DeviceView(device);
        };
        JsonObject BySn(Call c)
        {
            var projectId = ProjectId(c);
            return Items("devices").FirstOrDefault(d => S(d, "sn") == c.S("sn") && S(d, "projectId") == projectId)
                ?? throw new PlatformError(-80301, "设备不存在");
        }
        routes["/vms/deviceConfig/v1/getDeviceActivateStatus"] = c =>
        {
            var device = BySn(c);
            return new JsonObject { ["sn"] = S(device, "sn"), ["activateStatus"] = Num(device["activated"]) };
        };
        routes["/vms/deviceConfig/v1/activateDevice"] = c =>
        {
            var device = BySn(c);
            if (c.S("deviceId") != S(device, "deviceId"))
            {
                throw new PlatformError(-80302, "无效设备ID");
            }
            if (string.IsNullOrEmpty(c.S("password")))
            {
                throw new PlatformError(-20107, "非法参数");
            }
            // Activation only sets the stored flag; the password is checked for presence and then
            // dropped. The platform's own call sets the password on the device.
            device["activated"] = 1;
            return null;
        };

        // SdkClient sends projectId/regionId with deviceIndexList; the older Client surface
        // targetProjectId/targetRegionId with deviceIndex.
        routes["/tums/deviceManager/v2/moveDeviceListToProject"] = c =>
        {
            var projectId = ProjectId(Str(c.Body["targetProjectId"] ?? c.Body["projectId"]));
            foreach (var device in Devices(c.Body, null, "deviceIndexList", "deviceIndex"))
            {
                device["projectId"] = projectId;
                device["regionId"] = "";
            }
            return null;
        };
        routes["/tums/deviceManager/v2/moveDeviceListToRegion"] = c =>
        {
            var region = Region(Str(c.Body["targetRegionId"] ?? c.Body["regionId"]));
            foreach (var device in Devices(c.Body, S(region, "projectId"), "deviceIndexList", "deviceIndex"))
            {
                device["regionId"] = S(region, "regionId");
            }
            return null;
        };
        routes["/tums/deviceManager/v2/rebootDeviceList"] = c =>
        {
            foreach (var device in Devices(c.Body, null, "deviceIndexList"))
            {
                // Rebooting only marks each listed device with status 2 in the stored data, and
                // the status never changes back on its own. The platform's own call sends the
                // reboot to the devices themselves.
                device["deviceStatus"] = 2;
            }
            return null;
        };
        routes["/tums/deviceManager/v2/deleteDeviceList"] = c =>
        {
            foreach (var device in Devices(c.Body, null, "deviceIndexList"))
            {
                Arr("devices").Remove(device);
            }
            return null;
        };
    }
}
