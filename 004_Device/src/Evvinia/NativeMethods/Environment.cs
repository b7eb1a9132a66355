/*
 * Answers platform queries from the machine the program runs on. Designer, emulator and platform
 * are fixed answers. Memory figures are read from /proc/meminfo and free disk space comes through
 * DriveInfo. GetGlobalMemoryStatus formats GetMemoryStatus as one log line. GetMemoryStatus and
 * GetDiskFreeSpaceEx catch every exception and give null or false instead.
 */
using System;
using System.IO;
using System.Text;

namespace Evvinia.NativeMethods
{
    public static class Environment
    {
        public enum PlatformType
        {
            PocketPC,
            SmartPhone
        }

        /// <summary>
        /// GetMemoryStatus fills these figures in bytes; dwMemoryLoad is a percentage from 0 to
        /// 100.
        /// </summary>
        public class MemoryStatus
        {
            public uint dwMemoryLoad;
            public ulong ullTotalPhys;
            public ulong ullAvailPhys;
            public ulong ullTotalPageFile;
            public ulong ullAvailPageFile;
            public ulong ullTotalVirtual;
            public ulong ullAvailVirtual;
        }

        /// <summary>
        /// True only inside the forms designer; the program never runs there.
        /// </summary>
        public static bool DesignTime
        {
            get { return false; }
        }

        /// <summary>
        /// True only on the Microsoft Device Emulator.
        /// </summary>
        public static bool IsEmulator
        {
            get { return false; }
        }

        public static PlatformType Platform
        {
            get { return PlatformType.PocketPC; }
        }

        /// <summary>
        /// Memory figures of this machine (/proc/meminfo), in bytes; null when they cannot be read.
        /// </summary>
        public static MemoryStatus GetMemoryStatus()
        {
            try
            {
                ulong total = 0, available = 0, free = 0, swapTotal = 0, swapFree = 0;
                // Each meminfo line reads like "MemTotal:   4000 kB"; splitting on ':' and ' '
                // gives name, number and unit, and the number times 1024 gives bytes.
                foreach (string line in File.ReadAllLines("/proc/meminfo"))
                {
                    string[] parts = line.Split(new[] { ':', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // Lines without a number are skipped; a number that won't parse throws, and
                    // the catch turns that into null.
                    if (parts.Length < 2) continue;
                    ulong kb = ulong.Parse(parts[1]) * 1024;
                    switch (parts[0])
                    {
                        case "MemTotal": total = kb; break;
                        case "MemFree": free = kb; break;
                        case "MemAvailable": available = kb; break;
                        case "SwapTotal": swapTotal = kb; break;
                        case "SwapFree": swapFree = kb; break;
                    }
                }
                // No MemTotal means nothing usable was read; this also keeps the load division
                // below from dividing by zero.
                if (total == 0) return null;
                // Kernels without MemAvailable fall back to MemFree.
                if (available == 0) available = free;

                MemoryStatus status = new MemoryStatus();
                status.ullTotalPhys = total;
                status.ullAvailPhys = available;
                status.ullTotalPageFile = swapTotal;
                status.ullAvailPageFile = swapFree;
                // The virtual figures are physical plus swap.
                status.ullTotalVirtual = total + swapTotal;
                status.ullAvailVirtual = available + swapFree;
                // Load is the used share, rounded up by the integer division: MemTotal 4000 kB and
                // MemAvailable 1000 kB give 100 - 1024000 * 100 / 4096000 = 75.
                status.dwMemoryLoad = (uint)(100 - available * 100 / total);
                return status;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string GetGlobalMemoryStatus()
        {
            MemoryStatus ms = GetMemoryStatus();
            if (ms == null)
            {
                return "[Memory] status not available";
            }

            StringBuilder text = new StringBuilder();
            text.AppendFormat("[Memory] Load {0}%", ms.dwMemoryLoad);
            // Byte figures are shown in kB with group separators, available before total.
            text.AppendFormat("\tPhysical {0:N0}/{1:N0} kb", ms.ullAvailPhys / 1024, ms.ullTotalPhys / 1024);
            text.AppendFormat("\tPageFile {0:N0}/{1:N0} kb", ms.ullAvailPageFile / 1024, ms.ullTotalPageFile / 1024);
            text.AppendFormat("\tVirtual {0:N0}/{1:N0} kb", ms.ullAvailVirtual / 1024, ms.ullTotalVirtual / 1024);
            // GetTotalMemory(false) reports the managed heap without forcing a collection first.
            text.AppendFormat("\tManaged {0:N0} kb", GC.GetTotalMemory(false) / 1024);
            return text.ToString();
        }

        /// <summary>
        /// Free space of the file system holding <paramref name="directoryName"/>; "\" is the device's root, the folder of the program.
        /// </summary>
        public static bool GetDiskFreeSpaceEx(string directoryName, out ulong freeBytesAvailable, out ulong totalNumberOfBytes, out ulong totalNumberOfFreeBytes)
        {
            freeBytesAvailable = totalNumberOfBytes = totalNumberOfFreeBytes = 0;
            try
            {
                // Both root spellings map to the program's base folder. Any other path has its
                // backslashes turned into this system's separator, e.g. "\data" becomes "/data" on
                // Linux.
                string path = directoryName == "\\" || directoryName == "/"
                    ? AppDomain.CurrentDomain.BaseDirectory
                    : directoryName.Replace('\\', Path.DirectorySeparatorChar);
                // A folder that does not exist returns false with all three values still 0.
                if (!Directory.Exists(path))
                {
                    return false;
                }
                path = Path.GetFullPath(path);

                DriveInfo best = null;
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    string root = drive.RootDirectory.FullName;
                    if (path.StartsWith(root, StringComparison.Ordinal) && drive.IsReady && drive.TotalSize > 0
                        && (best == null || root.Length > best.RootDirectory.FullName.Length))
                    {
                        best = drive;
                    }
                }
                if (best == null)
                {
                    return false;
                }

                // AvailableFreeSpace is what this user may use and TotalFreeSpace is all free
                // space; they differ where quotas or reserved blocks apply.
                freeBytesAvailable = (ulong)best.AvailableFreeSpace;
                totalNumberOfBytes = (ulong)best.TotalSize;
                totalNumberOfFreeBytes = (ulong)best.TotalFreeSpace;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
