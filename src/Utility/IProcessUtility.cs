/*
 * Starts a process from ProcessStartInfo and returns it wrapped as IProcessWrapper.
 */
using System.Diagnostics;

namespace SyreVik.Utility
{
    public interface IProcessUtility
    {
        IProcessWrapper Start(ProcessStartInfo startInfo);
    }
}
