/*
 * Reports the Windows version as a version string, a version number and the architecture, all as
 * strings.
 */
namespace SyreVik.Utility
{
    public interface IWindowsVersionUtility
    {
        string GetVersionString();
        string GetVersionNumber();
        string GetArchitecture();
    }
}
