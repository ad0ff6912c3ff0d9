/*
 * Exports and imports an UPO document for the selected form into the document package through
 * Klasy.Eksport, with a wait cursor shown while this runs. DownloadAndDisplayForm first checks the
 * connection to the gate service URL, shows an error and stops if it fails, and on success marks
 * the imported package form as displayed. DownloadUpo takes an XML path and reports its outcome as
 * a status. Both methods write the shared guidUpo field.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DrukProject.ElectronicFinancialStatements.Interfaces;
using DrukProject.Entities.Package.Saving;
using IxraVo.eDeklaracjeWebService;
using ElectronicFinancialStatements.ExportPdf;
using ExceptionExtensionProject;
using Nordazo.InternetConnection;

namespace IxraVo
	{
	/// <summary>
	/// Logika interakcji dla klasy OknoModulEDeklaracje.xaml
	/// </summary>
	public partial class OknoModulEDeklaracje : Window, IPackageSaver, IManageFinancialStatementStatus, IGettingUpo, INotifyPropertyChanged, IDisposable, IFormsPdfExporter
		{
		#region Private Methods

		private async void DownloadAndDisplayForm()
			{
			// The check runs before the wait cursor is set, so the early return leaves the cursor
			// unchanged.
			StatusOperacji.Status statusPolaczenia = ConnectionChecker.Instance.CheckConnection(new GateService().Url);
			if (!statusPolaczenia.Success)
				{
				Klasy.Narzedzia.ShowEDeclarationsConnectionError(this, statusPolaczenia.Details);
				return;
				}

			Mouse.OverrideCursor = Cursors.Wait;

			guidUpo = await new Klasy.Eksport(applicationInfo).ExportAndImportUPOToInternalPackage(ustawieniaEDeklaracje, upoProvider, pakietDokumentow, dokumentZaznaczony, sulDDVHhyr, packageFormsManipulator);
			// Guid.Empty from the export means nothing was imported, so no form is marked.
			if (guidUpo != Guid.Empty)
				{
				Guid packageFormId = guidUpo;
				// The id is copied to a local before the shared field is reset, because the lookup
				// below still needs it.
				guidUpo = Guid.Empty;

				// First throws if the main form has no package form with that id.
				pakietDokumentow.GetMainForm().PackageForms.First(x => x.Id == packageFormId).Displayed = true;
				}

			Mouse.OverrideCursor = null;
			}

		#endregion

		#region Public Methods

		public async Task<StatusOperacji.Status> DownloadUpo(string xmlUpoPath)
			{
			StatusOperacji.Status zwrot = new StatusOperacji.Status(false);
			try
				{
				Mouse.OverrideCursor = Cursors.Wait;

				// Unlike DownloadAndDisplayForm, this passes an XML path, skips the connection
				// check and does not mark any form as displayed.
				guidUpo = await new Klasy.Eksport(applicationInfo).ExportAndImportUPOToInternalPackage(ustawieniaEDeklaracje, upoProvider, pakietDokumentow, DokumentZaznaczony, sulDDVHhyr, packageFormsManipulator, xmlUpoPath);
				if (guidUpo != Guid.Empty)
				{
					zwrot.Success = true;
				}
				else
				{
					zwrot.Success = false;
					zwrot.Message = Strings.eDeklaracje;
				}
				}
			catch (Exception ex)
				{
				Mouse.OverrideCursor = null;
				zwrot.Success = false;
				zwrot.Message = Strings.eDeklaracje;
				// Exceptions are returned as a failed status carrying the error details instead of
				// reaching the caller.
				zwrot.Details = ex.ErrorInfo();
				}
			finally
				{
				// The finally block restores the cursor on every path, including success.
				Mouse.OverrideCursor = null;
				}

			return zwrot;
			}

		#endregion
		}
	}
