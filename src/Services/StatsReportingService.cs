using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SyreVik.Config;
using SyreVik.Utility;

namespace SyreVik.Services
{
    /// <summary>
    /// Posts the OS and program versions to the stats URL with basic authentication, at start and
    /// then every period.
    /// </summary>
    public class StatsReportingService : IStatsReportingService
    {
        private static readonly TimeSpan period = TimeSpan.FromHours(1);
        private static readonly HttpClient httpClient = new();

        private readonly IAppSettings appSettings;
        private readonly IWindowsVersionUtility windowsVersionUtility;
        // Held so that the timer is not collected while the program runs.
        private System.Threading.Timer? timer;

        public StatsReportingService(IAppSettings appSettings, IWindowsVersionUtility windowsVersionUtility)
        {
            this.appSettings = appSettings;
            this.windowsVersionUtility = windowsVersionUtility;
        }

        public void Start()
        {
            timer = new System.Threading.Timer(_ => _ = SendStatsAsync(), null, TimeSpan.Zero, period);
        }

        /// <summary>
        /// A failed send is dropped rather than thrown: thrown from a command or the timer, it
        /// would end the program. The next report follows on schedule.
        /// </summary>
        public async Task SendStatsAsync()
        {
            var report = new
            {
                osVersion = windowsVersionUtility.GetVersionString(),
                osVersionNumber = windowsVersionUtility.GetVersionNumber(),
                architecture = windowsVersionUtility.GetArchitecture(),
                appVersion = typeof(StatsReportingService).Assembly.GetName().Version?.ToString()
            };
            using var request = new HttpRequestMessage(HttpMethod.Post, appSettings.StatsUrl)
            {
                Content = new StringContent(JsonConvert.SerializeObject(report), Encoding.UTF8, "application/json")
            };
            string credentials = appSettings.StatsUsername + ":" + appSettings.StatsPassword;
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials)));

            try
            {
                using HttpResponseMessage response = await httpClient.SendAsync(request);
                response.EnsureSuccessStatusCode();
            }
            catch (HttpRequestException)
            {
            }
            catch (TaskCanceledException)
            {
            }
        }
    }
}
