using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PELVAVIO.TPLINK.SDK;
using Platform;
using Xunit;

// SdkClient and Client keep their option in static fields, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sdk.Tests
{
    /// <summary>
    /// Each test gets a fresh platform stand-in on a free loopback port, seeded anew, and starts
    /// SdkClient against it with the stand-in's settings, as a program would.
    /// </summary>
    public abstract class PlatformTest : IDisposable
    {
        protected readonly WebApplication App;
        protected readonly SdkOption Option;

        protected PlatformTest()
        {
            (App, var url) = Platform.Platform.Start(0);
            var settings = PlatformSettings.Load(AppContext.BaseDirectory);
            Option = new SdkOption
            {
                BaseUrl = url,
                AK = settings.AccessKey,
                SK = settings.SecretKey,
                EnterpriseId = settings.EnterpriseId,
                TerminalId = settings.TerminalId,
                ProjectId = "p-100",
            };
            SdkClient.Init(Option);
        }

        /// <summary>
        /// Starts the older Client surface as its caller does, handing in the factory and option.
        /// </summary>
        protected void StartClient()
        {
            Client.httpClientFactory = new ServiceCollection().AddHttpClient().BuildServiceProvider().GetRequiredService<IHttpClientFactory>();
            Client.option = Option;
        }

        /// <summary>
        /// Reads parts of a device module through the passthrough get, which SdkClient offers for
        /// some modules only; the call is signed with the SDK's own Common.GenSignData.
        /// </summary>
        protected async Task<JObject> PassthroughGetAsync(string deviceIndex, string module, params string[] names)
        {
            const string path = "/tums/devConfig/v1/passthrough";
            var body = new { deviceIndex, paramInfo = new Dictionary<string, object> { ["method"] = "get", [module] = new { name = names } } };
            using var client = new HttpClient { BaseAddress = new Uri(Option.BaseUrl) };
            client.DefaultRequestHeaders.Add("X-Authorization", Common.GenSignData(path, Option, body));
            var res = await client.PostAsync(path, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"));
            return (JObject)JObject.Parse(await res.Content.ReadAsStringAsync())["result"]["responseData"][module];
        }

        /// <summary>
        /// Writes a WAV file of silence (16-bit PCM) and returns its path.
        /// </summary>
        protected static string TempWav(string name, int sampleRate, short channels, int dataLength)
        {
            var path = Path.Combine(Path.GetTempPath(), name);
            using var writer = new BinaryWriter(File.Create(path));
            writer.Write(Encoding.ASCII.GetBytes("RIFF"));
            writer.Write(36 + dataLength);
            writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            writer.Write(16);
            writer.Write((short)1);
            writer.Write(channels);
            writer.Write(sampleRate);
            writer.Write(sampleRate * channels * 2);
            writer.Write((short)(channels * 2));
            writer.Write((short)16);
            writer.Write(Encoding.ASCII.GetBytes("data"));
            writer.Write(dataLength);
            writer.Write(new byte[dataLength]);
            return path;
        }

        public void Dispose()
        {
            App.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }
}
