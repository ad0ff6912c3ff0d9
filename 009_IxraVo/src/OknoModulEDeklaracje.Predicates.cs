using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace IxraVo
{
	#region
	using BazaKontrahentowProject.Entities;
	using DrukProject.Entities.Package;
	using DrukProject.Entities.Package.Saving;
	using IxraVo.Klasy;
	using ElectronicFinancialStatements.ExportPdf;
	using ExceptionExtensionProject;
	using Nordazo.XmlTools;
	using Nordazo.InternetConnection;
	using Newtonsoft.Json;
	using System;
	using System.ComponentModel;
	using System.Web.Services.Description;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media.Animation;
	using System.Xaml;
	using DrukProject.ElectronicFinancialStatements.Interfaces;
	using ElectronicFinancialStatements;
	#endregion

	public partial class OknoModulEDeklaracje : Window, IPackageSaver, IManageFinancialStatementStatus, IGettingUpo, INotifyPropertyChanged, IDisposable, IFormsPdfExporter
	{
		/// <summary>
		/// True when the filter item's id equals the creation-date
		/// default id held in ustawieniaEDeklaracje, so the check follows whatever default those
		/// settings hold.
		/// </summary>
		private bool IsDefaultCreationDateFilter(CreationDateFilterItem c)
		{
			return (c.Id == ustawieniaEDeklaracje.CreationDateDefaultFilterId);
		}

		/// <summary>
		/// Both arguments are ignored; every refresh request reloads the list.
		/// </summary>
		private void OnRefreshRequested(object c, EventArgs d)
		{
			gridViewModel.RefreshDokuments();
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
