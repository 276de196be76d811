/*
 * Tests the live streaming calls of SdkClient.Live, which act on the project in the option
 * (p-100), and the access token cache those calls rely on. The constructor removes the App_Data
 * folder, so every test starts with no token file on disk. CacheFile then finds the single file
 * that a token request writes. CacheToken plants a token inside the SDK through reflection, which
 * lets tests present a forged or expired token without asking the platform.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using PELVAVIO.TPLINK.SDK;
using PELVAVIO.TPLINK.SDK.Models.Request.Live;
using PELVAVIO.TPLINK.SDK.Models.Response.Enterprise;
using Xunit;
using Live = PELVAVIO.TPLINK.SDK.SdkClient.Live;

namespace Sdk.Tests
{
    /// <summary>
    /// SdkClient.Live on option.ProjectId, and the access token cache that its token calls use.
    /// </summary>
    public class LiveJobTests : PlatformTest
    {
        private static readonly string CacheDir = Path.Combine(AppContext.BaseDirectory, "App_Data");

        public LiveJobTests()
        {
            // The base constructor has already called SdkClient.Init, so the folder is removed
            // after Init but before the test body. The delete is recursive because the cache file
            // may sit in a subfolder.
            if (Directory.Exists(CacheDir))
            {
                Directory.Delete(CacheDir, true);
            }
        }

        /// <summary>
        /// Searches subfolders too, and Single throws unless exactly one access_token.json exists.
        /// </summary>
        private static string CacheFile() => Directory.GetFiles(CacheDir, "access_token.json", SearchOption.AllDirectories).Single();

        /// <summary>
        /// Writes a token into the cache through AccessTokenService's own setter.
        /// </summary>
        private static void CacheToken(AccessTokenInfo token)
        {
            // The provider sits in a non-public static field. If that field or the service type
            // name changes, GetField or GetType returns null and the next member access throws
            // NullReferenceException.
            var provider = (IServiceProvider)typeof(SdkClient).GetField("ServiceProvider", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var type = typeof(SdkClient).Assembly.GetType(typeof(SdkClient).Namespace + ".Services.AccessTokenService");
            type.GetProperty("AccessTokenInfo").SetValue(provider.GetService(type), token);
        }

        [Fact]
        public async Task Live_status_and_data_go_with_an_issued_token()
        {
            // With an issued token, the status call answers success with no result body.
            var status = await Live.GetLiveStatusAsync();
            Assert.Equal((true, "success"), (status.IsSuccess, status.Msg));
            Assert.Null(status.Result);
            Assert.Equal("success", (await Live.GetLiveDataAsync()).Msg);

            // The forged token expires an hour from now, so the SDK treats it as valid and sends
            // it. The platform answers with the message Token过期或不存在 while IsSuccess stays true, so
            // the refusal shows only in Msg.
            CacheToken(new AccessTokenInfo { AccessToken = "forged", ExpireTime = Common.GetUnixTimestamp() + 3600 });
            var refused = await Live.GetLiveDataAsync();
            Assert.Equal((true, "Token过期或不存在"), (refused.IsSuccess, refused.Msg));
        }

        [Fact]
        public async Task Live_lists_filter_and_page()
        {
            var lives = (await Live.GetLiveListAsync()).Result;
            // The default order is nvr-01 then cam-01, which the page check below relies on.
            Assert.Equal(new[] { "nvr-01", "cam-01" }, lives.List.Select(d => d.DevId));
            // The upper-case keyword GATE still finds cam-01, so keyword matching ignores case.
            var gate = (await Live.GetLiveListAsync("GATE")).Result.List.Single();
            Assert.Equal((1, 42L, "hls/DID-CAM-01/av"), (gate.LiveStatus, gate.VisitTimes, gate.HlsId));
            // Page 2 of size 1 holds the second device, while Total counts every match rather than
            // the page.
            var page = (await Live.GetLiveListAsync(page: 2, pageSize: 1)).Result;
            Assert.Equal((2, "cam-01"), (page.Total, page.List.Single().DevId));

            // cam-02 is the one device not live that matches lobby; gate finds nothing here
            // because cam-01 is already live.
            var notLive = (await Live.GetNotLiveListAsync("lobby")).Result.List.Single();
            Assert.Equal(("cam-02", true), (notLive.DevId, notLive.IsAnnualProduct));
            Assert.Empty((await Live.GetNotLiveListAsync("gate")).Result.List);
        }

        [Fact]
        public async Task Lives_open_start_and_suspend()
        {
            // The H5 URL carries the key returned by the same open call.
            var opened = (await Live.OpenLiveAsync(new[] { "nvr-01" })).Result;
            var vo = opened.LiveVos.Single();
            Assert.EndsWith("/live/h5/nvr-01?key=" + opened.Key, vo.H5Url);
            Assert.EndsWith("/live/nvr-01/hd.m3u8", vo.PreviewHdUrl);
            Assert.True((await Live.StarLiveAsync(new[] { "nvr-01" })).IsSuccess);

            // Suspension returns the ids it suspended; afterwards the list shows nvr-01 live (1)
            // and cam-01 not (0).
            Assert.Equal(new[] { "cam-01" }, (await Live.SuspendLiveAsync(new[] { "cam-01" })).Result);
            Assert.Equal(new[] { 1, 0 }, (await Live.GetLiveListAsync()).Result.List.Select(d => d.LiveStatus));
            // After cam-01 is opened with 0 as the second argument, starting it is refused and its
            // detail reports HtmlStatus 0.
            await Live.OpenLiveAsync(new[] { "cam-01" }, 0);
            Assert.False((await Live.StarLiveAsync(new[] { "cam-01" })).IsSuccess);

            var detail = (await Live.GetLiveDetailAsync("cam-01")).Result;
            Assert.Equal(("Gate Camera", "Gate live", 0), (detail.DevName, detail.LiveHtmlVo.Title, detail.HtmlStatus));
            Assert.EndsWith("/live/cam-01/main.m3u8", detail.MainUrl);
        }

        [Fact]
        public async Task Live_config_saves_days_as_a_mask_and_times_as_seconds()
        {
            // 周一 appears twice, but the expected mask 10 (2 + 8) has one bit per distinct day, so
            // the duplicate adds nothing and WeekDayList comes back without it.
            var days = new List<LiveWeekDays> { LiveWeekDays.周一, LiveWeekDays.周三, LiveWeekDays.周一 };
            // TimeSpans are stored as seconds of the day: 8:30 is 8 × 3600 + 30 × 60 = 30600, and
            // 17:45:30 is 63930.
            Assert.True((await Live.SaveLiveConfigAsync("nvr-01", days, new TimeSpan(8, 30, 0), new TimeSpan(17, 45, 30))).IsSuccess);
            var detail = (await Live.GetLiveDetailAsync("nvr-01")).Result;
            Assert.Equal((10, 30600L), (detail.WeekDays, detail.StartTime));
            Assert.Equal(new List<LiveWeekDays> { LiveWeekDays.周一, LiveWeekDays.周三 }, detail.WeekDayList);
            Assert.Equal((new TimeSpan(8, 30, 0), new TimeSpan(17, 45, 30)), (detail.StartTimeSpan, detail.EndTimeSpan));

            // The raw overload takes seconds and the mask directly: 3600 and 7200 read back as one
            // and two hours, and mask 1 maps to the single day 周日.
            Assert.True((await Live.SaveLiveConfigAsync(new LiveConfigParam { DevId = "cam-01", StartTime = 3600, EndTime = 7200, WeekDays = 1 })).IsSuccess);
            detail = (await Live.GetLiveDetailAsync("cam-01")).Result;
            Assert.Equal((TimeSpan.FromHours(1), TimeSpan.FromHours(2), LiveWeekDays.周日), (detail.StartTimeSpan, detail.EndTimeSpan, detail.WeekDayList.Single()));
        }

        [Fact]
        public void Missing_corrupted_and_expired_caches_get_a_new_token_written_encrypted()
        {
            // The first call creates the cache file that CacheFile locates. Each spoiler then
            // damages it in a different way: removed, garbage, empty, or holding a token that
            // expired ten seconds ago.
            var token = SdkClient.GetAccessToken();
            var file = CacheFile();
            var spoilers = new Action[]
            {
                () => File.Delete(file),
                () => File.WriteAllText(file, "not a cache"),
                () => File.WriteAllText(file, ""),
                () => CacheToken(new AccessTokenInfo { AccessToken = "old", ExpireTime = Common.GetUnixTimestamp() - 10 }),
            };
            foreach (var spoil in spoilers)
            {
                spoil();
                var spoiled = File.Exists(file) ? File.ReadAllText(file) : null;
                // Each spoiled state must make GetAccessToken fetch and write a new token rather
                // than fail.
                token = SdkClient.GetAccessToken();
                Assert.False(token.IsExpired);
                var cached = File.ReadAllText(file);
                Assert.NotEqual(spoiled, cached);
                // Neither the token nor the accessToken key may appear in the file, so the cache
                // cannot be stored as plain JSON.
                Assert.DoesNotContain(token.AccessToken, cached);
                Assert.DoesNotContain("accessToken", cached);
            }
        }

        [Fact]
        public void A_token_is_read_from_a_thread_whose_context_waits_for_it()
        {
            AccessTokenInfo token = null;
            // The thread installs a context whose Post drops every callback, like a UI thread
            // blocked on this call. GetAccessToken must finish without any continuation posted to
            // that context, or the thread hangs.
            var ui = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new BlockedThreadContext());
                token = SdkClient.GetAccessToken();
            }) { IsBackground = true };
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromSeconds(10)));
            Assert.False(token.IsExpired);
        }

        /// <summary>
        /// The context of a UI thread that is blocked: nothing posted to it runs while it waits.
        /// </summary>
        private class BlockedThreadContext : SynchronizationContext
        {
            /// <summary>
            /// Dropping the callback instead of running it is the whole point; Send is not
            /// overridden.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
            }
        }

        [Fact]
        public async Task A_cached_valid_token_is_reused_without_a_request()
        {
            var token = SdkClient.GetAccessToken();
            // With the platform stopped, any request would fail, so getting the same token back
            // proves it came from the cache.
            await App.StopAsync();
            Assert.Equal(token.AccessToken, SdkClient.GetAccessToken().AccessToken);
        }
    }
}
