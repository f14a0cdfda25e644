/*
 * Exposes IsDebug as a read-only flag behind an interface, so callers can check debug mode.
 */
namespace SyreVik.Utility
{
    public interface IDebugUtility
    {
        bool IsDebug { get; }
    }
}
