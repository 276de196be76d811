// Lists the projects, lists the devices of one project, renames one device and reads it back.
// Start the platform stand-in first, then run from the repository's root:
//   dotnet run --project example -- http://127.0.0.1:5080 [stubs/Platform/settings.json]
using Newtonsoft.Json.Linq;
using PELVAVIO.TPLINK.SDK;

var settings = JObject.Parse(File.ReadAllText(args.Length > 1 ? args[1] : "stubs/Platform/settings.json"));
// SdkClient.Init has to run before the Project and Device calls below, and it keeps the option
// reachable as SdkClient.option, where the enterprise id is read back. ProjectId is not set and
// stays empty. A key missing from the settings file casts to null.
SdkClient.Init(new SdkOption
{
    BaseUrl = args.Length > 0 ? args[0] : "http://127.0.0.1:5080",
    AK = (string)settings["accessKey"],
    SK = (string)settings["secretKey"],
    EnterpriseId = (string)settings["enterpriseId"],
    TerminalId = (string)settings["terminalId"],
});

var projects = await SdkClient.Project.GetListAsync(SdkClient.option.EnterpriseId);
Console.WriteLine($"projects: {projects.FormatMsg}");
// A failed project listing ends the run with exit code 1 before any device work.
if (!projects.IsSuccess)
{
    return 1;
}
foreach (var project in projects.Result.List)
{
    Console.WriteLine($"  {project.ProjectId} {project.ProjectName}: {project.DeviceNum} devices, {project.OnlineNum} online");
}

// This takes the project with the most devices, and it needs at least one project.
// OrderByDescending keeps ties in order, so for counts 3, 7, 7 the first of the two sevens is
// picked.
var projectId = projects.Result.List.OrderByDescending(p => p.DeviceNum).First().ProjectId;
var devices = await SdkClient.Device.GetListAsync(projectId);
Console.WriteLine($"devices of {projectId}: {devices.FormatMsg}, total {devices.Result?.Total}");
foreach (var device in devices.Result?.List ?? new())
{
    Console.WriteLine($"  {device.DeviceIndex} {device.DeviceType} \"{device.DeviceName}\" status {device.DeviceStatus}");
}

// The rename needs the device listing to have succeeded with at least one device.
var first = devices.Result.List[0];
// The current name gets a suffix, so "Gate" becomes "Gate (renamed)"; each new run adds another
// suffix.
var renamed = await SdkClient.Device.UpdateNameAsync(first.DeviceIndex, first.DeviceName + " (renamed)");
Console.WriteLine($"rename {first.DeviceIndex}: {renamed.FormatMsg}");
// Reading the same device again shows whether the new name was stored.
var detail = await SdkClient.Device.GetDetailAsync(first.DeviceIndex);
Console.WriteLine($"read back: {detail.FormatMsg}, name \"{detail.Result?.DeviceName}\"");
return 0;
