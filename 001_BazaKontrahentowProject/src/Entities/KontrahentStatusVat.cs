/*
 * Holds the VAT taxpayer status found for one Kontrahent: the status kind, the report and query
 * dates, the request identifier, the addresses, and the registration, denial, removal and
 * restoration details. FillDataWithResult copies an IVatStatusResult into these properties, and
 * ClearData resets them to BRAK_DANYCH with the other lookup fields set to null. Every write goes
 * through a property setter that raises PropertyChanged, with the name taken from a lambda through
 * MembersOf. The setters up to DataWywolaniaZapytaniaRaportuStatusuPodatnikaVat raise the event
 * only when the value differs. The setters from IdentyfikatorZapytaniaStatusVat onward raise it on
 * every assignment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using NHibernate;
using BazaKontrahentowProject.Interfaces;
using ExceptionExtensionProject;
using ClassExtensionProject;
using BazaKontrahentowProject.Enums;

namespace BazaKontrahentowProject.Entities
{
	/// <summary>
	/// All public members are virtual, which NHibernate needs in order to build lazy-loading
	/// proxies for the entity returned by ListAll.
	/// </summary>
	public class KontrahentStatusVat : INotifyPropertyChanged, IModifyTimeRegistrable, IAddRowGuid
	{
		private int version;
		private int id;
		private string rowGuid;

		private DateTime dataDodania;
		private DateTime? dataModyfikacji;

		/// <summary>
		/// NHibernate creates entities through a parameterless constructor; with it, Kontrahent
		/// stays null until it is assigned.
		/// </summary>
		public KontrahentStatusVat()
		{

		}

		/// <summary>
		/// Sets only the owner, so StatusPodatnikaVat keeps the enum's default zero value until
		/// FillDataWithResult or ClearData runs.
		/// </summary>
		public KontrahentStatusVat(Kontrahent kontrahent)
		{
			this.Kontrahent = kontrahent;
		}

        private VatStatusKind statusPodatnikaVat;
        private DateTime? dataRaportuStatusuPodatnikaVat;
		private DateTime? dataWywolaniaZapytaniaRaportuStatusuPodatnikaVat;
		private String identyfikatorZapytaniaStatusVat;

        private String workingAddress;
        private String residenceAddress;
        private DateTime? registrationDate;
        private DateTime? registrationDenialDate;
        private String registrationDenialBasis;
        private DateTime? removalDate;
        private String removalBasis;
        private DateTime? restorationDate;
        private String restorationBasis;

		/// <summary>
		/// Reads every row of this entity in the session with no filter and returns it as a
		/// materialised list.
		/// </summary>
		public static IEnumerable<KontrahentStatusVat> ListAll(ISession session)
		{
			return session.QueryOver<KontrahentStatusVat>().List();
		}

		public virtual event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The null check lets setters run when nothing is subscribed, without throwing
		/// NullReferenceException.
		/// </summary>
		private void NotifyPropertyChanged(String info)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

		/// <summary>
		/// Auto-property with no notification, so assigning the owner raises no PropertyChanged
		/// event.
		/// </summary>
		public virtual Kontrahent Kontrahent { get; set; }
		
		public virtual int Version
		{
			get { return version; }
			set
			{
				if (version != value)
				{
					version = value;
					NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.Version));
				}
			}
		}

		public virtual int Id
		{
			get { return id; }
			set
			{
				if (id != value)
				{
					id = value;
					NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.Id));
				}
			}
		}

		public virtual string RowGuid
		{
			get { return rowGuid; }
			set
			{
				if (rowGuid != value)
				{
					rowGuid = value;
					NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.RowGuid));
				}
			}
		}

		public virtual DateTime DataDodania
		{
			get { return dataDodania; }
			set
			{
				// DateTime.Compare looks only at ticks, so two values with equal ticks but a
				// different Kind count as equal and raise no event.
				if (DateTime.Compare(dataDodania, value) != 0)
				{
					dataDodania = value;
					NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.DataDodania));
				}
			}
		}

		public virtual DateTime? DataModyfikacji
		{
			get { return dataModyfikacji; }
			set
			{
				// Raises the event when both values exist and differ, or when exactly one of them
				// is null. For example, null to null stays silent, null to a date fires, and a
				// date to the same date stays silent.
				if (dataModyfikacji.HasValue && value.HasValue && DateTime.Compare(dataModyfikacji.Value, value.Value) != 0 ||
					!dataModyfikacji.HasValue && value.HasValue ||
					dataModyfikacji.HasValue && !value.HasValue)
				{
					dataModyfikacji = value;
					NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.DataModyfikacji));					
				}
			}
		}

        public virtual VatStatusKind StatusPodatnikaVat
        {
            get { return statusPodatnikaVat; }
            set
            {
                if (statusPodatnikaVat != value)
                {
                    statusPodatnikaVat = value;
                    NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.StatusPodatnikaVat));
                }
            }
        }

        public virtual DateTime? DataRaportuStatusuPodatnikaVat
        {
            get { return dataRaportuStatusuPodatnikaVat; }
            set
            {
                // The lifted != on DateTime? treats null and null as equal, and null and any date
                // as different.
                if (dataRaportuStatusuPodatnikaVat != value)
                {
                    dataRaportuStatusuPodatnikaVat = value;
                    NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.DataRaportuStatusuPodatnikaVat));
                }
            }
        }

		public virtual DateTime? DataWywolaniaZapytaniaRaportuStatusuPodatnikaVat
		{
			get { return dataWywolaniaZapytaniaRaportuStatusuPodatnikaVat; }
			set
			{
				if (dataWywolaniaZapytaniaRaportuStatusuPodatnikaVat != value)
				{
					dataWywolaniaZapytaniaRaportuStatusuPodatnikaVat = value;
					NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.DataWywolaniaZapytaniaRaportuStatusuPodatnikaVat));
				}
			}
		}

		/// <summary>
		/// This setter has no equality check, so assigning the same string again still raises
		/// PropertyChanged; the address, date and basis setters below behave the same way.
		/// </summary>
		public virtual String IdentyfikatorZapytaniaStatusVat
		{
			get { return identyfikatorZapytaniaStatusVat; }
			set 
			{
				identyfikatorZapytaniaStatusVat = value;
				NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.IdentyfikatorZapytaniaStatusVat));
			}
		}

        public virtual String WorkingAddress
        {
            get { return workingAddress; }set{
                workingAddress = value;
                NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.WorkingAddress));
            }
        }
        public virtual String ResidenceAddress { 
            get{
                return residenceAddress;
            }
            set{
                residenceAddress = value;
                NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.ResidenceAddress));
            }
        }
        public virtual DateTime? RegistrationDate { 
            get{
                return registrationDate;
            }
            set{
                registrationDate = value;
                NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.RegistrationDate));
            }
        }
        public virtual DateTime? RegistrationDenialDate { 
            get{
                return registrationDenialDate;
            }
            set{
                registrationDenialDate = value;
                NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.RegistrationDenialDate));
            }
        }
        public virtual String RegistrationDenialBasis { 
            get{
                return registrationDenialBasis;
            }
            set{
                registrationDenialBasis = value;
                NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.RegistrationDenialBasis));
            }
        }
        public virtual DateTime? RemovalDate { 
            get{
                return removalDate;
            }
            set{
                removalDate = value;
                NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.RemovalDate));
            }
        }
        public virtual String RemovalBasis { 
            get{
                return removalBasis;
            }
            set{
                removalBasis = value;
                NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.RemovalBasis));
            }
        }
        public virtual DateTime? RestorationDate { 
            get{
                return restorationDate;
            }
            set{
                restorationDate = value;
                NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.RestorationDate));
            }
        }
        public virtual String RestorationBasis { 
            get{
                return restorationBasis;
            }
            set{
                restorationBasis = value;
                NotifyPropertyChanged(MembersOf<KontrahentStatusVat>.GetName(x => x.RestorationBasis));
            }
        }
            

        /// <summary>
        /// Resets only the lookup fields. Id, Version, RowGuid, DataDodania, DataModyfikacji and
        /// Kontrahent are left as they are. Each line goes through its setter, so a call can raise
        /// several events, and the unconditional setters fire even when the value is already null.
        /// </summary>
        public virtual void ClearData()
        {
            this.DataRaportuStatusuPodatnikaVat = null;
			this.DataWywolaniaZapytaniaRaportuStatusuPodatnikaVat = null;
            this.StatusPodatnikaVat = VatStatusKind.BRAK_DANYCH;
			this.IdentyfikatorZapytaniaStatusVat = null;
            this.WorkingAddress = null;
            this.ResidenceAddress = null;
            this.RegistrationDate = null;
            this.RegistrationDenialDate = null;
            this.RegistrationDenialBasis = null;
            this.RemovalDate = null;
            this.RemovalBasis = null;
            this.RestorationDate = null;
            this.RestorationBasis = null;
        }
        /// <summary>
        /// A null result is ignored and the current data stays. Otherwise every lookup field is
        /// overwritten, including with nulls from the result, so no value from an earlier lookup
        /// survives in these fields.
        /// </summary>
        public virtual void FillDataWithResult(IVatStatusResult vatStatusResult)
        {
            if (vatStatusResult != null)
            {
                this.StatusPodatnikaVat = vatStatusResult.ResultStatusKind;
                this.DataRaportuStatusuPodatnikaVat = vatStatusResult.ResultDate;
				this.DataWywolaniaZapytaniaRaportuStatusuPodatnikaVat = vatStatusResult.QueryDate;
				this.IdentyfikatorZapytaniaStatusVat = vatStatusResult.RequestId;
                this.WorkingAddress = vatStatusResult.WorkingAddress;
                this.ResidenceAddress = vatStatusResult.ResidenceAddress;
                this.RegistrationDate = vatStatusResult.RegistrationDate;
                this.RegistrationDenialDate = vatStatusResult.RegistrationDenialDate;
                this.RegistrationDenialBasis = vatStatusResult.RegistractionDenialBasis;
                this.RemovalDate = vatStatusResult.RemovalDate;
                this.RemovalBasis = vatStatusResult.RemovalBasis;
                this.RestorationDate = vatStatusResult.RestorationDate;
                this.RestorationBasis = vatStatusResult.RestorationBasis;
            }
        }
    }
}
