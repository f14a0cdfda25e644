/*
 * Minimal process handle exposing standard output as a StreamReader and a blocking WaitForExit.
 */
using System.IO;

namespace SyreVik.Utility
{
    public interface IProcessWrapper
    {
        StreamReader StandardOutput { get; }

        void WaitForExit();
    }
}
