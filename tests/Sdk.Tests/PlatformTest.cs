using System;
using System.Net.Http;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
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

        public void Dispose()
        {
            App.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }
}
