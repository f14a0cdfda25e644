/*
 * Passes file and environment calls straight through to System.IO and Environment behind
 * IFileUtility, so that tests can use an in-memory fake instead.
 */
using System;
using System.IO;

namespace SyreVik.Utility
{
    public class FileUtility : IFileUtility
    {
        public string ReadAllText(string file)
        {
            return File.ReadAllText(file);
        }

        public void WriteAllText(string fileName, string text)
        {
            File.WriteAllText(fileName, text);
        }

        public bool Exists(string file)
        {
            return File.Exists(file);
        }

        public string GetExecutableFileName()
        {
            // Environment.ProcessPath can be null; an empty string is returned instead, so callers
            // always receive a non-null string.
            return Environment.ProcessPath ?? "";
        }

        public string GetFolderPath(Environment.SpecialFolder folder)
        {
            return Environment.GetFolderPath(folder);
        }

        public void Copy(string sourceFileName, string destFileName, bool overwrite)
        {
            File.Copy(sourceFileName, destFileName, overwrite);
        }
    }
}
