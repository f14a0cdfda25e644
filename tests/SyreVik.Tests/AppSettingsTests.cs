/*
 * Checks how AppSettings picks its values: defaults chosen by the debug flag, then the keys found
 * in the settings file beside the executable, then the environment option. Each test writes file
 * text into an in-memory FakeFileUtility before Load builds a fresh AppSettings.
 */
using SyreVik.Config;
using SyreVik.Setup.CommandLineParser;
using Xunit;

namespace SyreVik.Tests
{
    public class AppSettingsTests
    {
        private readonly FakeFileUtility files = new();

        private AppSettings Load(Options? options = null, bool isDebug = false)
        {
            return new AppSettings(files, new FakeDebugUtility(isDebug), options);
        }

        [Fact]
        public void DebugBuildsLoadDevDefaultsAndReleaseBuildsProd()
        {
            AppSettings dev = Load(isDebug: true);
            AppSettings prod = Load(isDebug: false);

            Assert.Equal("sandbox", dev.Environment);
            Assert.StartsWith("http://localhost", dev.SandboxUrl);
            // A release build with no settings file leaves the environment empty.
            Assert.Equal("", prod.Environment);
            Assert.Equal("https://", prod.Protocol);
        }

        [Fact]
        public void FileBesideExecutableOverridesOnlyTheKeysItHolds()
        {
            files.Files[FakeFileUtility.SettingsFile] = """{ "baseUrl": "screens.test", "environment": "staging" }""";

            AppSettings settings = Load();

            Assert.Equal("screens.test", settings.BaseUrl);
            Assert.Equal("staging", settings.Environment);
            // The file names no protocol, so the release default is kept.
            Assert.Equal("https://", settings.Protocol);
        }

        /// <summary>
        /// The empty row shows that an environment option that is given replaces the file's value
        /// even when it is empty, unlike an option that is left out.
        /// </summary>
        [Theory]
        [InlineData("test")]
        [InlineData("")]
        public void EnvironmentOptionOverridesTheFile(string environment)
        {
            files.Files[FakeFileUtility.SettingsFile] = """{ "environment": "staging" }""";

            Assert.Equal(environment, Load(new Options { Environment = environment }).Environment);
        }

        [Fact]
        public void OptionsWithoutEnvironmentLeaveTheSettingsAlone()
        {
            files.Files[FakeFileUtility.SettingsFile] = """{ "environment": "staging" }""";

            // Null options and options whose Environment is null both keep the file's value.
            Assert.Equal("staging", Load(null).Environment);
            Assert.Equal("staging", Load(new Options { ScreenCode = "AB12" }).Environment);
        }
    }
}
