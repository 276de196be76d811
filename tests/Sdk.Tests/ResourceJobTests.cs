using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Newtonsoft.Json.Linq;
using PELVAVIO.TPLINK.SDK;
using PELVAVIO.TPLINK.SDK.Models.Request;
using Xunit;

namespace Sdk.Tests
{
    /// <summary>
    /// Enterprise, project, region and device jobs through SdkClient, and the older Client surface.
    /// </summary>
    public class ResourceJobTests : PlatformTest
    {
        [Fact]
        public async Task Enterprise_list_summary_and_access_token()
        {
            // The option's enterprise is the only one listed.
            var list = await SdkClient.Enterprise.GetListAsync();
            Assert.Equal(Option.EnterpriseId, Assert.Single(list.Result).EnterpriseId);

            var summary = (await SdkClient.Enterprise.GetResourceSummaryAsync()).Result;
            // Seed totals are 2 projects, 6 devices and 5 online. Deleting cam-01 lowers both
            // device counts by one, so cam-01 was counted online.
            Assert.Equal((2, 6, 5), (summary.ProjectNum, summary.DeviceNum, summary.OnlineNum));
            await SdkClient.Device.DeleteListAsync("cam-01");
            summary = (await SdkClient.Enterprise.GetResourceSummaryAsync()).Result;
            Assert.Equal((5, 4), (summary.DeviceNum, summary.OnlineNum));

            // The new token must not already be expired.
            var token = await SdkClient.Enterprise.CreateAccessTokenAsync();
            Assert.True(token.IsSuccess);
            Assert.False(token.Result.IsExpired);
        }

        [Fact]
        public async Task Projects_filter_page_detail_and_add_device_config()
        {
            var all = (await SdkClient.Project.GetListAsync(Option.EnterpriseId)).Result;
            // Projects list p-200 before p-100, which the page check below relies on.
            Assert.Equal(new[] { "p-200", "p-100" }, all.List.Select(p => p.ProjectId));
            // The upper-case keyword WARE still finds Warehouse.
            var found = (await SdkClient.Project.GetListAsync(Option.EnterpriseId, "WARE")).Result;
            Assert.Equal("Warehouse", Assert.Single(found.List).ProjectName);
            var second = (await SdkClient.Project.GetListAsync(Option.EnterpriseId, page: 2, pageSize: 1)).Result;
            Assert.Equal((2, "p-100"), (second.Total, Assert.Single(second.List).ProjectId));

            var detail = (await SdkClient.Project.GetDetailAsync("p-100")).Result;
            // p-100 has 5 devices with 4 online, matching the device list counts further down.
            Assert.Equal(("Head Office", 5, 4), (detail.ProjectName, detail.DeviceNum, detail.OnlineNum));
            Assert.True((await SdkClient.Project.SetCurrentProjectAsync("p-200")).IsSuccess);

            // The result is untyped, so the local function casts it to JObject and reads
            // useH265Encode as an int: 1 in the seed, 0 after the false write.
            async Task<int> H265() => ((JObject)(await SdkClient.Project.GetDefaultAddDeviceConfigAsync("p-100")).Result).Value<int>("useH265Encode");
            Assert.Equal(1, await H265());
            Assert.True((await SdkClient.Project.SetDefaultAddDeviceConfigAsync("p-100", false)).IsSuccess);
            Assert.Equal(0, await H265());
        }

        [Fact]
        public async Task Regions_and_groups()
        {
            // HasChildren is a long, hence 1L in the expected tuple; 1001 is the only root region
            // of p-100.
            var root = Assert.Single((await SdkClient.Resource.GetRootRegionsAsync("p-100")).Result.List);
            Assert.Equal(("1001", 1L), (root.RegionId, root.HasChildren));
            var child = Assert.Single((await SdkClient.Resource.GetChildrenRegionsAsync("1001")).Result.List);
            // RegionBranch lists the ids from the root down, separated by /, here 1001/1002.
            Assert.Equal(("1002", 1001L, "1001/1002"), (child.RegionId, child.ParentId, child.RegionBranch));
            // The parent list for 1002 holds only its root 1001.
            Assert.Equal("1001", Assert.Single((await SdkClient.Resource.GetParentRegionsListAsync("1002")).Result).RegionId);

            // Page 2 of size 1 returns g-2, while Total still counts both groups.
            var groups = (await SdkClient.Resource.GetGroupListAsync("p-100", 2, 1)).Result;
            Assert.Equal((2, "g-2"), (groups.Total, Assert.Single(groups.List).GroupId));
        }

        [Fact]
        public async Task Device_lists_filter_and_page()
        {
            Assert.Equal(5, (await SdkClient.Device.GetProjectSimpleListAsync("p-100")).Result.Total);

            // Empty strings and a null type mean no filter. Each call below sets one criterion and
            // compares the device ids in list order.
            async Task<string[]> Ids(DeviceTypeEnums? type = null, string region = "", string status = "", string keyword = "") =>
                (await SdkClient.Device.GetListAsync("p-100", type, region, status, keyword)).Result.List.Select(d => d.DeviceIndex).ToArray();
            Assert.Equal(new[] { "cam-01", "cam-02" }, await Ids(DeviceTypeEnums.SURVEILLANCECAMERA));
            Assert.Equal(new[] { "cam-01", "spk-02" }, await Ids(region: "1002"));
            // Status is a string code, and cam-02 is the only device with status 0.
            Assert.Equal(new[] { "cam-02" }, await Ids(status: "0"));
            Assert.Equal(new[] { "spk-01", "spk-02" }, await Ids(keyword: "speaker"));

            // Page 2 of size 2 skips nvr-01 and cam-01, so it holds the third and fourth devices.
            var page = (await SdkClient.Device.GetListAsync("p-100", page: 2, pageSize: 2)).Result;
            Assert.Equal(5, page.Total);
            Assert.Equal(new[] { "cam-02", "spk-01" }, page.List.Select(d => d.DeviceIndex));
            Assert.Equal(5, (await SdkClient.Device.GetAllListAsync("p-100")).Result.List.Count);
            // An unknown project yields 项目不存在 as an error code, not an exception.
            Assert.Equal(SdkResultCodeEnums.项目不存在, (await SdkClient.Device.GetAllListAsync("p-999")).Error_code);
        }

        [Fact]
        public async Task One_device_changes_read_back()
        {
            // Name and install location are written in two calls; the region stays 1002, so
            // neither write moves the device.
            await SdkClient.Device.UpdateNameAsync("cam-01", "Front Gate");
            await SdkClient.Device.UpdateInstallLocationAsync("cam-01", "North wall");
            var detail = (await SdkClient.Device.GetDetailAsync("cam-01")).Result;
            Assert.Equal(("Front Gate", "North wall", "1002"), (detail.DeviceName, detail.InstallLocation, detail.RegionId));

            // The location parameter uses lower-case member names and takes a list of devices,
            // here just cam-01.
            await SdkClient.Device.SetLocationAsync(new DeviceLocationParam
            {
                projectId = "p-100",
                deviceIndexList = new[] { "cam-01" },
                longitude = "121.47",
                latitude = "31.23",
                address = "1 Gate Road",
            });
            var location = (await SdkClient.Device.GetLocationAsync("cam-01")).Result;
            Assert.Equal(("121.47", "31.23", "1 Gate Road"), (location.Longitude, location.Latitude, location.Address));
        }

        [Fact]
        public async Task Devices_join_by_qr_code_and_activate()
        {
            // A new code needs no credentials and joins as cam-10. A code already in use needs the
            // device's account, and a wrong password returns 账户名与密码不匹配.
            var added = await SdkClient.Device.BindWithQrcodeAsync("p-100", "QR-CAM-NEW", "new", "", "");
            Assert.Equal(("cam-10", "p-100"), (added.Result.DeviceIndex, added.Result.ProjectId));
            var refused = await SdkClient.Device.BindWithQrcodeAsync("p-100", "QR-CAM-USED", "bind", "admin", "wrong");
            Assert.Equal(SdkResultCodeEnums.账户名与密码不匹配, refused.Error_code);
            Assert.True((await SdkClient.Device.BindWithQrcodeAsync("p-100", "QR-CAM-USED", "bind", "admin", "cam11-pass")).IsSuccess);
            // The two successful binds raise p-100 from 5 to 7 devices.
            Assert.Equal(7, (await SdkClient.Device.GetProjectSimpleListAsync("p-100")).Result.Total);

            // Activation is keyed by serial number, and the status goes from 0 to 1.
            Assert.Equal(0, (await SdkClient.Device.GetActivateStatusAsync("p-100", "SN-CAM-02")).Result.ActivateStatus);
            Assert.True((await SdkClient.Device.ActivateAsync("p-100", "SN-CAM-02", "DID-CAM-02", "secret-1")).IsSuccess);
            Assert.Equal(1, (await SdkClient.Device.GetActivateStatusAsync("p-100", "SN-CAM-02")).Result.ActivateStatus);
        }

        [Fact]
        public async Task Many_devices_move_reboot_and_delete()
        {
            // The device moves to the project first and then to one of its regions, where it joins
            // sol-01 in region 2001 of p-200.
            await SdkClient.Device.MoveToProjectAsync("p-200", "cam-02");
            await SdkClient.Device.MoveToRegionAsync("2001", "cam-02");
            var moved = (await SdkClient.Device.GetListAsync("p-200", regionId: "2001")).Result.List;
            Assert.Equal(new[] { "cam-02", "sol-01" }, moved.Select(d => d.DeviceIndex));

            await SdkClient.Device.RebootListAsync("cam-01", "spk-01");
            // Rebooting devices report status 2, so filtering on it returns exactly the two just
            // rebooted.
            var rebooting = (await SdkClient.Device.GetListAsync("p-100", status: "2")).Result.List;
            Assert.Equal(new[] { "cam-01", "spk-01" }, rebooting.Select(d => d.DeviceIndex));

            // With cam-02 already moved out, deleting both speakers leaves only nvr-01 and cam-01
            // in p-100.
            await SdkClient.Device.DeleteListAsync("spk-02", "spk-01");
            var left = (await SdkClient.Device.GetProjectSimpleListAsync("p-100")).Result.List;
            Assert.Equal(new[] { "nvr-01", "cam-01" }, left.Select(d => d.DeviceIndex));
        }

        [Fact]
        public async Task Client_surface_lists_devices_with_criteria_and_a_page_number()
        {
            StartClient();
            // The older Client takes the enterprise id and a plain string criterion; camera
            // matches two devices, and page 2 of size 1 holds cam-02.
            var page = (await Client.Device.GetListAsync(Option.EnterpriseId, "p-100", "camera", page: 2, pageSize: 1)).Result;
            Assert.Equal(2, page.Total);
            Assert.Equal("cam-02", Assert.Single(page.List).DeviceIndex);
        }

        [Fact]
        public async Task An_http_error_status_becomes_an_error_result_with_its_reason()
        {
            // A host that serves no path at all answers 404 to every call.
            var builder = WebApplication.CreateSlimBuilder();
            // Port 0 lets the OS pick a free port, which Urls reports after start.
            builder.WebHost.UseUrls("http://127.0.0.1:0");
            await using var bare = builder.Build();
            await bare.StartAsync();
            // SdkClient was initialised with this same option object, and the 404 below relies on
            // the changed BaseUrl taking effect on its next call.
            Option.BaseUrl = bare.Urls.First();

            var res = await SdkClient.Device.GetDetailAsync("cam-01");
            // The status code maps to 通用错误, and the reason phrase becomes Msg, with no result.
            Assert.Equal((SdkResultCodeEnums.通用错误, "Not Found"), (res.Error_code, res.Msg));
            Assert.Null(res.Result);
        }
    }
}
