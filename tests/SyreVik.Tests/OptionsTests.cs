/*
 * Checks that Options.Parse fills both options from their long names and returns null when it
 * meets an unknown option, which the parser treats as bad arguments.
 */
using SyreVik.Setup.CommandLineParser;
using Xunit;

namespace SyreVik.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void EnvironmentAndScreenCodeFillOptions()
        {
            Options? options = Options.Parse(["--environment", "test", "--screen-code", "AB12"]);

            Assert.NotNull(options);
            Assert.Equal("test", options.Environment);
            Assert.Equal("AB12", options.ScreenCode);
        }

        [Fact]
        public void BadArgumentsGiveNull()
        {
            Assert.Null(Options.Parse(["--unknown"]));
        }
    }
}
