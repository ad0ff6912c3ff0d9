/*
 * Stores the VAT bank-account status check kept for one Kontrahent as an NHibernate entity. It
 * records the status, the report date, the time the query was made and the request identifier.
 * Setters raise PropertyChanged through a single helper, using names taken from MembersOf
 * expressions. FillDataWithResult copies a check result into the four status fields, and ClearData
 * resets them. Static methods count rows by query date or by status, using a caller-supplied
 * ISession.
 */
using System;

using System.Collections.Generic;

using System.Linq;


using BazaKontrahentowProject.Enums;

using System.ComponentModel;

using BazaKontrahentowProject.Interfaces;

using ClassExtensionProject;

using NHibernate;



namespace BazaKontrahentowProject.Entities

{
    public class KontrahentStatusKonta : INotifyPropertyChanged, IModifyTimeRegistrable, IAddRowGuid

    {



        private int version;



        private int id;



        private String rowGuid;



        private DateTime dataDodania;



        private DateTime? dataModyfikacji;



        private AccountStatusKind statusKontaPodatnikaVat;



        private DateTime? dataRaportuStatusuKontaPodatnikaVat;



        private DateTime? dataWywolaniaZapytaniaRaportuStatusuKontaPodatnikaVat;



        private String identyfikatorZapytaniaPrzypisaneKonto;



        /// <summary>
        /// Parameterless constructor used by NHibernate when materialising rows. Kontrahent is left
        /// null until set.
        /// </summary>
        public KontrahentStatusKonta()

        {



        }



        public KontrahentStatusKonta(Kontrahent kontrahent)

        {

            this.Kontrahent = kontrahent;

        }



        public virtual event PropertyChangedEventHandler PropertyChanged;



        private void NotifyPropertyChanged(String info)

        {

            if (PropertyChanged != null)

            {

                PropertyChanged(this, new PropertyChangedEventArgs(info));

            }

        }





        public static IEnumerable<KontrahentStatusKonta> ListAll(ISession session)

        {

            return session.QueryOver<KontrahentStatusKonta>().List();

        }



        /// <summary>
        /// Counts rows whose query time is set and strictly later than dateToCompare. With
        /// dateToCompare at 10:00, a row queried at 10:00 or never queried is not counted, while
        /// one queried at 10:01 is. The count runs in the database via RowCount.
        /// </summary>
        public static int CountAccountStatusDontNeedToBeUpdated(DateTime dateToCompare, ISession session)

        {

            return session.QueryOver<KontrahentStatusKonta>().Where(x => x.DataWywolaniaZapytaniaRaportuStatusuKontaPodatnikaVat != null && x.DataWywolaniaZapytaniaRaportuStatusuKontaPodatnikaVat.Value > dateToCompare).RowCount();

        }



        /// <summary>
        /// Rows in any other status, including BRAK_DANYCH, are counted neither here nor in
        /// CountAccountStatusVerifiedNegative.
        /// </summary>
        public static int CountAccountStatusVerifiedPostive(ISession session)

        {

            return session.QueryOver<KontrahentStatusKonta>().Where(x => x.StatusKontaPodatnikaVat == AccountStatusKind.RACHUNEK_PRZYPISANY_DO_PODATNIKA).RowCount();

        }



        public static int CountAccountStatusVerifiedNegative(ISession session)

        {

            return session.QueryOver<KontrahentStatusKonta>().Where(x => x.StatusKontaPodatnikaVat == AccountStatusKind.RACHUNEK_NIE_JEST_PRZYPISANY_DO_PODATNIKA).RowCount();

        }



        /// <summary>
        /// Auto-property: assigning it raises no PropertyChanged, unlike the other mapped
        /// properties.
        /// </summary>
        public virtual Kontrahent Kontrahent { get; set; }

        public virtual int Version

        {

            get { return this.version; }

            set

            {

                if (this.version != value)

                {

                    this.version = value;

                    this.NotifyPropertyChanged(MembersOf<KontrahentStatusKonta>.GetName(x => x.Version));

                }

            }

        }



        public virtual int Id

        {

            get { return this.id; }

            set

            {

                if (this.id != value)

                {

                    this.id = value;

                    this.NotifyPropertyChanged(MembersOf<KontrahentStatusKonta>.GetName(x => x.Id));

                }

            }

        }



        public virtual string RowGuid

        {

            get { return this.rowGuid; }

            set

            {

                if (this.rowGuid != value)

                {

                    this.rowGuid = value;

                    this.NotifyPropertyChanged(MembersOf<KontrahentStatusKonta>.GetName(x => x.RowGuid));

                }

            }

        }



        public virtual DateTime DataDodania

        {

            get { return this.dataDodania; }

            set

            {

                // DateTime.Compare looks only at ticks, so a value that differs only in Kind
                // counts as equal and is not stored.
                if (DateTime.Compare(this.dataDodania, value) != 0)

                {

                    this.dataDodania = value;

                    this.NotifyPropertyChanged(MembersOf<KontrahentStatusKonta>.GetName(x => x.DataDodania));

                }

            }

        }



        public virtual DateTime? DataModyfikacji

        {

            get { return this.dataModyfikacji; }

            set

            {

                // Spells out the nullable cases by hand: both set but different, null to set, or
                // set to null. Two nulls, or equal ticks, leave the field and subscribers
                // untouched.
                if ((this.dataModyfikacji.HasValue && value.HasValue && DateTime.Compare(this.dataModyfikacji.Value, value.Value) != 0)

                    || (!this.dataModyfikacji.HasValue && value.HasValue)

                    || (this.dataModyfikacji.HasValue && !value.HasValue))

                {

                    this.dataModyfikacji = value;

                    this.NotifyPropertyChanged(MembersOf<KontrahentStatusKonta>.GetName(x => x.DataModyfikacji));

                }

            }

        }



        public virtual AccountStatusKind StatusKontaPodatnikaVat

        {

            get { return this.statusKontaPodatnikaVat; }

            set

            {

                if (this.statusKontaPodatnikaVat != value)

                {

                    this.statusKontaPodatnikaVat = value;

                    this.NotifyPropertyChanged(MembersOf<KontrahentStatusKonta>.GetName(x => x.StatusKontaPodatnikaVat));

                }

            }

        }



        public virtual DateTime? DataRaportuStatusuKontaPodatnikaVat

        {

            get { return this.dataRaportuStatusuKontaPodatnikaVat; }

            set

            {

                if (this.dataRaportuStatusuKontaPodatnikaVat != value)

                {

                    this.dataRaportuStatusuKontaPodatnikaVat = value;

                    this.NotifyPropertyChanged(MembersOf<KontrahentStatusKonta>.GetName(x => x.DataRaportuStatusuKontaPodatnikaVat));

                }

            }

        }



        public virtual DateTime? DataWywolaniaZapytaniaRaportuStatusuKontaPodatnikaVat

        {

            get { return this.dataWywolaniaZapytaniaRaportuStatusuKontaPodatnikaVat; }

            set

            {

                if (this.dataWywolaniaZapytaniaRaportuStatusuKontaPodatnikaVat != value)

                {

                    this.dataWywolaniaZapytaniaRaportuStatusuKontaPodatnikaVat = value;

                    this.NotifyPropertyChanged(MembersOf<KontrahentStatusKonta>.GetName(x => x.DataWywolaniaZapytaniaRaportuStatusuKontaPodatnikaVat));

                }

            }

        }



        public virtual String IdentyfikatorZapytaniaPrzypisaneKonto

        {

            get { return this.identyfikatorZapytaniaPrzypisaneKonto; }

            set

            {

                // No equality check here, so every assignment raises PropertyChanged, even when
                // the same identifier, or null twice, is assigned.
                this.identyfikatorZapytaniaPrzypisaneKonto = value;

                this.NotifyPropertyChanged(MembersOf<KontrahentStatusKonta>.GetName(x => x.IdentyfikatorZapytaniaPrzypisaneKonto));

            }

        }



        /// <summary>
        /// Resets through the properties, so subscribers receive an event for each field that
        /// actually changes, plus always one for IdentyfikatorZapytaniaPrzypisaneKonto. Version,
        /// Id, RowGuid, the dates of addition and modification, and Kontrahent are kept.
        /// </summary>
        public virtual void ClearData()

        {

            DataRaportuStatusuKontaPodatnikaVat = default(DateTime?);

            DataWywolaniaZapytaniaRaportuStatusuKontaPodatnikaVat = default(DateTime?);

            StatusKontaPodatnikaVat = AccountStatusKind.BRAK_DANYCH;

            IdentyfikatorZapytaniaPrzypisaneKonto = null;

        }

        /// <summary>
        /// The result must not be null. Values are copied field by field through the setters, so
        /// the status event fires before the date and request events, and only for fields whose
        /// value changed, except the always-raised request identifier.
        /// </summary>
        public virtual void FillDataWithResult(IVatStatusResult vatStatusResult)

        {

            this.StatusKontaPodatnikaVat = vatStatusResult.AccountStatusKind;

            this.DataRaportuStatusuKontaPodatnikaVat = vatStatusResult.ResultDate;

            this.DataWywolaniaZapytaniaRaportuStatusuKontaPodatnikaVat = vatStatusResult.QueryDate;

            this.IdentyfikatorZapytaniaPrzypisaneKonto = vatStatusResult.RequestId;

        }

    }

}
