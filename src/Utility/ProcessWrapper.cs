/*
 * Exposes only the standard output and the wait of a started Process, so callers and tests use it
 * through IProcessWrapper.
 */
using System.Diagnostics;
using System.IO;

namespace SyreVik.Utility
{
    public class ProcessWrapper : IProcessWrapper
    {
        private readonly Process process;

        public ProcessWrapper(Process process)
        {
            this.process = process;
        }

        /// <summary>
        /// Reading it requires the process to have been started with its output redirected.
        /// </summary>
        public StreamReader StandardOutput => process.StandardOutput;

        public void WaitForExit()
        {
            process.WaitForExit();
        }
    }
}
