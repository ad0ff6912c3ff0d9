/*
 * Checks whether a file is already open in another running instance of this application, and if so
 * brings that instance's main window forward and can shut down the current one. Local files are
 * handed to the OpenedFilesDetector library. Cloud files are found by scanning processes with the
 * current process name and listing their open files. Candidates are matched by file name and then
 * confirmed by reading the PackageCloudInfo kept beside the open file, comparing service and file
 * id. The result is true once a matching window has been shown.
 */
using BraneTorCloudStorage.Entities;
using ExceptionExtensionProject;
using KonfiguracjaUzytkownikaProjekt.Enums;
using OpenedFilesDetector;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using static BraneTorCloudStorage.Entities.PackageCloudInfo;

namespace DostawcaDrukowProject.Tools
{
    public abstract class OpenedFileDetector
    {
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd); // Request to go to window

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow); // Request to show window

        /// <summary>
        /// The cloud check runs only when packageCloudInfo is non-null and openingFromCloud is
        /// true; in every other case filePath is checked instead.
        /// </summary>
        public static bool CheckIfFileIsOpenedAndShowWindow(
            string filePath,
            bool closeApplication,
            bool openingFromCloud,
            PackageCloudInfo packageCloudInfo = null)
        {
            return CheckApplicationIsOpeningFileByCloud();

            #region Funkcje lokalne

            bool CheckApplicationIsOpeningFileByCloud()
            {
                return packageCloudInfo != null && openingFromCloud
                    ? CheckIfCloudFileIsOpenedAndShowWindow(packageCloudInfo, closeApplication)
                    : OpenedFilesDetector.OpenedFilesDetector.CheckIfFileIsOpenedAndShowWindow(filePath, closeApplication);
            }

            #endregion
        }

        // Sprawdza, czy plik przechowywany w chmurze jest otwarty w innej instancji aplikacji. PackageCloudInfo otwartego pliku
        // odczytywane jest z pliku znajdującego się w tym samym katalogu co otwarty plik.
        private static bool CheckIfCloudFileIsOpenedAndShowWindow(PackageCloudInfo packageCloudInfo, bool closeApplication)
        {
            var anyFound = false;
            // The list also contains the current process, since it shares the name.
            var processes = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
            if (!processes.Any())
                return anyFound;

            for (var index = 0; index < processes.Length; index++)
            {
                var curProcess = processes[index];
                // Processes that are not responding are skipped.
                if (!curProcess.Responding) continue;

                var openedFiles = OpenedFilesDetector.OpenedFilesDetector.GetOpenedFiles(curProcess);
                while (openedFiles.MoveNext())
                {
                    var fileInfo = openedFiles.Current;
                    // The name match is only a first filter, because local copies of different
                    // cloud files can share a name; identity is settled by CheckFileIsOpenedInApp.
                    if (!fileInfo.Name.Equals(packageCloudInfo.FileName, StringComparison.InvariantCultureIgnoreCase)) continue;
                    if (!CheckFileIsOpenedInApp(packageCloudInfo, fileInfo)) continue;

                    var intPtr = curProcess.MainWindowHandle;
                    // A process without a main window cannot be shown, so its other open files are
                    // still checked.
                    if (intPtr.Equals(IntPtr.Zero)) continue;

                    ShowFile(intPtr);

                    if (closeApplication)
                        Application.Current.Shutdown();

                    anyFound = true;
                    // This break leaves only the open-files loop; the outer loop goes on to the
                    // remaining processes.
                    break;
                }
            }

            return anyFound;

            #region Funkcje lokalne

            void ShowFile(IntPtr intPtr)
            {
                ShowWindow(intPtr, 3);
                SetForegroundWindow(intPtr);
            }

            bool CheckFileIsOpenedInApp(PackageCloudInfo cloudInfo, FileSystemInfo fileInfo)
            {
                var isOpenedFile = false;

                try
                {
                    // GetFileName is the static member imported from PackageCloudInfo, read from
                    // the open file's directory.
                    var openedPackageCloudInfo = PackageCloudInfo.ToObject(Path.Combine(Path.GetDirectoryName(fileInfo.FullName), GetFileName));
                    if (openedPackageCloudInfo == null) return false;
                    if (openedPackageCloudInfo.CloudService != cloudInfo.CloudService) return false;
                    // A match needs both the same cloud service and the same file id.
                    if (openedPackageCloudInfo.FileId == cloudInfo.FileId) isOpenedFile = true;

                }
                catch { /* Pominięcie ewentualnych plików nie będących w formacie cloudowym. */ }

                return isOpenedFile;
            }

            #endregion
        }
    }
}
