using System;
using System.Runtime.InteropServices;

namespace SyreVik.Utility
{
    /// <summary>
    /// Reads the runtime's own OS information, so no registry is needed.
    /// </summary>
    public class WindowsVersionUtility : IWindowsVersionUtility
    {
        public string GetVersionString()
        {
            return RuntimeInformation.OSDescription;
        }

        public string GetVersionNumber()
        {
            return Environment.OSVersion.Version.ToString();
        }

        public string GetArchitecture()
        {
            return RuntimeInformation.OSArchitecture.ToString();
        }
    }
}
