/*
 * Declares an asynchronous download from a source path to a destination path, completing with a
 * Status.
 */
using System.Threading.Tasks;
using StatusOperacji;

namespace PelraVia.General.Tools.FileDownloader
{
	public interface IFileDownloader
	{
		Task<Status> DownloadFile(string filePathToDownload, string destinationFilePath);
	}
}
