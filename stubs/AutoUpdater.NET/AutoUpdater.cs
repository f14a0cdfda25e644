// Stand-in for the Autoupdater.NET library, which the registry does not serve. An updater
// downloads and installs programs and is not rebuilt: this one reads the feed, tells whether it
// names a newer version than the running program's, and downloads and installs nothing.
using System.Net.Http;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

namespace AutoUpdaterDotNET
{
    public static class AutoUpdater
    {
        private static readonly HttpClient httpClient = new();

        /// <summary>
        /// When set, a failed check and an up-to-date program are reported too.
        /// </summary>
        public static bool ReportErrors { get; set; }

        /// <summary>
        /// Checks in the background the feed at appCast: an item with a version and a download url.
        /// </summary>
        public static void Start(string appCast)
        {
            bool reportErrors = ReportErrors;
            Task.Run(async () =>
            {
                try
                {
                    XElement item = XDocument.Parse(await httpClient.GetStringAsync(appCast)).Descendants("item").First();
                    Version latest = Version.Parse((string)item.Element("version")!);
                    Version current = Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(0, 0);
                    if (latest > current)
                    {
                        MessageBox.Show($"Version {latest} is available at {(string?)item.Element("url")}. You are using version {current}.", "Update available");
                    }
                    else if (reportErrors)
                    {
                        MessageBox.Show($"You are using the latest version, {current}.", "No update available");
                    }
                }
                catch (Exception e) when (reportErrors)
                {
                    MessageBox.Show(e.Message, "Update check failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception)
                {
                    // An automatic check fails quietly.
                }
            });
        }
    }
}
