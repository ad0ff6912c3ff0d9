using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace IxraVo
{
	#region
	using BazaKontrahentowProject.CollectionsViewSource;
	using BazaKontrahentowProject.Entities;
	using DrukarkaDokumentuVATProject;
	using DrukProject.ElectronicFinancialStatements.Containers;
	using DrukProject.ElectronicFinancialStatements.Packaging;
	using DrukProject.Entities.Package;
	using DrukProject.Entities.Package.Saving;
	using DrukProject.MessageService;
	using IxraVo.Klasy;
	using ElectronicFinancialStatements.ExportPdf;
	using ElectronicFinancialStatements.Messages;
	using ExceptionExtension;
	using Nordazo.StatusOperacji.Entities.Status.Operacja;
	using Nordazo.XmlTools;
	using InternetConnections;
	using Message.View;
	using Mvvm.ViewModel;
	using Newtonsoft.Json;
	using OkresRozliczeniowy.ViewModel;
	using StatusPrezentacji.ViewModel;
	using System;
	using System.ComponentModel;
	using System.Web.Services.Description;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media.Animation;
	using System.Xaml;
	using Printing;
	using DrukProject.ElectronicFinancialStatements.Interfaces;
	using Nordazo.XmlTools.Entities;
	using Message;
	using KonfiguracjaUzytkownikaProjekt.Constants;
	using ElectronicFinancialStatements;
	#endregion

	public partial class OknoModulEDeklaracje : Window, IPackageSaver, IManageFinancialStatementStatus, IGettingUpo, INotifyPropertyChanged, IDisposable, IFormsPdfExporter
	{
		/// <summary>
		/// True when the filter item's id, as returned by PobierzIdFiltra, equals the creation-date
		/// default id held in ustawieniaFiltrow, so the check follows whatever default those
		/// settings hold.
		/// </summary>
		private bool IsDefaultCreationDateFilter(CreationDateFilterItem c)
		{
			return (PobierzIdFiltra(c) == ustawieniaFiltrow.CreationDateDefaultFilterId);
		}

		/// <summary>
		/// Both arguments are ignored; every refresh request reloads the list through OdswiezListe
		/// with true.
		/// </summary>
		private void OnRefreshRequested(object c, EventArgs d)
		{
			OdswiezListe(true);
		}

		/// <summary>
		/// Matches by Id alone, so a different Dokument instance carrying the same Id as
		/// wybranyDokumentId still counts as selected.
		/// </summary>
		private bool IsSelectedDocument(Dokument c)
		{
			return c.Id == wybranyDokumentId;
		}
	}
}
