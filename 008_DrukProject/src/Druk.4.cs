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
		private int zYkV4jNxte;
		private string aD2VEAmmGP;
		private string M7NVxnQ15u;
		private int p34V3Dl6Ge;
		private bool TsHVq8mPe7;
		private DateTime iLnVh6VK7Q;
		private DateTime h9NV9w75aV;
		private Guid iKOVYa0KPY;
		private string D0BVfQITJj;
		private string u1lVSTLW5j;
		private string P2lVbmDlTi;
		private string of5VUrQugA;
		#region Data utworzenia
		public DateTime DataUtworzenia
		{
			get { return iLnVh6VK7Q; }
			set
			{
				// Notifies only on an actual change, avoiding redundant refreshes of bound views.
				if (iLnVh6VK7Q != value)
				{
					iLnVh6VK7Q = value;
					OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.DataUtworzenia));
				}
			}
		}
		#endregion

		#region Data modyfikacji
		public DateTime DataModyfikacji
		{
			get { return h9NV9w75aV; }
			set
			{
				if (h9NV9w75aV != value)
				{
					h9NV9w75aV = value;
					OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.DataModyfikacji));
				}
			}
		}
		#endregion
		public Guid Id
		{
			get { return iKOVYa0KPY; }
			set { if (iKOVYa0KPY != value) { iKOVYa0KPY = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.Id)); } }
		}
		#region Nazwa
		public string Nazwa
		{
			// Never returns null; a missing name reads as an empty string, while the stored field
			// may still be null.
			get { return D0BVfQITJj ?? string.Empty; }
			// string.Compare treats null as less than any string, so null to empty counts as a
			// change and notifies.
			set { if (string.Compare(D0BVfQITJj, value) != 0) { D0BVfQITJj = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.Nazwa)); } }
		}
		#endregion


		public string NazwaSkrocona
		{
			get { return u1lVSTLW5j; }
			set { if (string.Compare(u1lVSTLW5j, value) != 0) { u1lVSTLW5j = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.NazwaSkrocona)); } }
		}

		public List<Strona> Strony
		{
			get { return _Pages; }
			// No equality check here, so assigning even the same list raises a change; bound page
			// views refresh on every assignment.
			set { _Pages = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.Strony)); }
		}

		
		#region Uwaga
		public string Uwaga
		{
			get { return P2lVbmDlTi; }
			set { if (string.Compare(P2lVbmDlTi, value) != 0) { P2lVbmDlTi = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.Uwaga)); } }
		}
		#endregion

		#region Zrodlo
		public string Zrodlo
		{
			get { return of5VUrQugA; }
			set { if (string.Compare(of5VUrQugA, value) != 0) { of5VUrQugA = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.Zrodlo)); } }
		}
		#endregion

		#region Szerokosc
		public int Szerokosc
		{
			get { return zYkV4jNxte; }
			set { if (zYkV4jNxte != value) { zYkV4jNxte = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.Szerokosc)); } }
		}
		#endregion

		public string UpoSchemaVersion
		{
			get { return aD2VEAmmGP; }
			set { if (string.Compare(aD2VEAmmGP, value) != 0) { aD2VEAmmGP = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.UpoSchemaVersion)); } }
		}

		public string UpoFinancialStatementSchemaVersion
		{
			get { return M7NVxnQ15u; }
			set { if (string.Compare(M7NVxnQ15u, value) != 0) { M7NVxnQ15u = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.UpoFinancialStatementSchemaVersion)); } }
		}

		#region Wysokosc
		public int Wysokosc
		{
			get { return p34V3Dl6Ge; }
			set { if (p34V3Dl6Ge != value) { p34V3Dl6Ge = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.Wysokosc)); } }
		}
		#endregion

		public OpcjeWydruku OpcjeWydruku
		{
			get { return _UstawieniaWydruku; }
			// Raises a change on every assignment, including the same options object.
			set { _UstawieniaWydruku = value; OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.OpcjeWydruku)); }
		}

		public bool CanAppendFinancialStatementAdditionalInfo
		{
			get => TsHVq8mPe7;
			set
			{
				if (TsHVq8mPe7 != value)
				{
					TsHVq8mPe7 = value;
					OnPropertyChanged(this, nameof(CanAppendFinancialStatementAdditionalInfo));
				}
			}
		}

		public AdditionalInformation FinancialStatementAdditionalInformation
		{
			get => _AdditionalInformation;
			set
			{
				// Unsubscribes from the outgoing object first, so an object replaced here no
				// longer raises changes on this form.
				if (_AdditionalInformation != null)
				{
					_AdditionalInformation.PropertyChanged -= _financialStatementAdditionalInformation_PropertyChanged;
				}

				_AdditionalInformation = value;

				if (_AdditionalInformation != null)
				{
					// Removing before adding keeps exactly one subscription even when the same
					// instance is assigned again; a second add would double every forwarded
					// notification.
					_AdditionalInformation.PropertyChanged -= _financialStatementAdditionalInformation_PropertyChanged;
					_AdditionalInformation.PropertyChanged += _financialStatementAdditionalInformation_PropertyChanged;
				}

				OnPropertyChanged(this, nameof(FinancialStatementAdditionalInformation));
			}
		}

		/// <summary>
		/// Forwards each change of the attached additional information twice: once with the inner
		/// object as sender and its own property name, then as a change of
		/// FinancialStatementAdditionalInformation itself, so bindings on either path refresh.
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
				if(_ExternalAttachmentsInformation != null)
				{
					_ExternalAttachmentsInformation.PropertyChanged -= _externalAttachmentsInformation_PropertyChanged;
				}

				_ExternalAttachmentsInformation = value;

				// Detach-then-attach guarantees a single handler when the same attachments object
				// is reassigned.
				if(_ExternalAttachmentsInformation != null)
				{
					_ExternalAttachmentsInformation.PropertyChanged -= _externalAttachmentsInformation_PropertyChanged;
					_ExternalAttachmentsInformation.PropertyChanged += _externalAttachmentsInformation_PropertyChanged;
				}

				OnPropertyChanged(this, nameof(ExternalAttachmentsInformation));
			}
		}

		/// <summary>
		/// Same double forwarding as for the financial statement information: the inner sender and
		/// name first, then the owning property.
		/// </summary>
		private void _externalAttachmentsInformation_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			//hack jak w _financialStatementAdditionalInformation_PropertyChanged
			OnPropertyChanged(sender, e.PropertyName);
			OnPropertyChanged(this, nameof(ExternalAttachmentsInformation));
		}
	}
}
