/*
 * Declares a single-method contract that maps DeclarationParams to an OnlineFilesInfo result.
 */
using PelraVia.General.Tools.FileDownloader;
using PelraVia.General.Tools.FilesInformationGetter;

namespace PelraVia.Jpk.Tools.FilesInformationGetter
{
	public interface IJpkFilesInformationGetter
	{
		OnlineFilesInfo GetFilesInformation(DeclarationParams parameters);
	}
}
