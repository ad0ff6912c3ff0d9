/*
 * Shows a modal print preview for a package, passing the window footer text built from licensing
 * and footer flags, the package file name, the preview settings, the document and this object. The
 * preview runs under the process identity, and errors are shown in a message box instead of being
 * rethrown.
 */
using Drukowanie = BraneTor.Teksty.Bledy.Drukowanie;
using DostawcaDrukowProject.Entities;
using BraneTor.Okna;
using BraneTor.Teksty.Bledy;
using DrukProject.Entities.Package;
using ExceptionExtensionProject;
using System;
using System.IO;
using System.Security.Principal;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using WPFMessages;
using WzoryDrukowDrukowanie;
using WzoryDrukowDrukowanie.Entities.PrintSettings;
using WzoryDrukowDrukowanie.Interfaces;
using WzoryDrukowUstawienia.Entities;

namespace BraneTor.DrukowanieWspolne
{
	public class DrukowanieWspolne : IDrukowanieWspolne
	{
		public PrintJobPrinterSettings PrintJobPrinter { get; set; }
		public FixedDocument Dokument { get; set; }
		public UstawieniaPodgladuWydruku UstawieniaPodgladuWydruku { get; set; }

		/// <summary>
		/// A null package returns without opening any window. Dokument and
		/// UstawieniaPodgladuWydruku are read here, so set them before calling.
		/// </summary>
		public void PackagePrint(Package package, OtwartyDruk otwartyDruk, DostawcaDrukow dostawcaDrukow, bool drukujInformacjaNordazo, bool czyWylaczoneDrukowanieStopki, bool rodzajAktywacjiDarmowy, bool aplikacjaJestKomercyjnaAktywna, string assemblyProdukt)
		{
			if (package != null)
			{
				// A zero token reverts the thread to the process identity; Undo in the finally
				// block restores the previous one.
				using (WindowsImpersonationContext impersonationContext = WindowsIdentity.Impersonate(IntPtr.Zero))
				{
					Window mainWindow = System.Windows.Application.Current.MainWindow;

					try
					{
						string linextToPrintFooter = DrukowanieStopka.DrukStopkaTresc(drukujInformacjaNordazo, czyWylaczoneDrukowanieStopki, rodzajAktywacjiDarmowy, aplikacjaJestKomercyjnaAktywna, assemblyProdukt);	//Tworze zmienne string o wartosci podanej przez metode 
						using (OknoPodgladWydruku okno = new OknoPodgladWydruku(otwartyDruk, linextToPrintFooter, aplikacjaJestKomercyjnaAktywna, this, dostawcaDrukow, package, Path.GetFileName(package.PathToPackageFile), UstawieniaPodgladuWydruku, Dokument))
						{
							okno.Owner = mainWindow;
							// Blocks until the preview closes; the using block then disposes the
							// window.
							okno.ShowDialog();
						}
					}
					catch (Exception ex)
					{
						Error.Show(Drukowanie.BladDrukowanie, ex.ErrorInfo(), mainWindow);
					}
					finally
					{
						// Clears any cursor override left behind, even after an error.
						Mouse.OverrideCursor = null;
						impersonationContext.Undo();
					}
				}
			}
		}

		public DrukowanieWspolne()
		{

		}
	}
}
