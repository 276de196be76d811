/*
 * Runs SdkClient.Broadcast calls against the local platform program and checks each reply's
 * Result, Msg, Error_code or FailList against the seeded tasks, audios and devices. Batch calls
 * return a uuid that AwaitExecuteProgressCompletedAsync polls; the platform reports status 1 on a
 * batch's first poll, then 0, or -1 when every item failed. Upload tests first choose the object
 * store address through COSXML_ENDPOINT. Some tests reboot speakers before a run and then expect
 * those speakers to be reported as failed.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PELVAVIO.TPLINK.SDK;
using PELVAVIO.TPLINK.SDK.Models.Request;
using Xunit;
using Broadcast = PELVAVIO.TPLINK.SDK.SdkClient.Broadcast;

namespace Sdk.Tests
{
    /// <summary>
    /// SdkClient.Broadcast: tasks, the audio library, task audio and devices, speakers, union
    /// devices and alarm union tasks.
    /// </summary>
    public class BroadcastJobTests : PlatformTest
    {
        /// <summary>
        /// The project id passed to each project-scoped call in these tests.
        /// </summary>
        private const string P = "p-100";

        /// <summary>
        /// Reduces the audio list to its names, in list order, so assertions can compare plain
        /// arrays; pass only the filter a test needs.
        /// </summary>
        private static async Task<string[]> AudioNames(string taskId = "", TaskTypeEnums? taskType = null, string keyword = "") =>
            (await Broadcast.GetAudioListAsync(P, taskId: taskId, taskType: taskType, keyword: keyword)).Result.List.Select(a => a.AudioName).ToArray();

        /// <summary>
        /// Sets a process-wide environment variable, so every upload test sets it before uploading.
        /// The platform accepts a PUT only under /cos/ with a granted token, and answers 404 for
        /// any other non-POST path.
        /// </summary>
        private void UseStore(string endpoint) => Environment.SetEnvironmentVariable("COSXML_ENDPOINT", endpoint);

        [Fact]
        public async Task Task_lists_filter_and_page()
        {
            // Local helper that returns only the task ids of one page of timed tasks, so each
            // filter below reads as a single expected array.
            async Task<string[]> Timed(string region = "", string status = "", string keyword = "", int page = 1, int size = 20) =>
                (await Broadcast.GetTimedTaskListAsync(P, region, status, keyword, page, size)).Result.List.Select(t => t.TaskId).ToArray();
            // Without filters both timed tasks come back; each filter below narrows that list to a
            // single task.
            Assert.Equal(new[] { "t-1", "t-4" }, await Timed());
            Assert.Equal(new[] { "t-4" }, await Timed(region: "1002"));
            Assert.Equal(new[] { "t-4" }, await Timed(status: "1"));
            // The keyword is upper-case but still finds t-1, so the match ignores case.
            Assert.Equal(new[] { "t-1" }, await Timed(keyword: "BELL"));
            // With one task per page, page 2 skips the first task (t-1) and holds only the second
            // (t-4).
            Assert.Equal(new[] { "t-4" }, await Timed(page: 2, size: 1));

            var immediate = Assert.Single((await Broadcast.GetImmediateTaskListAsync(P)).Result.List);
            // Checks the immediate task's counts; its two devices matter again in the progress
            // tests, which expect a total of 2.
            Assert.Equal(("t-2", 2, 1, 45), (immediate.TaskId, immediate.DevNum, immediate.AudioNum, immediate.Duration));
            Assert.Equal("Live talk", Assert.Single((await Broadcast.GetSpeakTaskListAsync(P)).Result.List).TaskName);
        }

        [Fact]
        public async Task Tasks_are_added_edited_and_deleted()
        {
            var setting = new TaskEditParam { ProjectId = P, TaskType = TaskTypeEnums.TIMED_TASK, Volume = 90, ExecutePoint = "12:00:00" };
            // Region 1001 shows up in the listed task as "Building A", so the list resolves the
            // region name.
            var added = await Broadcast.AddTaskAsync(P, TaskTypeEnums.TIMED_TASK, "1001", "Lunch", setting);
            var taskId = added.Result.TaskId;
            var task = (await Broadcast.GetTimedTaskListAsync(P, keyword: "Lunch")).Result.List.Single();
            Assert.Equal((taskId, 90, "12:00:00", "Building A"), (task.TaskId, task.Volume, task.ExecutePoint, task.RegionName));

            // The edit sends only Volume besides the ids, and the read-back expects 40.
            Assert.True((await Broadcast.EditTaskAsync(new TaskEditParam { ProjectId = P, TaskId = taskId, TaskType = TaskTypeEnums.TIMED_TASK, Volume = 40 })).IsSuccess);
            Assert.Equal(40, (await Broadcast.GetTimedTaskListAsync(P, keyword: "Lunch")).Result.List.Single().Volume);

            Assert.True((await Broadcast.DeleteTaskAsync(P, TaskTypeEnums.TIMED_TASK, new[] { taskId })).IsSuccess);
            Assert.Empty((await Broadcast.GetTimedTaskListAsync(P, keyword: "Lunch")).Result.List);
        }

        [Fact]
        public async Task Audio_upload_goes_to_the_store_and_into_the_library()
        {
            UseStore(Option.BaseUrl + "/cos");
            // The two files are expected to end up with durations 3 and 4, ordered by name.
            var wav = TempWav("chime.wav", 8000, 1, 48000);
            var mp3 = Path.Combine(Path.GetTempPath(), "jingle.mp3");
            File.WriteAllBytes(mp3, Enumerable.Range(0, 64000).Select(i => (byte)i).ToArray());

            // Both files go into group g-1; the Where below ignores any other audio already in
            // that group.
            var res = await Broadcast.UploadAudioAsync(P, new[] { wav, mp3 }, "g-1");
            Assert.True(res.IsSuccess, res.FormatMsg);
            var audios = (await Broadcast.GetAudioListAsync(P, groupId: "g-1")).Result.List;
            Assert.Equal(new[] { 3L, 4L }, audios.Where(a => a.AudioName is "chime.wav" or "jingle.mp3").OrderBy(a => a.AudioName).Select(a => a.Duration));
        }

        [Fact]
        public async Task Text_to_speech_saves_a_named_audio()
        {
            var res = await Broadcast.TextToSpeechAsync(P, "Please keep the exits clear", "exits", "g-2");
            Assert.True(res.IsSuccess, res.FormatMsg);
            var audio = (await Broadcast.GetAudioListAsync(P, keyword: "exits")).Result.List.Single();
            // The saved audio is expected to have a duration of 7 for this sentence.
            Assert.Equal(7, audio.Duration);

            // Whitespace-only text fails with a message that contains the enum name. An empty
            // audio name fails with the illegal-parameter code instead.
            var empty = await Broadcast.TextToSpeechAsync(P, " ", "nothing");
            Assert.Contains(nameof(SdkResultCodeEnums.文字转语音文本不合法), empty.Msg);
            Assert.Equal(SdkResultCodeEnums.非法参数, (await Broadcast.TextToSpeechAsync(P, "No name", "")).Error_code);
        }

        [Fact]
        public async Task Audio_library_filters_renames_and_deletes()
        {
            Assert.Equal(new[] { "evacuation.wav", "bell.mp3" }, (await Broadcast.GetAudioListAsync(P, groupId: "g-2")).Result.List.Select(a => a.AudioName));
            // The upload-time range is passed as strings, and only a-2 falls inside it.
            var since = (await Broadcast.GetAudioListAsync(P, uploadTimeStart: "1710000000000", uploadTimeEnd: "1711000000000")).Result.List;
            Assert.Equal("a-2", Assert.Single(since).AudioId);
            // t-4 holds a-1 and a-3 (see the task audio test), which here are bell.mp3 and
            // music.mp3.
            Assert.Equal(new[] { "music.mp3", "bell.mp3" }, await AudioNames(taskId: "t-4"));
            var page = (await Broadcast.GetAudioListAsync(P, page: 2, pageSize: 2)).Result;
            // Page 2 of size 2 over 3 audios holds only the third, bell.mp3, while Total still
            // counts all 3.
            Assert.Equal((3, "bell.mp3", 2), (page.Total, page.List.Single().AudioName, page.List.Single().UsedNum));

            // a-3 is music.mp3; after the rename, its URL ends with the id and then the new name.
            Assert.True((await Broadcast.RenameAudioAsync(P, "a-3", "theme.mp3")).IsSuccess);
            Assert.Equal(new[] { "theme.mp3" }, await AudioNames(keyword: "theme"));
            Assert.EndsWith("/a-3/theme.mp3", (await Broadcast.GetAudioUrlAsync(P, "a-3")).Result.Url);

            Assert.True((await Broadcast.DeleteAudioAsync(P, new[] { "a-3" })).IsSuccess);
            // Deleting a-3 also removes it from t-4, so only bell.mp3 is left.
            Assert.Equal(new[] { "bell.mp3" }, await AudioNames(taskId: "t-4"));
        }

        [Fact]
        public async Task Progress_is_awaited_and_its_fail_list_copied()
        {
            // Rebooting spk-02 makes it the one failed device of t-2's run, which has two devices.
            await SdkClient.Device.RebootListAsync("spk-02");
            var run = await Broadcast.ExecuteImmediateTaskAsync(P, new[] { "t-2" });
            var progress = await Broadcast.AwaitExecuteProgressCompletedAsync(P, run.Result.Uuid, BatchProgressTypeEnums.PROGRESS_PROCESS_TASK);
            // The first poll reports status 1; the await keeps polling until it gets 0, with 2
            // items: 1 succeeded and 1 failed.
            Assert.Equal((0, 2, 1, 1), (progress.Result.Status, progress.Result.TotalNum, progress.Result.SuccessNum, progress.Result.FailNum));
            Assert.Equal("spk-02", Assert.Single(progress.FailList).Value<string>("devInfoId"));
            // An unknown uuid is refused with the invalid-id code, not with a timeout.
            Assert.Equal(SdkResultCodeEnums.无效ID, (await Broadcast.AwaitExecuteProgressCompletedAsync(P, "no-such-batch", BatchProgressTypeEnums.PROGRESS_PROCESS_TASK)).Error_code);
        }

        [Fact]
        public async Task Task_audio_is_replaced_through_the_merge_batch()
        {
            var list = (await Broadcast.GetTaskAudioListAsync(P, "t-4")).Result;
            // The expected total is the sum of the two sizes, 196000 + 2880000 = 3076000.
            Assert.Equal(196000 + 2880000, list.TotalSize);
            Assert.Equal(new[] { "a-1", "a-3" }, list.AudioList.Select(a => a.AudioId));
            // Setting a-2 on both tasks replaces their lists: each task then holds only a-2, not
            // a-2 added to its old audios.
            var set = await Broadcast.SetTaskAudioListAsync(P, new[] { "t-1", "t-4" }, TaskTypeEnums.TIMED_TASK, new[] { "a-2" });
            Assert.False(string.IsNullOrEmpty(set.Result.Uuid));
            Assert.Equal("a-2", Assert.Single((await Broadcast.GetTaskAudioListAsync(P, "t-1")).Result.AudioList).AudioId);
            Assert.Equal("a-2", Assert.Single((await Broadcast.GetTaskAudioListAsync(P, "t-4")).Result.AudioList).AudioId);
            Assert.Equal(SdkResultCodeEnums.无效ID, (await Broadcast.SetTaskAudioListAsync(P, new[] { "t-9" }, TaskTypeEnums.TIMED_TASK, new[] { "a-2" })).Error_code);
        }

        [Fact]
        public async Task Task_devices_are_added_and_deleted()
        {
            // The keyword "floor" finds spk-02, whose region is Floor 1.
            var devices = (await Broadcast.GetTaskDeviceListAsync(P, "t-2", keyword: "floor")).Result;
            Assert.Equal(("spk-02", "Floor 1"), (devices.List.Single().DevInfoId, devices.List.Single().RegionName));

            // A mixed add succeeds in part: spk-01 joins, and cam-01 is refused as a non-broadcast
            // device, named by its device name in Msg and by its id in FailList.
            var added = await Broadcast.AddDevicesToTaskAsync(P, "t-4", TaskTypeEnums.TIMED_TASK, new[] { "spk-01", "cam-01" });
            Assert.Equal("失败:[Gate Camera]非广播设备", added.Msg);
            Assert.Equal("cam-01", Assert.Single(added.FailList).Value<string>("devInfoId"));
            var map = (await Broadcast.GetTaskDeviceListAsync(P, "t-4")).Result.List.Single();
            Assert.Equal(("spk-01", 1), (map.DevInfoId, map.RelateTimedTaskNumStatus));

            // Devices are removed by the map id from the task device list, not by the device id.
            Assert.True((await Broadcast.DeleteDevicesFromTaskAsync(P, "t-4", new[] { map.MapId })).IsSuccess);
            Assert.Equal(0, (await Broadcast.GetTaskDeviceListAsync(P, "t-4")).Result.Total);
        }

        [Fact]
        public async Task Tasks_run_by_type()
        {
            Assert.True((await Broadcast.ExecuteImmediateTaskAsync(P, new[] { "t-2" })).IsSuccess);
            Assert.Equal(1, (await Broadcast.GetImmediateTaskListAsync(P)).Result.List.Single().Status);

            var speak = await Broadcast.ExecuteSpeakTaskAsync(P, new[] { "t-3" }, protocol: "rtmp");
            // The push URL takes the requested protocol, the platform's own host and port, and the
            // speak task's id.
            Assert.Matches("^rtmp://127.0.0.1:[0-9]+/broadcast/speak/t-3$", speak.Result.PushUrl);

            Assert.True((await Broadcast.ExecuteTaskAsync(P, new[] { "t-4" }, TaskTypeEnums.TIMED_TASK, 1)).IsSuccess);
            Assert.Equal(1, (await Broadcast.GetTimedTaskListAsync(P, keyword: "closing")).Result.List.Single().Status);
            // Action 0 stops a task: the immediate task's status goes back to 0, and a batch uuid
            // is still returned.
            var stopped = await Broadcast.ExecuteTaskAsync(P, new[] { "t-2" }, TaskTypeEnums.IMMEDIATE_TASK, 0);
            Assert.False(string.IsNullOrEmpty(stopped.Result.Uuid));
            Assert.Equal(0, (await Broadcast.GetImmediateTaskListAsync(P)).Result.List.Single().Status);
            // For a speak task, ExecuteTaskAsync returns a push URL in the same way as
            // ExecuteSpeakTaskAsync.
            Assert.NotNull((await Broadcast.ExecuteTaskAsync(P, new[] { "t-3" }, TaskTypeEnums.SPEAK_TASK, 1)).Result.PushUrl);

            var withList = await Broadcast.ExecuteTaskWithDevListAsync(P, new[] { new TaskWithDevListParam { TaskId = "t-2", DevList = new[] { "spk-01" } } });
            Assert.True(withList.IsSuccess, withList.FormatMsg);
            var missing = await Broadcast.ExecuteTaskWithDevListAsync(P, new[] { new TaskWithDevListParam { TaskId = "t-9", DevList = new[] { "spk-01" } } });
            // An unknown task in a device-list run is reported in Msg with the task id; this
            // assertion checks only Msg.
            Assert.Equal("任务[t-9]执行失败", missing.Msg);

            // A run of an unknown task returns the platform's error.
            Assert.Equal(SdkResultCodeEnums.无效ID, (await Broadcast.ExecuteImmediateTaskAsync(P, new[] { "t-9" })).Error_code);
            Assert.Equal(SdkResultCodeEnums.无效ID, (await Broadcast.ExecuteSpeakTaskAsync(P, new[] { "t-9" })).Error_code);
            Assert.Equal(SdkResultCodeEnums.无效ID, (await Broadcast.ExecuteTaskAsync(P, new[] { "t-9" }, TaskTypeEnums.IMMEDIATE_TASK, 1)).Error_code);
            Assert.Equal(SdkResultCodeEnums.无效ID, (await Broadcast.ExecuteTaskAsync(P, new[] { "t-9" }, TaskTypeEnums.SPEAK_TASK, 1)).Error_code);
        }

        [Fact]
        public async Task Speakers_are_found_set_synced_and_tried()
        {
            var speakers = (await Broadcast.GetDeviceInRegionByTypeAsync("1001")).Result;
            // Both speakers of region 1001 are listed; only spk-01 is marked as having a union.
            Assert.Equal(new[] { ("spk-01", true), ("spk-02", false) }, speakers.Select(s => (s.DevInfoId, s.DevUnion)));

            var syncId = (await Broadcast.SetSpeakerInfoAsync(new[] { "spk-01" }, 30, 1, true)).Result;
            // The sync id is polled: the first poll reports 50 percent, the second 100 with the
            // device listed.
            Assert.Equal(50, (await Broadcast.SyncSetSpeakerInAsync(syncId)).Result.Percent);
            var synced = (await Broadcast.SyncSetSpeakerInAsync(syncId)).Result;
            Assert.Equal((100, "spk-01"), (synced.Percent, synced.List.Single().DeviceIndex));
            // Setting both speakers fails where setting spk-01 alone succeeded.
            Assert.False((await Broadcast.SetSpeakerInfoAsync(new[] { "spk-01", "spk-02" }, 30, 1, true)).IsSuccess);

            await SdkClient.Device.RebootListAsync("spk-02");
            // The rebooting spk-02 is dropped, so only spk-01 plays.
            Assert.Equal("spk-01", (await Broadcast.TryPlayAsync(new[] { "spk-01", "spk-02" })).Result.List.Single().DeviceIndex);
        }

        [Fact]
        public async Task Union_devices_are_added_and_deleted()
        {
            Assert.Equal("cam-01", (await Broadcast.GetUnionDeviceListAsync(P, "spk-01")).Result.DevUnionList.Single().DevInfoId);
            // cam-02 is added, while sol-01 is refused and named in FailList.
            var added = await Broadcast.AddUnionDeviceAsync(P, "spk-01", new[] { "cam-02", "sol-01" });
            Assert.Equal("sol-01", Assert.Single(added.FailList).Value<string>("devInfoId"));
            // union-a is removed by its union id, which leaves only cam-02 with priority 2.
            Assert.True((await Broadcast.DeleteUnionDeviceAsync(P, "spk-01", new[] { "union-a" })).IsSuccess);
            var left = (await Broadcast.GetUnionDeviceListAsync(P, "spk-01")).Result.DevUnionList.Single();
            Assert.Equal(("cam-02", 2, "Lobby Camera"), (left.DevInfoId, left.Priority, left.DevName));
        }

        [Fact]
        public async Task Alarm_union_tasks_get_their_audio()
        {
            var events = await Broadcast.GetSupportedAlarmEventsAsync(P, new[] { "cam-01" });
            // cam-01 supports alarm types 0, 1 and 3; the task below uses type 0.
            Assert.Equal(new[] { 0, 1, 3 }, events.Result.DevSupportVo.Single().List.Select(e => e.AlarmType));

            var param = new DeviceUnionAlarmTaskParam { DevInfoId = "cam-01", AlarmType = 0, LoopType = TimedTaskLoopTypeEnums.LOOP_TYPE_FIXED_TIME, LoopTypeParam = 2 };
            // The add returns a batch result at once: status 0 and one success.
            var added = await Broadcast.AddUnionTaskAsync(P, new[] { param }, "a-3");
            Assert.Equal((0, 1), (added.Result.Status, added.Result.SuccessNum));
            Assert.Equal(new[] { "music.mp3" }, await AudioNames(taskType: TaskTypeEnums.UNION_TASK));

            // t-5's audio becomes a-2, so the union audio list gains evacuation.wav after
            // music.mp3.
            var set = await Broadcast.SetUnionTaskAudioAsync(P, new[] { "t-5" }, "a-2");
            Assert.Equal(1, set.Result.SuccessNum);
            Assert.Equal(new[] { "music.mp3", "evacuation.wav" }, await AudioNames(taskType: TaskTypeEnums.UNION_TASK));

            // Deleting cam-01's alarm type 0 audio removes music.mp3 and leaves only t-5's
            // evacuation.wav.
            var deleted = await Broadcast.DeleteUnionTaskAudioAsync(P, new[] { new DeviceUnionTaskAudioParam { DevInfoId = "cam-01", AlarmType = 0 } });
            Assert.Equal((0, 1), (deleted.Result.Status, deleted.Result.SuccessNum));
            Assert.Equal(new[] { "evacuation.wav" }, await AudioNames(taskType: TaskTypeEnums.UNION_TASK));
        }

        [Fact]
        public async Task An_upload_whose_check_fails_sends_nothing_and_returns_the_fail_list()
        {
            UseStore(Option.BaseUrl + "/cos");
            var notes = Path.Combine(Path.GetTempPath(), "notes.txt");
            File.WriteAllText(notes, "not audio");
            // The valid wav is not stored either: when any file fails the check, nothing is
            // uploaded and only notes.txt is named in FailList.
            var res = await Broadcast.UploadAudioAsync(P, new[] { TempWav("ok.wav", 8000, 1, 800), notes });
            Assert.Equal("notes.txt", Assert.Single(res.FailList).Value<string>("name"));
            // Total 3 is the library's size before any upload, so neither file was added.
            Assert.Equal(3, (await Broadcast.GetAudioListAsync(P)).Result.Total);
        }

        [Fact]
        public async Task An_upload_that_the_store_refuses_fails()
        {
            // PUTs to this path get 404 from the platform, so the store step fails.
            UseStore(Option.BaseUrl + "/not-the-store");
            var res = await Broadcast.UploadAudioAsync(P, new[] { TempWav("refused.wav", 8000, 1, 800) });
            Assert.Equal((SdkResultCodeEnums.通用错误, "上传失败(或部分)"), (res.Error_code, res.Msg));
            Assert.Equal(3, (await Broadcast.GetAudioListAsync(P)).Result.Total);
        }

        [Fact]
        public async Task A_task_run_whose_batch_fails_returns_its_negative_status()
        {
            // With both of t-2's speakers rebooting, failNum 2 equals totalNum 2, so the batch
            // reports -1.
            await SdkClient.Device.RebootListAsync("spk-01", "spk-02");
            var run = await Broadcast.ExecuteImmediateTaskAsync(P, new[] { "t-2" });
            var progress = await Broadcast.AwaitExecuteProgressCompletedAsync(P, run.Result.Uuid, BatchProgressTypeEnums.PROGRESS_PROCESS_TASK);
            Assert.Equal((-1, 2), (progress.Result.Status, progress.Result.FailNum));
            // The batch's fail list (both speakers) is not copied onto the result.
            Assert.Empty(progress.FailList);
        }
    }
}
