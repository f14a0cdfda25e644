using CommandLine;

namespace SyreVik.Setup.CommandLineParser
{
    /// <summary>
    /// The command-line options; an option left out stays null.
    /// </summary>
    public class Options
    {
        [Option("environment", Required = false, HelpText = "The environment whose screens are shown.")]
        public string? Environment { get; set; }

        [Option("screen-code", Required = false, HelpText = "Opens the pre-linked screen with this code instead of the home page.")]
        public string? ScreenCode { get; set; }

        /// <summary>
        /// Bad arguments give null, which leaves the settings and the start URL alone.
        /// </summary>
        public static Options? Parse(string[] args)
        {
            return Parser.Default.ParseArguments<Options>(args).Value;
        }
    }
}
