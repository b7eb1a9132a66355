/*
 * Recursively clears an attribute flag on every file under a directory tree, and exposes the
 * directory that holds the executing assembly.
 */
using System.Reflection;
using System.IO;

namespace Evvinia.Utils
{
    public static class File
    {
        public static void ClearFileAttribute(DirectoryInfo rootDirectory, FileAttributes attribute)
        {
            if (!rootDirectory.Exists) return; // a device folder this machine lacks (\Program Files): nothing to clear
            foreach (FileInfo file in rootDirectory.GetFiles())
            {
                file.Attributes = Enum<FileAttributes>.ClearFlag(file.Attributes, attribute);
            }
            foreach (DirectoryInfo directory in rootDirectory.GetDirectories())
            {
                ClearFileAttribute(directory, attribute);
            }
        }

        public static string AppPath
        {
            // CodeBase is a URI string, so it goes through Uri.LocalPath to become a file path
            // before the file name is stripped.
            get { return Path.GetDirectoryName(new System.Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath); }
        }
    }
}
