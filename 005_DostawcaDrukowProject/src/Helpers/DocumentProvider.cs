using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.Interfaces;
using BraneTorCloudStorage.Entities;
using System.ServiceModel.Channels;
using WzoryDrukowKonwertery;
using WzoryDrukowUstawienia;

namespace DostawcaDrukowProject.Helpers
{
	/// <summary>
	/// Adds nothing; all behaviour comes from the base provider.
	/// </summary>
	public class DocumentProvider : BaseDocumentProvider
	{
	}
}
