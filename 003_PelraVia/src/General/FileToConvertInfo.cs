/*
 * Result holder pairing a success flag and message with a file path.
 */
namespace PelraVia.General
{
    public class FileToConvertInfo
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public string FilePath { get; set; }
    }
}
