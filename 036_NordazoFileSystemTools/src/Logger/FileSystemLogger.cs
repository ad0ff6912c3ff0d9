using System;
using System.IO;
using WzoryDrukowUstawienia;

namespace FileSystemTools.Logger
{
    /// <summary>
    /// Appends messages, with the time, to the program's log file in the user-settings folder.
    /// </summary>
    public class FileSystemLogger
    {
        public static string LogFilePath => Path.Combine(Ustawienia.KatalogUstawieniaUzytkownika, "BraneTor.log");

        public void AddMessage(string message)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
            File.AppendAllText(LogFilePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {message}{Environment.NewLine}");
        }
    }
}
