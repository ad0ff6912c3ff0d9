/*
 * Runs the certificate-signing steps of a multi-step document-sending window. Step3_Click loads
 * certificates from the current user's personal store into the grid, and the sign button later
 * reads the selected entry back from that grid's view model. For JPK documents, signing first
 * gzips and encrypts the declaration XML, stores the resulting tools in the _jpkDocumentTools
 * field and has them generate an InitUpload XML, which is then signed instead of the declaration.
 * Other members validate package forms for VAT status, switch wizard tabs, copy text to the
 * clipboard and close the window.
 */
using BazaKontrahentowProject.Enums;
using DostawcaDrukowProject.Entities;
using BraneTorSharedResources.Controls.Certificates;
using DrukProject.Entities;
using DrukProject.Entities.Package;
using ExceptionExtensionProject;
using Nordazo.InternetConnection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;

namespace IxraVo.Okna
{
	/// <summary>
	/// Logika interakcji dla klasy OknoPodpis.xaml
	/// </summary>
	public partial class OknoPodpis : Window, IDisposable, INotifyPropertyChanged
	{
		/// <summary>
		/// Signs the document and saves the edit only after every earlier step succeeds; each
		/// failure shows its message and returns without leaving the current tab.
		/// </summary>
		private void ButtonPodpiszAsync_Click(object sender, RoutedEventArgs e)
		{
			bool czyKontynuuj;
			IxraVo.Klasy.Podpis podpis;
			string pathDirectory, xmlName, fileName;
			StatusOperacji.Status wynikXml, wynikInitUpload;

			try
			{
				X509Certificate2 certificate = GetCertificate();

				// GetCertificate has already shown an error when it returns null.
				if (certificate == null)
					return;

				czyKontynuuj = true;
				podpis = new IxraVo.Klasy.Podpis();
				pathDirectory = _ustawieniaEDeklaracje.GetDeclarationsPath();

				// Both paths lie in the document's Uid folder: fileName is the signed output named
				// PrefiksXmlPodpisKwalifikowany + Uid + ".xml", and xmlName is the unsigned source
				// named PrefiksXml + Uid + ".xml".
				fileName = Klasy.Narzedzia.TworzSciezke(pathDirectory, _dokument.Uid, string.Concat(WzoryDrukowUstawienia.Ustawienia.PrefiksXmlPodpisKwalifikowany, _dokument.Uid, ".xml"));
				xmlName = Klasy.Narzedzia.TworzSciezke(pathDirectory, _dokument.Uid, string.Concat(WzoryDrukowUstawienia.Ustawienia.PrefiksXml, _dokument.Uid, ".xml"));

				if (Dokument.RodzajDokumentuDeklaracjiEnum == DeclarationType.JPK)
				{
					// Gets the full source path plus the bare file name, and sets the
					// _jpkDocumentTools field through its out parameter, which stays null on
					// failure.
					wynikXml = GenerateXmlJpk(xmlName, string.Concat(WzoryDrukowUstawienia.Ustawienia.PrefiksXml, _dokument.Uid, ".xml"), pathDirectory, out _jpkDocumentTools);

					if (wynikXml.Success == false)
					{
						czyKontynuuj = false;
						WPFMessages.Information.Show(wynikXml.Message, wynikXml.Details, this);
					}
					else
					{
						wynikInitUpload = _jpkDocumentTools.GenerateInitUpload(_dokument.Uid);

						if (wynikInitUpload.Success == false)
						{
							czyKontynuuj = false;
							WPFMessages.Information.Show(wynikInitUpload.Message, wynikInitUpload.Details, this);
						}
						else
						{
							// For JPK the InitUpload XML becomes the file that is signed, while
							// the signed output path stays the same.
							xmlName = Klasy.Narzedzia.TworzSciezke(pathDirectory, _dokument.Uid, string.Concat(WzoryDrukowUstawienia.Ustawienia.PrefiksInitUploadJPK, _dokument.Uid, ".xml"));
						}
					}
				}

				if (czyKontynuuj == false)
					return;

				// A false result stops here, so nothing is displayed, saved or advanced.
				if (podpis.PodpiszDeklaracjaKluczemPrywatnym(Dokument, certificate, xmlName, fileName) == false)
					return;

				// Shows the signed XML, persists the document, then moves the wizard to step 5.
				Navigate(webBrowserPodpisanyXml, fileName);
				BazaKontrahentowProject.Helpers.DokumentZarzadzanie.DokumentEdycja(_dokument);

				TabControlKrokiWysylki.SelectedItem = TabKrok5;
			}
			catch (Exception ex)
			{
				WPFMessages.Information.Show(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(11723), ExceptionExtension.ErrorInfo(ex), this);
			}
		}

		private X509Certificate2 GetCertificate()
		{
			X509Certificate2 certificate = null;
			// The DataContext is only a CertificatesCollectionViewModel after Step3_Click has run;
			// otherwise the cast gives null and no certificate is found.
			CertificatesCollectionViewModel certificateListControlModel = (CertyfikatyDataGrid.DataContext as CertificatesCollectionViewModel);

			if (certificateListControlModel != null && certificateListControlModel.SelectedCertificateInformation != null)
			{
				// Looks the certificate up again by the selected thumbprint in CurrentUser\My.
				certificate = certificateListControlModel.GetCertificate(X509FindType.FindByThumbprint, certificateListControlModel.SelectedCertificateInformation.Thumbprint, StoreLocation.CurrentUser, StoreName.My);
			}

			if (certificate == null)
			{
				// The same error covers both an empty selection and a thumbprint that is no longer
				// in the store.
				WPFMessages.Error.Show(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(11796), this);
			}

			return certificate;
		}

		/// <summary>
		/// Returns success with czyKontynuowac true unless a VAT-status validation error makes the
		/// user decline in the dialog; an exception gives a failed status but leaves czyKontynuowac
		/// true.
		/// </summary>
		private StatusOperacji.Status SprawdzPoleNiewypelnione(out bool czyKontynuowac)
		{
			czyKontynuowac = true;
			ObservableCollection<KontrolkaWalidacja> bledy = new ObservableCollection<KontrolkaWalidacja>();
			StatusOperacji.Status status = new StatusOperacji.Status(true);

			try
			{
				DrukProject.Druk druk;
				PackageForm glownyFormularz = _package.GetMainForm();
				// One provider serves the main form and every package form.
				DostawcaDrukowDruki.Entities.DostawcaDrukowDruki dostawcaDrukow = new DostawcaDrukowDruki.Entities.DostawcaDrukowDruki(_package, null, _aplikacjaJestKomercyjna, true, _applicationInfo);

				// If the main form is not validatable, the whole package is skipped.
				if (((OtwartyDruk)dostawcaDrukow.DrukPobierz(glownyFormularz.Id)).Druk.DrukWalidacja.DrukWalidowalny == false)
					return status;

				IEnumerable<PackageForm> packageForms = _package.GetPackageFormsSorted();

				if (packageForms != null && packageForms.Any() == true)
				{
					foreach (PackageForm packageForm in packageForms)
					{
						OtwartyDruk otwartyDruk = (OtwartyDruk)dostawcaDrukow.DrukPobierz(packageForm.Id);
						// Runs VAT-status validation on each form in sorted order and gathers all
						// their validation errors into one list.
						otwartyDruk.RunValidationStatusVat();

						druk = otwartyDruk.Druk;
						druk.DrukWalidacja.ValidationErrors.ToList().ForEach(x => bledy.Add(x));
					}

					// The dialog appears only when at least one collected error comes from VAT
					// status checking; other errors alone do not stop sending.
					if (bledy != null && bledy.Any(x => x.IsCheckingVatStatus) == true)
					{
						OknoBladStatusVat oknoBladStatusVat = new OknoBladStatusVat(bledy) { Owner = this };
						oknoBladStatusVat.ShowDialog();

						czyKontynuowac = oknoBladStatusVat.SendDocumentDespiteErrors;
					}
				}
			}
			catch (Exception ex)
			{
				status.Success = false;
				status.Message = HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(11749);
				status.Details = ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex);
			}

			return status;
		}

		private void Step3_Click(object sender, RoutedEventArgs e)
		{
			// Builds a fresh model on each entry to this step, so the certificate list is reloaded
			// and any earlier selection is dropped.
			BraneTorSharedResources.Controls.Certificates.CertificatesCollectionViewModel buttonControlModel = new BraneTorSharedResources.Controls.Certificates.CertificatesCollectionViewModel();
			buttonControlModel.RefreshGrid(StoreLocation.CurrentUser, StoreName.My);
			this.CertyfikatyDataGrid.DataContext = buttonControlModel;
			TabControlKrokiWysylki.SelectedItem = TabKrok4PodpisElektroniczny;

			// ustaliłem tutaj, ze w bazie oznaczam typ podpisu jako z certyfikatem
			Dokument.TypPodpisu = 2;
		}

		private void ButtonEPuap_Click(object sender, RoutedEventArgs e)
		{
			TabControlKrokiWysylki.SelectedItem = TabKrok6;
		}

		private void ButtonProfilZaufany_Click(object sender, RoutedEventArgs e)
		{
			TabControlKrokiWysylki.SelectedItem = TabKrok4ProfilZaufany;
		}

		private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			var hyperlink = sender as Hyperlink;
			if (hyperlink != null)
				ConnectionChecker.Instance.OpenLinkAddress(hyperlink.NavigateUri.ToString());
			// Marked handled even when the sender is not a Hyperlink.
			e.Handled = true;
		}

		private void KopiujStatusOdpowiedzi_Click(object sender, RoutedEventArgs e)
		{
			// Copies only a non-empty response status.
			if (StatusOdpowiedzi != null && StatusOdpowiedzi != string.Empty)
			{
				Clipboard.SetText(StatusOdpowiedzi);
			}
		}

		private void KopiujSciezkeDokumentu_Click(object sender, RoutedEventArgs e)
		{
			Clipboard.SetText(textBlockPathToExportedDocument.Text);
		}

		/// <summary>
		/// Order matters: the plain XML's length and SHA-256 are taken before it is gzipped into
		/// the document folder, then the gzip bytes are AES-encrypted. For example, fileName
		/// "P.xml" becomes gzipName "P.gzip", which is also passed on as the encrypted file name.
		/// </summary>
		private StatusOperacji.Status GenerateXmlJpk(string xmlName, string fileName, string pathDirectory, out IxraVo.JPK.Classes.JpkDocumentTools jpkTools)
		{
			jpkTools = null;
			StatusOperacji.Status wynik = new StatusOperacji.Status(true);

			try
			{
				// FileInfo.Length throws for a missing file, which the catch below turns into a
				// failed status.
				long lengthFile = new FileInfo(xmlName).Length;

				string aesIVHashBase64 = Convert.ToBase64String(_encryption.Aes.IV);
				string ZipSumBase64 = Convert.ToBase64String(_encryption.GenerateSHA256Key(xmlName));

				string gzipName = Path.ChangeExtension(fileName, "gzip");
				string gzipPath = Klasy.Narzedzia.TworzSciezke(pathDirectory, _dokument.Uid, gzipName);

				IxraVo.JPK.Classes.Compress.CompressFile(xmlName, gzipPath);
				byte[] xmlGZipEncrypt = _encryption.EncryptAes(System.IO.File.ReadAllBytes(gzipPath));
				int lengthEncryptFile = xmlGZipEncrypt.Length;

				// An encrypted size at or above MaxFileSize returns a failure and leaves jpkTools
				// null.
				if (lengthEncryptFile < IxraVo.JPK.Classes.JpkDocumentTools.MaxFileSize)
				{
					// The AES key is passed on only in the form returned by _encryption.Encrypt,
					// not as raw bytes.
					string aesKeyBase64 = _encryption.Encrypt(_encryption.Aes.Key);
					string encryptedFileName = string.Concat(gzipName, "");
					string encryptedHashBase64 = _encryption.GetHashFromBytes(xmlGZipEncrypt);

					jpkTools = new IxraVo.JPK.Classes.JpkDocumentTools(
									Path.Combine(pathDirectory, _dokument.Uid),
									fileName,
									encryptedFileName,
									aesKeyBase64,
									aesIVHashBase64,
									encryptedHashBase64,
									ZipSumBase64,
									lengthFile,
									lengthEncryptFile,
									xmlGZipEncrypt,
									this.Dokument.KodFormularza,
									this.Dokument.KodSystemowy,
									this.Dokument.WersjaSchemy,
									this.Dokument.RodzajDokumentuJPK
									);
				}
				else
				{
					wynik.Message = "Wystąpił błąd podczas odczytu pliku Xml (OknoPodpis - funkcja GenerateXmlJpg)" + Environment.NewLine +
									"Struktura pliku Xml jest niepoprawna. Dokument lub często powtarzający się problem należ wysłać do twórcy oprogramowania." + Environment.NewLine +
									"Wystąpił błąd podczas odczytania pliku xml";
					wynik.Success = false;
				}
			}
			catch (Exception ex)
			{
				// Any exception leaves jpkTools null, because it is assigned only after the
				// constructor call completes.
				wynik.Success = false;
				wynik.Message = "Wystąpił błąd podczas zapisu pliku (OknoPodpis - funkcja GenerateXmlJpg)";
				wynik.Details = ExceptionExtension.ErrorInfo(ex);
			}

			return wynik;
		}

		#region button Close
		private void Close_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}
		#endregion
	}
}
