using System.Diagnostics;

namespace SyreVik.Utility
{
    public class ProcessUtility : IProcessUtility
    {
        /// <summary>
        /// Returns null when no process was started.
        /// </summary>
        public IProcessWrapper Start(ProcessStartInfo startInfo)
        {
            Process? process = Process.Start(startInfo);
            return process == null ? null! : new ProcessWrapper(process);
        }
    }
}
