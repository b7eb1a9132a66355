using System;
using System.Diagnostics;
using System.IO;

namespace Evvinia.NativeMethods
{
    public static class IO
    {
        public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        public class NativeFileInfo
        {
            public string FileName { get; internal set; }
            public Version Version { get; internal set; }
        }

        /// <summary>
        /// The version resource of a native file of the device; throws FileNotFoundException when it is not here.
        /// </summary>
        public static NativeFileInfo GetFileInfo(string fileName)
        {
            string path = fileName.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("No such file", fileName);
            }

            FileVersionInfo info = FileVersionInfo.GetVersionInfo(path);
            return new NativeFileInfo
            {
                FileName = fileName,
                Version = new Version(info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart)
            };
        }

        /// <summary>
        /// Opens a stream driver of the device (such as "KBD1:"). This machine has none, so the handle is always
        /// INVALID_HANDLE_VALUE.
        /// </summary>
        public static IntPtr CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes,
            uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile)
        {
            return INVALID_HANDLE_VALUE;
        }

        public static int DeviceIoControl(IntPtr device, uint ioControlCode, IntPtr inBuffer, int inBufferSize,
            ref uint outBuffer, int outBufferSize, ref int bytesReturned, IntPtr overlapped)
        {
            bytesReturned = 0;
            return 0;
        }

        public static int DeviceIoControl(IntPtr device, uint ioControlCode, ref byte inBuffer, int inBufferSize,
            IntPtr outBuffer, int outBufferSize, ref int bytesReturned, IntPtr overlapped)
        {
            bytesReturned = 0;
            return 0;
        }
    }
}
