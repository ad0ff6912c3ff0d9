using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;

namespace OpenedFilesDetector
{
    /// <summary>
    /// Finds which processes hold a file open, and brings forward another instance of this program
    /// that has the file open. On Windows the processes come from the Restart Manager; elsewhere from
    /// the open descriptors under /proc.
    /// </summary>
    public static class OpenedFilesDetector
    {
        private static bool IsWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;

        /// <summary>
        /// The processes that hold the file open (an empty list when none or when they cannot be read).
        /// </summary>
        public static List<Process> GetProcessesUsingFile(string filePath)
        {
            try
            {
                return IsWindows ? RestartManager.ProcessesUsingFile(Path.GetFullPath(filePath)) : ProcessesUsingFileFromProc(Path.GetFullPath(filePath));
            }
            catch (Exception)
            {
                return new List<Process>();
            }
        }

        /// <summary>
        /// The files the process holds open. Read from /proc; the Restart Manager of Windows answers only
        /// by file, so there the list is empty.
        /// </summary>
        public static IEnumerator<FileSystemInfo> GetOpenedFiles(Process process)
        {
            return OpenedFilePaths(process.Id).Where(File.Exists).Select(p => (FileSystemInfo)new FileInfo(p)).GetEnumerator();
        }

        /// <summary>
        /// When another instance of this program holds the file open, shows its main window (and with
        /// closeApplication shuts this instance down) and returns true.
        /// </summary>
        public static bool CheckIfFileIsOpenedAndShowWindow(string filePath, bool closeApplication)
        {
            var current = Process.GetCurrentProcess();
            var other = GetProcessesUsingFile(filePath)
                .FirstOrDefault(p => p.Id != current.Id && p.ProcessName == current.ProcessName && p.MainWindowHandle != IntPtr.Zero);
            if (other == null)
            {
                return false;
            }

            if (IsWindows)
            {
                // 3 is SW_SHOWMAXIMIZED, which also restores a minimised window.
                ShowWindow(other.MainWindowHandle, 3);
                SetForegroundWindow(other.MainWindowHandle);
            }

            if (closeApplication)
            {
                ZamknijAplikacje();
            }

            return true;
        }

        /// <summary>
        /// Shuts this instance down; WPF's part of the check, kept apart so that the check runs without WPF.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ZamknijAplikacje()
        {
            Application.Current?.Shutdown();
        }

        private static List<Process> ProcessesUsingFileFromProc(string filePath)
        {
            var processes = new List<Process>();
            foreach (var directory in Directory.GetDirectories("/proc"))
            {
                int pid;
                if (int.TryParse(Path.GetFileName(directory), out pid) && OpenedFilePaths(pid).Contains(filePath))
                {
                    try
                    {
                        processes.Add(Process.GetProcessById(pid));
                    }
                    catch (ArgumentException)
                    {
                        // The process ended meanwhile.
                    }
                }
            }

            return processes;
        }

        private static IEnumerable<string> OpenedFilePaths(int pid)
        {
            var paths = new List<string>();
            try
            {
                foreach (var descriptor in Directory.GetFiles("/proc/" + pid + "/fd"))
                {
                    var target = ReadLink(descriptor);
                    if (target != null && target.StartsWith("/"))
                    {
                        paths.Add(target);
                    }
                }
            }
            catch (Exception)
            {
                // No /proc (Windows), or the process is not ours to read.
            }

            return paths;
        }

        private static string ReadLink(string path)
        {
            var buffer = new byte[4096];
            int length = readlink(path, buffer, buffer.Length);
            return length <= 0 ? null : System.Text.Encoding.UTF8.GetString(buffer, 0, length);
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buffer, int size);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// The Windows Restart Manager: which processes use a given file.
        /// </summary>
        private static class RestartManager
        {
            private const int ErrorMoreData = 234;

            [StructLayout(LayoutKind.Sequential)]
            private struct RM_UNIQUE_PROCESS
            {
                public int dwProcessId;
                public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            private struct RM_PROCESS_INFO
            {
                public RM_UNIQUE_PROCESS Process;
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string strAppName;
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string strServiceShortName;
                public int ApplicationType;
                public uint AppStatus;
                public uint TSSessionId;
                [MarshalAs(UnmanagedType.Bool)] public bool bRestartable;
            }

            [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
            private static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, string strSessionKey);

            [DllImport("rstrtmgr.dll")]
            private static extern int RmEndSession(uint pSessionHandle);

            [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
            private static extern int RmRegisterResources(uint pSessionHandle, uint nFiles, string[] rgsFilenames,
                uint nApplications, [In] RM_UNIQUE_PROCESS[] rgApplications, uint nServices, string[] rgsServiceNames);

            [DllImport("rstrtmgr.dll")]
            private static extern int RmGetList(uint dwSessionHandle, out uint pnProcInfoNeeded, ref uint pnProcInfo,
                [In, Out] RM_PROCESS_INFO[] rgAffectedApps, ref uint lpdwRebootReasons);

            public static List<Process> ProcessesUsingFile(string filePath)
            {
                var processes = new List<Process>();
                uint handle;
                if (RmStartSession(out handle, 0, Guid.NewGuid().ToString()) != 0)
                {
                    return processes;
                }

                try
                {
                    uint needed, count = 0, reasons = 0;
                    if (RmRegisterResources(handle, 1, new[] { filePath }, 0, null, 0, null) != 0)
                    {
                        return processes;
                    }

                    int result = RmGetList(handle, out needed, ref count, null, ref reasons);
                    if (result == ErrorMoreData)
                    {
                        var infos = new RM_PROCESS_INFO[needed];
                        count = needed;
                        if (RmGetList(handle, out needed, ref count, infos, ref reasons) == 0)
                        {
                            for (int i = 0; i < count; i++)
                            {
                                try
                                {
                                    processes.Add(Process.GetProcessById(infos[i].Process.dwProcessId));
                                }
                                catch (ArgumentException)
                                {
                                    // The process ended meanwhile.
                                }
                            }
                        }
                    }
                }
                finally
                {
                    RmEndSession(handle);
                }

                return processes;
            }
        }
    }
}
