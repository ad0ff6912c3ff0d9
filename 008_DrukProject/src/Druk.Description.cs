/*
 * Holds the descriptive data of a printout (creation and modification dates, identifier, names,
 * note, source, size, schema version strings, pages, print options) and reports each change
 * through OnPropertyChanged. Most setters compare the new value with the stored one first and stay
 * silent when they match. The pages and print options raise the event on every assignment. Two
 * child objects are subscribed to on assignment, and their own change events are passed up as
 * notifications from this printout.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows;
using System.Linq.Expressions;
using ClassExtensionProject;
using DrukProject.Import.Interfaces;
using DrukProject.Interfejsy;
using DrukProject.ElectronicFinancialStatements;
using DrukProject.ElectronicFinancialStatements.AdditionalInformation;
using DrukProject.ExternalAttachments.Entities;

namespace DrukProject
{
	/// <summary>
	/// Reprezentuje wydruk.
	/// </summary>
	[XmlInclude(typeof(DrukNarzedziowy))]
	public partial class Druk : MarshalByRefObject, IImportDruk, INotifyPropertyChanged, IMinAppVersionsBackwardCompatible
	{
		/// <summary>
		/// Backing fields for the properties below. Setters write here before raising the change
		/// event, so listeners read the new value.
		/// </summary>
		private int _Szerokosc;
		private string _UpoSchemaVersion;
		private string _UpoFinancialStatementSchemaVersion;
		private int _Wysokosc;
		private bool _CanAppendFinancialStatementAdditionalInfo;
		private DateTime _DataUtworzenia;
		private DateTime _DataModyfikacji;
		private Guid _Id;
		private string _Nazwa;
		private string _NazwaSkrocona;
		private string _Uwaga;
		private string _Zrodlo;
		#region Data utworzenia
		public DateTime DataUtworzenia
		{
			get { return _DataUtworzenia; }
			set
			{
				// The equality check means that assigning the current date again raises no event.
				if (_DataUtworzenia != value)
				{
					_DataUtworzenia = value;
					OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.DataUtworzenia));
				}
			}
		}
		#endregion

		#region Data modyfikacji
		public DateTime DataModyfikacji
		{
			get { return _DataModyfikacji; }
			set
			{
				if (_DataModyfikacji != value)
				{
					_DataModyfikacji = value;
					OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.DataModyfikacji));
				}
			}
		}
		#endregion
		public Guid Id
		{
			get { return _Id; }
			set { if (_Id != value) { _Id = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.Id)); } }
		}
		#region Nazwa
		public string Nazwa
		{
			// Only this getter turns a stored null into an empty string. The other string getters
			// return null as stored.
			get { return _Nazwa ?? string.Empty; }
			// string.Compare treats two nulls as equal but null as less than "". So assigning ""
			// over a null name raises the event, even though the getter returns "" both before and
			// after.
			set { if (string.Compare(_Nazwa, value) != 0) { _Nazwa = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.Nazwa)); } }
		}
		#endregion


		public string NazwaSkrocona
		{
			get { return _NazwaSkrocona; }
			set { if (string.Compare(_NazwaSkrocona, value) != 0) { _NazwaSkrocona = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.NazwaSkrocona)); } }
		}

		public List<Strona> Strony
		{
			get { return _Pages; }
			// There is no comparison here, so re-assigning the same list still raises the event.
			set { _Pages = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.Strony)); }
		}

		
		#region Uwaga
		public string Uwaga
		{
			get { return _Uwaga; }
			set { if (string.Compare(_Uwaga, value) != 0) { _Uwaga = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.Uwaga)); } }
		}
		#endregion

		#region Zrodlo
		public string Zrodlo
		{
			get { return _Zrodlo; }
			set { if (string.Compare(_Zrodlo, value) != 0) { _Zrodlo = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.Zrodlo)); } }
		}
		#endregion

		#region Szerokosc
		public int Szerokosc
		{
			get { return _Szerokosc; }
			set { if (_Szerokosc != value) { _Szerokosc = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.Szerokosc)); } }
		}
		#endregion

		public string UpoSchemaVersion
		{
			get { return _UpoSchemaVersion; }
			set { if (string.Compare(_UpoSchemaVersion, value) != 0) { _UpoSchemaVersion = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.UpoSchemaVersion)); } }
		}

		public string UpoFinancialStatementSchemaVersion
		{
			get { return _UpoFinancialStatementSchemaVersion; }
			set { if (string.Compare(_UpoFinancialStatementSchemaVersion, value) != 0) { _UpoFinancialStatementSchemaVersion = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.UpoFinancialStatementSchemaVersion)); } }
		}

		#region Wysokosc
		public int Wysokosc
		{
			get { return _Wysokosc; }
			set { if (_Wysokosc != value) { _Wysokosc = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.Wysokosc)); } }
		}
		#endregion

		public OpcjeWydruku OpcjeWydruku
		{
			get { return _UstawieniaWydruku; }
			// Like Strony, this raises the event on every assignment, including the same instance.
			set { _UstawieniaWydruku = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.OpcjeWydruku)); }
		}

		public bool CanAppendFinancialStatementAdditionalInfo
		{
			get => _CanAppendFinancialStatementAdditionalInfo;
			set
			{
				if (_CanAppendFinancialStatementAdditionalInfo != value)
				{
					_CanAppendFinancialStatementAdditionalInfo = value;
					OnPropertyChanged(this, nameof(CanAppendFinancialStatementAdditionalInfo));
				}
			}
		}

		public AdditionalInformation FinancialStatementAdditionalInformation
		{
			get => _AdditionalInformation;
			set
			{
				// Detach from the outgoing object so that it stops forwarding its changes to this
				// printout.
				if (_AdditionalInformation != null)
				{
					_AdditionalInformation.PropertyChanged -= _financialStatementAdditionalInformation_PropertyChanged;
				}

				_AdditionalInformation = value;

				if (_AdditionalInformation != null)
				{
					// Removing before adding keeps the handler attached once when the same
					// instance is assigned again. Removing a handler that is not attached does
					// nothing.
					_AdditionalInformation.PropertyChanged -= _financialStatementAdditionalInformation_PropertyChanged;
					_AdditionalInformation.PropertyChanged += _financialStatementAdditionalInformation_PropertyChanged;
				}

				// This is raised even when null or the same instance is assigned.
				OnPropertyChanged(this, nameof(FinancialStatementAdditionalInformation));
			}
		}

		/// <summary>
		/// Each change in the child yields two notifications. For example, when the child raises
		/// "X", listeners get one with the child as sender and "X", then one with this printout as
		/// sender and this property's name.
		/// </summary>
		private void _financialStatementAdditionalInformation_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			//hack jak w DrukInfo
			OnPropertyChanged(sender, e.PropertyName);
			OnPropertyChanged(this, nameof(FinancialStatementAdditionalInformation));
		}

		public ExternalAttachmentsInformation ExternalAttachmentsInformation
		{
			get => _ExternalAttachmentsInformation;
			set
			{
				// Same subscribe pattern as FinancialStatementAdditionalInformation: unhook the
				// old object, store the new one, then hook it exactly once.
				if(_ExternalAttachmentsInformation != null)
				{
					_ExternalAttachmentsInformation.PropertyChanged -= _externalAttachmentsInformation_PropertyChanged;
				}

				_ExternalAttachmentsInformation = value;

				if(_ExternalAttachmentsInformation != null)
				{
					_ExternalAttachmentsInformation.PropertyChanged -= _externalAttachmentsInformation_PropertyChanged;
					_ExternalAttachmentsInformation.PropertyChanged += _externalAttachmentsInformation_PropertyChanged;
				}

				OnPropertyChanged(this, nameof(ExternalAttachmentsInformation));
			}
		}

		/// <summary>
		/// Passes the child's change on with its original sender and name, then reports
		/// ExternalAttachmentsInformation as changed on this printout.
		/// </summary>
		private void _externalAttachmentsInformation_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			//hack jak w _financialStatementAdditionalInformation_PropertyChanged
			OnPropertyChanged(sender, e.PropertyName);
			OnPropertyChanged(this, nameof(ExternalAttachmentsInformation));
		}
	}
}
