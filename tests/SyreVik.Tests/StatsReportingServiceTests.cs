/*
 * Runs SendStatsAsync against a local HttpListener on a free loopback port, so the test sees the
 * request exactly as sent. The settings file in a FakeFileUtility supplies the URL and the
 * credentials. The body is compared with the values from the same WindowsVersionUtility that the
 * service uses.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;
using SyreVik.Config;
using SyreVik.Services;
using SyreVik.Utility;
using Xunit;

namespace SyreVik.Tests
{
    public class StatsReportingServiceTests
    {
        private readonly WindowsVersionUtility versions = new();
        /// <summary>
        /// Each test instance picks its own port, so the tests do not share a listener prefix.
        /// </summary>
        private readonly string statsUrl = $"http://127.0.0.1:{FreePort()}/stats/";

        private StatsReportingService CreateService()
        {
            var files = new FakeFileUtility();
            files.Files[FakeFileUtility.SettingsFile] = $$"""{ "statsUrl": "{{statsUrl}}", "statsUsername": "kiosk", "statsPassword": "secret" }""";
            return new StatsReportingService(new AppSettings(files, new FakeDebugUtility(false), null), versions);
        }

        [Fact]
        public async Task ReportArrivesWithBasicAuthAndOsFieldsAndAFailedStatusIsNotThrown()
        {
            using var listener = new HttpListener();
            listener.Prefixes.Add(statsUrl);
            listener.Start();

            // Not awaited yet, because the send waits for a response that the listener writes only
            // after it has read the request.
            Task send = CreateService().SendStatsAsync();
            HttpListenerContext context = await listener.GetContextAsync();
            string body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
            // A 500 makes EnsureSuccessStatusCode throw; the await on send below completing shows
            // that the service swallows that exception.
            context.Response.StatusCode = 500;
            context.Response.Close();
            await send;

            Assert.Equal("POST", context.Request.HttpMethod);
            Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("kiosk:secret")), context.Request.Headers["Authorization"]);
            JObject report = JObject.Parse(body);
            Assert.Equal(versions.GetVersionString(), (string?)report["osVersion"]);
            Assert.Equal(versions.GetVersionNumber(), (string?)report["osVersionNumber"]);
            Assert.Equal(versions.GetArchitecture(), (string?)report["architecture"]);
        }

        [Fact]
        public async Task SendWithNothingListeningCompletes()
        {
            // Nothing listens on the port, so the connection fails and the send must still
            // complete without throwing.
            await CreateService().SendStatsAsync();
        }

        private static int FreePort()
        {
            // Port 0 lets the operating system choose a port; it is released again before any
            // listener claims it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
