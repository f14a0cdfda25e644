/*
 * Builds the settings from three layers in rising priority. First comes an embedded JSON resource,
 * chosen by debug or release mode. Then comes an optional appSettings.json beside the executable.
 * Last comes the environment given on the command line. Each layer overrides only the keys it
 * supplies, so the file can change a single value and keep the built-in defaults for the rest.
 */
using SyreVik.Setup;
using SyreVik.Setup.CommandLineParser;
using SyreVik.Utility;
using Newtonsoft.Json;
using System.IO;

namespace SyreVik.Config
{
    public class AppSettings : AbstractConfig, IAppSettings
    {
        private const string fileName = "appSettings.json";

        public AppSettings(IFileUtility _fileUtility, IDebugUtility debugUtility, Options? commandLineArgs) : base(_fileUtility)
        {
            byte[] resource = debugUtility.IsDebug ? SyreVik.Properties.Resources.AppSettingsDev : SyreVik.Properties.Resources.AppSettingsProd;
            LoadFromResource(resource);

            // GetDirectoryName returns null for a root path, and in that case the file layer is
            // skipped.
            string? executableDirectory = Path.GetDirectoryName(fileUtility.GetExecutableFileName());
            if (executableDirectory != null)
            {
                string filePath = Path.Combine(executableDirectory, fileName);
                LoadFromFile(filePath);
            }

            // The command-line value is applied last so it beats both JSON sources. A null options
            // object or a null environment keeps the loaded value.
            if (commandLineArgs?.Environment != null)
            {
                Environment = commandLineArgs.Environment;
            }
        }

        /// <summary>
        /// These attribute names are the keys that both the resource and the file must use.
        /// </summary>
        [JsonProperty("environment")]
        public string? Environment { get; set; }
        [JsonProperty("protocol")]
        public string? Protocol { get; set; }
        [JsonProperty("baseUrl")]
        public string? BaseUrl { get; set; }
        [JsonProperty("sandboxUrl")]
        public string? SandboxUrl { get; set; }
        [JsonProperty("updateFeed")]
        public string? UpdateFeed { get; set; }
        [JsonProperty("statsUrl")]
        public string? StatsUrl { get; set; }
        [JsonProperty("statsUsername")]
        public string? StatsUsername { get; set; }
        [JsonProperty("statsPassword")]
        public string? StatsPassword { get; set; }
    }
}
