using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using PELVAVIO.TPLINK.SDK;
using PELVAVIO.TPLINK.SDK.Models.Request;
using Xunit;

namespace Sdk.Tests
{
    /// <summary>
    /// Message, voice file and video jobs through SdkClient, and the older Client's twins.
    /// </summary>
    public class MediaJobTests : PlatformTest
    {
        [Fact]
        public async Task Alarm_configs_of_the_project()
        {
            // Names come back in seed order, and the first config's type is parsed into the enum.
            var configs = (await SdkClient.Message.GetAlarmConfigListAsync("p-100")).Result;
            Assert.Equal(new[] { "Night intrusion", "Speaker offline" }, configs.Select(c => c.AlarmCfgName));
            Assert.Equal(AlarmMessageTypeEnums.vmsDeviceAlarm, configs[0].AlarmType);
        }

        [Fact]
        public async Task Message_push_config_is_created_then_updated()
        {
            // No push config exists yet for the enterprise, so the first read fails with 配置不存在.
            Assert.Equal(SdkResultCodeEnums.配置不存在, (await SdkClient.Message.GetMessagePushConfigAsync()).Error_code);
            var config = new MessagePushConfig { ServerUrl = "http://receiver.local/a", MsgContentTypeEnums = new[] { AlarmMessageContentTypeEnums.areaIntruded } };
            Assert.True((await SdkClient.Message.SetMessagePushConfigAsync(config)).IsSuccess);
            // The set call has written the option's EnterpriseId into the config object passed in.
            Assert.Equal(Option.EnterpriseId, config.EnterpriseId);

            config.ServerUrl = "http://receiver.local/b";
            // A second set replaces the config rather than adding one, so the read returns the b
            // URL.
            Assert.True((await SdkClient.Message.SetMessagePushConfigAsync(config)).IsSuccess);
            var read = (await SdkClient.Message.GetMessagePushConfigAsync()).Result;
            // The content type enum is read back as its name string.
            Assert.Equal(("http://receiver.local/b", "areaIntruded"), (read.ServerUrl, Assert.Single(read.MsgContentType)));
        }

        [Fact]
        public async Task Voice_upload_stores_the_file()
        {
            // The name holds & and +, which must survive the upload to show up in the list below.
            // The file holds 16000 Hz, 2 channels and 3200 bytes of 16-bit silence.
            var uploaded = await SdkClient.Voice.UploadVoiceAsync("p-100", "client01", "Q&A notice+1.wav", TempWav("notice.wav", 16000, 2, 3200));
            Assert.True(uploaded.IsSuccess, uploaded.FormatMsg);
            Assert.Contains("Q&A notice+1.wav", (await SdkClient.Voice.GetListAsync("p-100")).Result.VoiceFileList.Select(v => v.Text));
            Assert.EndsWith(uploaded.Result.FileId + ".wav", uploaded.Result.VoiceUrl);
            Assert.True(uploaded.Result.ExpireTime > 0);

            var info = Assert.Single((await SdkClient.Voice.GetVoiceInfoAsync("p-100", new[] { uploaded.Result.FileId })).Result.VoiceFileList);
            Assert.Equal((16, 2, 16, "wav"), (info.SampleRate, info.Channel, info.BitWidth, info.Format));
        }

        [Fact]
        public async Task Voice_list_info_and_delete()
        {
            var list = (await SdkClient.Voice.GetListAsync("p-100")).Result;
            // The seed holds one file. In the info call below, v-2 answers with error code 0 and
            // v-9 with its own error code, instead of failing the whole call.
            Assert.Equal((1, "welcome.wav"), (list.Total, Assert.Single(list.VoiceFileList).Text));
            var info = (await SdkClient.Voice.GetVoiceInfoAsync("p-100", new[] { "v-2", "v-9" })).Result.VoiceFileList;
            Assert.Equal((0, 8), (info[0].ErrorCode, info[0].SampleRate));
            Assert.Equal(-80304, info[1].ErrorCode);

            // Only v-9 is reported as failed, and the total dropping to 0 shows v-1 was the one
            // listed file.
            var deleted = (await SdkClient.Voice.DeleteVoicesAsync("p-100", new[] { "v-1", "v-9" })).Result;
            Assert.Equal("v-9", Assert.Single(deleted.FailedFileIdList));
            Assert.Equal(0, (await SdkClient.Voice.GetListAsync("p-100")).Result.Total);
        }

        [Fact]
        public async Task Custom_voice_plays_on_a_speaker()
        {
            // Result is untyped, so it is cast to JObject to read the echoed file id, volume 30
            // and force 2.
            var played = (JObject)(await SdkClient.Voice.PlayCustomVoiceAsync("spk-01", "v-1", 30, 2)).Result;
            Assert.Equal(("v-1", 30, 2), (played.Value<string>("fileId"), played.Value<int>("vol"), played.Value<int>("force")));
            // The same call on a camera is refused.
            Assert.False((await SdkClient.Voice.PlayCustomVoiceAsync("cam-01", "v-1")).IsSuccess);
        }

        [Fact]
        public async Task Stream_url_is_computed_from_the_device_and_client()
        {
            // The URL is built from the stream type and device in the path, and from the client,
            // window and storage values in the query, in the order checked below.
            var url = (await SdkClient.Video.GetStreamUrlAsync("cam-01", "playback", "desktop", "uuid01", "win1", 1)).Result.SdkStreamUrl;
            Assert.Contains("/relay/playback/cam-01?clientType=desktop&clientUUID=uuid01&windowUUID=win1&storageLocation=1", url);
        }

        [Fact]
        public async Task Recordings_by_year_day_and_span()
        {
            var dates = Assert.Single((await SdkClient.Video.GetVideoDateOfYearAsync("cam-01", 2024)).Result);
            Assert.Equal(new[] { "20240506", "20240507" }, dates.Dates);

            // Items 0 to 99 are asked for, yet all 150 recordings of the day must come back, each
            // with a distinct start time, so none is repeated.
            var day = await SdkClient.Video.GetVideoOfDayAsync("cam-01", "20240506", 0, 99);
            Assert.Equal(150, day.Result.Videos.Length);
            Assert.Equal(day.Result.Videos.Select(v => v.StartTime).Distinct().Count(), day.Result.Videos.Length);

            var first = day.Result.Videos[0].StartTime;
            var tenth = day.Result.Videos[9].EndTime;
            // The span runs from the first recording's start to the tenth's end, so it holds 10
            // recordings. Passing 0 as the last argument keeps only the 8 with IsAlarm 0.
            var all = (await SdkClient.Video.GetVideoOfSpecifyTimeAsync("cam-01", "20240506", (int)first, (int)tenth)).Result.Videos;
            var plain = (await SdkClient.Video.GetVideoOfSpecifyTimeAsync("cam-01", "20240506", (int)first, (int)tenth, 0)).Result.Videos;
            Assert.Equal((10, 8), (all.Length, plain.Length));
            Assert.All(plain, v => Assert.Equal(0, v.IsAlarm));
        }

        [Fact]
        public async Task Captures_wait_for_the_image()
        {
            var live = await SdkClient.Video.CaptureAsync("p-100", "cam-01");
            Assert.True(live.IsSuccess, live.FormatMsg);
            Assert.Contains("/capture/live/cam-01/", live.Result.ImgUrl);
            Assert.StartsWith("capture-", live.Result.TaskId);

            // The playback time is URL-encoded in the image path: the space becomes %20 and each
            // colon %3A.
            var playback = await SdkClient.Video.CapturePlaybackAsync("p-100", "cam-01", "2024-05-06 08:00:00");
            Assert.EndsWith("/capture/playback/cam-01/2024-05-06%2008%3A00%3A00.jpg", playback.Result.ImgUrl);
            // Each capture gets its own task id.
            Assert.NotEqual(live.Result.TaskId, playback.Result.TaskId);
        }

        [Fact]
        public async Task Client_surface_message_and_video_twins()
        {
            StartClient();
            Assert.Equal("Yard motion", Assert.Single((await Client.Message.GetAlarmConfigListAsync("p-200")).Result).AlarmCfgName);
            await Client.Message.SetMessagePushConfigAsync(new MessagePushConfig { ServerUrl = "http://receiver.local/c" });
            // Two sets in a row must leave only the later URL.
            await Client.Message.SetMessagePushConfigAsync(new MessagePushConfig { ServerUrl = "http://receiver.local/d" });
            Assert.Equal("http://receiver.local/d", (await Client.Message.GetMessagePushConfigAsync()).Result.ServerUrl);

            Assert.Contains("/relay/main/cam-01?", (await Client.Video.GetStreamUrlAsync("cam-01", "main", "web", "uuid02", "")).Result.SdkStreamUrl);
            Assert.Equal(new[] { "20231230" }, Assert.Single((await Client.Video.GetVideoDateOfYearAsync("cam-01", 2023)).Result).Dates);
            // From the second page on, each page keeps the first one's width of 100.
            Assert.Equal(100, (await Client.Video.GetVideoOfDayAsync("cam-01", "2024-05-06", 50, 149)).Result.Videos.Length);
            // Unlike SdkClient, which returns an error result for a failed day search, the older
            // Client throws. ThrowsAsync matches the exact type Exception, not a subclass.
            await Assert.ThrowsAsync<Exception>(() => Client.Video.GetVideoOfDayAsync("cam-99", "2024-05-06", 0, 99));
            Assert.Contains("/capture/live/cam-01/", (await Client.Video.CaptureAsync("p-100", "cam-01")).Result.ImgUrl);
        }

        [Fact]
        public async Task Uploading_a_missing_voice_file_throws()
        {
            // The missing local file surfaces as FileNotFoundException, not as an error result.
            await Assert.ThrowsAsync<FileNotFoundException>(() => SdkClient.Voice.UploadVoiceAsync("p-100", "client01", "x.wav", "/no/such/file.wav"));
        }

        [Fact]
        public async Task A_failed_day_search_returns_its_code_and_message_only()
        {
            // A speaker cannot run this search. The error code comes back with Msg equal to the
            // enum member's name and Result null.
            var res = await SdkClient.Video.GetVideoOfDayAsync("spk-01", "20240506", 0, 99);
            Assert.Equal((SdkResultCodeEnums.不存在支持该操作的设备, "不存在支持该操作的设备"), (res.Error_code, res.Msg));
            Assert.Null(res.Result);
        }
    }
}
