/*
 * In-memory test doubles for the file, debug, frame and browser interfaces. The file fake keeps
 * its files in a dictionary keyed by path, and the browser fake records each call for the tests to
 * assert on.
 */
using CefSharp;
using SyreVik.Utility;

namespace SyreVik.Tests
{
    internal class FakeFileUtility : IFileUtility
    {
        /// <summary>
        /// SettingsFile is in the same folder as ExecutableFile; tests store settings text under
        /// this key.
        /// </summary>
        public static readonly string ExecutableFile = Path.Combine("kiosk", "SyreVik.exe");
        public static readonly string SettingsFile = Path.Combine("kiosk", "appSettings.json");

        public Dictionary<string, string> Files { get; } = new();

        /// <summary>
        /// Reading a path that was never written throws KeyNotFoundException, and Exists is true
        /// only for written keys.
        /// </summary>
        public string ReadAllText(string file) => Files[file];
        public void WriteAllText(string fileName, string text) => Files[fileName] = text;
        public bool Exists(string file) => Files.ContainsKey(file);
        public string GetExecutableFileName() => ExecutableFile;
        /// <summary>
        /// These throw so that a test which reaches them fails.
        /// </summary>
        public string GetFolderPath(Environment.SpecialFolder folder) => throw new NotSupportedException();
        public void Copy(string sourceFileName, string destFileName, bool overwrite) => throw new NotSupportedException();
    }

    internal class FakeDebugUtility(bool isDebug) : IDebugUtility
    {
        public bool IsDebug => isDebug;
    }

    internal class FakeFrame(bool isMain) : IFrame
    {
        public bool IsMain => isMain;
    }

    internal class FakeWebBrowser : IWebBrowser
    {
        public List<(string Html, string Url)> LoadedHtml { get; } = new();
        public List<string> UnregisteredUrls { get; } = new();

        public void Reload(bool ignoreCache) { }
        public void ShowDevTools(WindowInfo? windowInfo) { }
        /// <summary>
        /// Calls are appended in order, so tests can assert both what was loaded or unregistered
        /// and how many times.
        /// </summary>
        public void LoadHtml(string html, string url) => LoadedHtml.Add((html, url));
        public void UnRegisterResourceHandler(string url) => UnregisteredUrls.Add(url);
    }
}
