using System.Text.Json.Nodes;

namespace Platform;

/// <summary>
/// Device configuration paths. Each device keeps its settings by section; a device type that has
/// no such section answers -80393 and nothing changes.
/// </summary>
public partial class Platform
{
    private static readonly string[] Cameras = { "SURVEILLANCECAMERA", "VIDEO.SOLARPOWER" };

    /// <summary>
    /// The section of the device's settings, made from the camera defaults on first use.
    /// </summary>
    private JsonObject Config(JsonObject device, string section)
    {
        if (!Cameras.Contains(S(device, "deviceType")))
        {
            throw new PlatformError(-80393, "不存在支持该操作的设备");
        }
        var config = (device["config"] ??= CameraDefaults(S(device, "deviceName"))).AsObject();
        return config[section]!.AsObject();
    }

    private static JsonObject CameraDefaults(string name) => new()
    {
        ["osd"] = new JsonObject
        {
            ["font"] = new JsonObject { ["enabled"] = "on", ["display"] = "ntnb", ["size"] = "auto", ["color_type"] = "auto" },
            ["date"] = new JsonObject { ["enabled"] = "on", ["x_coor"] = 5718, ["y_coor"] = 9166 },
            ["week"] = new JsonObject { ["enabled"] = "on", ["x_coor"] = 5718, ["y_coor"] = 9500 },
            ["label_info_1"] = new JsonObject { ["enabled"] = "on", ["x_coor"] = 328, ["y_coor"] = 583, ["text"] = name },
            ["label_info_2"] = new JsonObject { ["enabled"] = "off", ["x_coor"] = 6300, ["y_coor"] = 583, ["text"] = "" },
            ["label_info_3"] = new JsonObject { ["enabled"] = "off", ["x_coor"] = 328, ["y_coor"] = 9166, ["text"] = "" },
        },
    };

    private static JsonObject OsdLabelView(JsonNode? label) => new()
    {
        ["ifShow"] = Str(label?["enabled"]) == "on",
        ["verticalCoordinate"] = Num(label?["y_coor"]),
        ["horizontalCoordinate"] = Num(label?["x_coor"]),
    };

    private void AddDeviceConfigRoutes()
    {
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
                    osd[part] = new JsonObject
                    {
                        ["enabled"] = On(label["ifShow"]) ? "on" : "off",
                        ["x_coor"] = Num(label["horizontalCoordinate"]),
                        ["y_coor"] = Num(label["verticalCoordinate"]),
                    };
                }
            }
            if (c.Body.ContainsKey("deviceName"))
            {
                osd["label_info_1"]!["text"] = c.S("deviceName");
                osd["label_info_1"]!["enabled"] = "on";
            }
            return null;
        };
    }
}
