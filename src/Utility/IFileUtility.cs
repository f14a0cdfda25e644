/*
 * File system wrapper for reading and writing text, existence checks, copying with an overwrite
 * flag, special folder paths and the executable's file name.
 */
using System;

namespace SyreVik.Utility
{
    public interface IFileUtility
    {
        string ReadAllText(string file);
        void WriteAllText(string fileName, string text);
        bool Exists(string file);
        string GetExecutableFileName();
        string GetFolderPath(Environment.SpecialFolder folder);
        void Copy(string sourceFileName, string destFileName, bool overwrite);
    }
}
