using System.Diagnostics;
using SyreVik.Utility;
using Xunit;

namespace SyreVik.Tests
{
    public class ProcessUtilityTests
    {
        [Fact]
        public void WrapperReadsRedirectedOutputAndWaitsForExit()
        {
            // Uses cmd's built-in echo on Windows and the echo program elsewhere; both print kiosk
            // followed by a line end, which TrimEnd removes.
            ProcessStartInfo startInfo = OperatingSystem.IsWindows()
                ? new ProcessStartInfo("cmd", "/c echo kiosk")
                : new ProcessStartInfo("echo", "kiosk");
            startInfo.RedirectStandardOutput = true;
            // Redirecting output requires UseShellExecute to be false; otherwise Process.Start
            // throws.
            startInfo.UseShellExecute = false;

            IProcessWrapper process = new ProcessUtility().Start(startInfo);
            string output = process.StandardOutput.ReadToEnd().TrimEnd();
            process.WaitForExit();

            Assert.Equal("kiosk", output);
        }
    }
}
