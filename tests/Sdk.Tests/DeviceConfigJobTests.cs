using System.Linq;
using System.Threading.Tasks;
using PELVAVIO.TPLINK.SDK;
using PELVAVIO.TPLINK.SDK.Models.Passthorough;
using PELVAVIO.TPLINK.SDK.Models.Response;
using Xunit;
using Config = PELVAVIO.TPLINK.SDK.SdkClient.Device.Config;

#pragma warning disable CS0618 // GetOsdInfoAsync and SetOsdInfoAsync are obsolete but still served.

namespace Sdk.Tests
{
    /// <summary>
    /// Device.Config and its Passthrough through SdkClient, and the older Client.Device.Config.
    /// </summary>
    public class DeviceConfigJobTests : PlatformTest
    {
        [Fact]
        public async Task Nvr_channel_message_push_per_channel()
        {
            // The seed has four channels with push enabled; after channel 2 is disabled, exactly
            // 1, 3 and 4 must stay on.
            var channels = (await Config.GetNvrChannelMessagePushStatusAsync("nvr-01")).Result.InfoList;
            Assert.Equal(4, channels.Count(c => c.MessagePushEnabled));
            Assert.True((await Config.SetNvrChannelMessagePushStatusAsync("nvr-01", 2, false)).IsSuccess);
            // Channel 9 is not among the NVR's channels, so the call is refused and changes
            // nothing, which the read below confirms by finding only channel 2 off.
            Assert.False((await Config.SetNvrChannelMessagePushStatusAsync("nvr-01", 9, false)).IsSuccess);
            channels = (await Config.GetNvrChannelMessagePushStatusAsync("nvr-01")).Result.InfoList;
            Assert.Equal(new[] { 1, 3, 4 }, channels.Where(c => c.MessagePushEnabled).Select(c => c.ChannelId));
            // A speaker cannot do this job, and the failure comes back as the result code
            // 不存在支持该操作的设备 rather than as an exception.
            Assert.Equal(SdkResultCodeEnums.不存在支持该操作的设备, (await Config.GetNvrChannelMessagePushStatusAsync("spk-01")).Error_code);
        }

        [Fact]
        public async Task Osd_date_and_week_read_back()
        {
            // The seeded date label is shown, so reading false after the write proves the write
            // reached the device.
            var osd = (await Config.GetOsdInfoAsync("cam-01")).Result;
            Assert.True(osd.Date.IfShow);
            var date = new OsdLabelInfo { IfShow = false, HorizontalCoordinate = 100, VerticalCoordinate = 200 };
            var week = new OsdLabelInfo { IfShow = true, HorizontalCoordinate = 300, VerticalCoordinate = 400 };
            // Date and week go out in one call, and each keeps its own show flag and coordinates,
            // compared below as tuples.
            Assert.True((await Config.SetOsdInfoAsync("cam-01", date, week)).IsSuccess);
            osd = (await Config.GetOsdInfoAsync("cam-01")).Result;
            Assert.Equal((false, 100, 200), (osd.Date.IfShow, osd.Date.HorizontalCoordinate, osd.Date.VerticalCoordinate));
            Assert.Equal((true, 300, 400), (osd.Week.IfShow, osd.Week.HorizontalCoordinate, osd.Week.VerticalCoordinate));
        }

        [Fact]
        public async Task Manual_timing_sets_the_device_clock()
        {
            // The clock is read through the raw system module rather than an SDK getter, so this
            // checks the stored value itself: the seconds passed in must come back unchanged as
            // clock.time.
            Assert.True((await Config.ManualTimingAsync("cam-01", 1714979289)).IsSuccess);
            Assert.Equal(1714979289, (await PassthroughGetAsync("cam-01", "system", "clock"))["clock"].Value<long>("time"));
            // A speaker refuses manual timing.
            Assert.False((await Config.ManualTimingAsync("spk-01", 1714979289)).IsSuccess);
        }

        [Fact]
        public async Task Formatting_frees_the_sd_card()
        {
            // Assert.Single fails unless the camera reports exactly one card, and its free space
            // starts below total so the format has something to free.
            var card = Assert.Single((await Config.GetIpcSdCardInfoAsync("cam-01")).Result.SdCardList);
            Assert.True(card.FreeSpace < card.TotalSpace);
            // The card is picked by the CardIndex the read returned, not by a fixed number.
            Assert.True((await Config.FormatSdCardAsync("cam-01", card.CardIndex)).IsSuccess);
            card = Assert.Single((await Config.GetIpcSdCardInfoAsync("cam-01")).Result.SdCardList);
            Assert.Equal(card.TotalSpace, card.FreeSpace);
        }

        [Fact]
        public async Task Osd_channel_labels_two_and_three_are_off_without_text()
        {
            // Only label 1 text, the date flag and label 2 text are given, and label 3 gets no
            // text. The read below expects the date off, labels 1 and 2 on, and label 3 switched
            // off.
            Assert.True((await Config.Passthrough.SetOsdChannelInfoAsync("cam-01", "Gate", showDate: false, label2: "Zone B")).IsSuccess);
            var osd = await PassthroughGetAsync("cam-01", "osd", "date", "label_info_1", "label_info_2", "label_info_3");
            Assert.Equal("off", osd["date"].Value<string>("enabled"));
            Assert.Equal(("on", "Gate"), (osd["label_info_1"].Value<string>("enabled"), osd["label_info_1"].Value<string>("text")));
            // Label 2's x coordinate, 6300, is not an argument of the call above, yet the test
            // checks it here.
            Assert.Equal(("on", "Zone B", 6300), (osd["label_info_2"].Value<string>("enabled"), osd["label_info_2"].Value<string>("text"), osd["label_info_2"].Value<int>("x_coor")));
            Assert.Equal("off", osd["label_info_3"].Value<string>("enabled"));
        }

        [Fact]
        public async Task Video_resolution_config_reads_back_within_the_capabilities()
        {
            // Capabilities and the current config arrive in one response: the main stream supports
            // 1920*1080 and currently runs at 2560*1440.
            var data = (await Config.Passthrough.GetVideoCapabilityInfoAsync("cam-01")).Result.ResponseData;
            Assert.Contains("1920*1080", data.VideoCapability.Main.Resolutions);
            Assert.Equal("2560*1440", data.Video.Main.Resolution);

            var main = new VideoCapability_Config_Model { Resolution = "1920*1080", Bitrate = "2048" };
            var minor = new VideoCapability_Config_Model { Resolution = "1280*720" };
            Assert.True((await Config.Passthrough.SetVideoInfoAsync("cam-01", main, minor)).IsSuccess);
            // 3840*2160 is outside the main stream's capabilities, so this write is refused; the
            // read below shows the earlier accepted values untouched.
            var refused = new VideoCapability_Config_Model { Resolution = "3840*2160" };
            Assert.False((await Config.Passthrough.SetVideoInfoAsync("cam-01", refused, minor)).IsSuccess);

            data = (await Config.Passthrough.GetVideoCapabilityInfoAsync("cam-01")).Result.ResponseData;
            // EncodeType was not set in the accepted write, yet it must read back as h265, so the
            // test expects unset fields to keep the device's value.
            Assert.Equal(("1920*1080", "2048", "h265"), (data.Video.Main.Resolution, data.Video.Main.Bitrate, data.Video.Main.EncodeType));
            Assert.Equal("1280*720", data.Video.Minor.Resolution);
        }

        [Fact]
        public async Task Detection_configs_read_back()
        {
            // All four writes go out before any read, so the reads also show that one detection
            // setter does not reset another's settings.
            var motion = new MoveDetectionConfig { Enabled = "off", Sensitivity = "high", DigitalSensitivity = 80, PeopleEnabled = "on" };
            Assert.True((await Config.Passthrough.SetMoveDetectionConfigAsync("cam-01", motion)).IsSuccess);
            var tamper = new TamperDetectionConfig { Enabled = "on", Sensitivity = "low", ConstantAlarmEnabled = "on" };
            Assert.True((await Config.Passthrough.SetTamperDetectionConfigAsync("cam-01", tamper)).IsSuccess);
            Assert.True((await Config.Passthrough.SetIntrusionDetectionConfigAsync("cam-01", "on")).IsSuccess);
            Assert.True((await Config.Passthrough.SetPeopleDetectionConfigAsync("cam-01", "on", 70)).IsSuccess);

            // Reads return the nested module shape, so each value sits two levels below
            // ResponseData.
            var readMotion = (await Config.Passthrough.GetMoveDetectionConfigAsync("cam-01")).Result.ResponseData.MotionDetection.MotionDet;
            Assert.Equal(("off", "high", 80, "on"), (readMotion.Enabled, readMotion.Sensitivity, readMotion.DigitalSensitivity, readMotion.PeopleEnabled));
            var readTamper = (await Config.Passthrough.GetTamperDetectionConfigAsync("cam-01")).Result.ResponseData.TamperDetection.TamperDet;
            Assert.Equal(("on", "low", "on"), (readTamper.Enabled, readTamper.Sensitivity, readTamper.ConstantAlarmEnabled));
            var intrusion = (await Config.Passthrough.GetIntrusionDetectionConfigAsync("cam-01")).Result.ResponseData;
            Assert.Equal("on", intrusion.IntrusionDetection.Detection.Enabled);
            var people = (await Config.Passthrough.GetPeopleDetectionConfigAsync("cam-01")).Result.ResponseData;
            Assert.Equal(("on", 70), (people.PeopleDetection.Detection.Enabled, people.PeopleDetection.Detection.Sensitivity));
        }

        [Fact]
        public async Task Client_surface_device_config()
        {
            // Client keeps a static factory and option that PlatformTest does not set, so
            // StartClient must run before any Client call.
            StartClient();
            var nvr = Client.Device.Config.SetNvrChannelMessagePushStatusAsync("nvr-01", 1, false);
            Assert.True((await nvr).IsSuccess);
            // InfoList[0] is taken to be channel 1, the one just disabled.
            Assert.False((await Client.Device.Config.GetNvrChannelMessagePushStatusAsync("nvr-01")).Result.InfoList[0].MessagePushEnabled);
            var hidden = new OsdLabelInfo { IfShow = false, HorizontalCoordinate = 1, VerticalCoordinate = 2 };
            // The same label object serves as date and week; only the week flag is checked back.
            await Client.Device.Config.SetOsdInfoAsync("cam-01", hidden, hidden);
            Assert.False((await Client.Device.Config.GetOsdInfoAsync("cam-01")).Result.Week.IfShow);
            Assert.True((await Client.Device.Config.ManualTimingAsync("cam-01", 1700000000)).IsSuccess);
            // Card index 1 is passed directly, and the read below expects the first card's free
            // space to equal its total afterwards.
            await Client.Device.Config.FormatSdCardAsync("cam-01", 1);
            var card = (await Client.Device.Config.GetIpcSdCardInfoAsync("cam-01")).Result.SdCardList[0];
            Assert.Equal(card.TotalSpace, card.FreeSpace);

            // The whole stream list is read, one bitrate is changed in place, and the full list is
            // written back, so the other streams are sent unchanged.
            var streams = (await Client.Device.Config.GetVideoInfoAsync("cam-01")).Result.StreamInfoList;
            streams[0].BitRate = 2048;
            Assert.True((await Client.Device.Config.SetVideoInfoAsync("cam-01", streams)).IsSuccess);
            Assert.Equal(2048, (await Client.Device.Config.GetVideoInfoAsync("cam-01")).Result.StreamInfoList[0].BitRate);

            // These three writes fill the dynamic label with Now, label_info_3 with Fixed and
            // label_info_1 with Overlay, as the passthrough read below shows.
            await Client.Device.Config.SetOsdDynamicLabelAsync("cam-01", "Now", 10, 20);
            await Client.Device.Config.SetOsdSolidLabelAsync("cam-01", "Fixed", 30, 40, 3);
            await Client.Device.UpdateOsdInfoAsync("cam-01", "Overlay");
            var osd = await PassthroughGetAsync("cam-01", "osd", "dynamic_label", "label_info_1", "label_info_3");
            Assert.Equal(("Now", "Overlay", "Fixed"), (osd["dynamic_label"].Value<string>("text"), osd["label_info_1"].Value<string>("text"), osd["label_info_3"].Value<string>("text")));

            // Setting channel info without a third label switches label 3 off, hiding the Fixed
            // text written above, while label 1 takes the new text and week is hidden.
            Assert.True((await Client.Device.Config.SetOsdChannelInfoAsync("cam-01", "Client label", showWeek: false)).IsSuccess);
            osd = await PassthroughGetAsync("cam-01", "osd", "week", "label_info_1", "label_info_3");
            Assert.Equal(("off", "Client label", "off"), (osd["week"].Value<string>("enabled"), osd["label_info_1"].Value<string>("text"), osd["label_info_3"].Value<string>("enabled")));
        }
    }
}
