using BazaKontrahentowProject.Interfaces;
using NHibernate;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BazaKontrahentowProject.Entities
{
    /// <summary>
    /// Osoba kontaktowa podmiotu. Usunięcie tylko oznacza rekord (IsDeleted).
    /// </summary>
    public class Kontakt : INotifyPropertyChanged, IModifyTimeRegistrable, IAddRowGuid, ISoftDeletable
    {
        /// <summary>
        /// Members are virtual so NHibernate proxies can override them.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns whether the value changed; setting the same value raises no event.
        /// </summary>
        private bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }

        private int id;
        public virtual int Id { get { return id; } set { Set(ref id, value); } }
        private string rowGuid;
        public virtual string RowGuid { get { return rowGuid; } set { Set(ref rowGuid, value); } }
        private DateTime dataDodania;
        public virtual DateTime DataDodania { get { return dataDodania; } set { Set(ref dataDodania, value); } }
        private DateTime? dataModyfikacji;
        public virtual DateTime? DataModyfikacji { get { return dataModyfikacji; } set { Set(ref dataModyfikacji, value); } }
        private bool isDeleted;
        /// <summary>
        /// Removal only sets this flag; the row stays in the table.
        /// </summary>
        public virtual bool IsDeleted { get { return isDeleted; } set { Set(ref isDeleted, value); } }

        private Kontrahent kontrahent;
        public virtual Kontrahent Kontrahent { get { return kontrahent; } set { Set(ref kontrahent, value); } }

        private string nazwa;
        public virtual string Nazwa { get { return nazwa; } set { Set(ref nazwa, value); } }
        private string imie;
        public virtual string Imie { get { return imie; } set { Set(ref imie, value); } }
        private string nazwisko;
        public virtual string Nazwisko { get { return nazwisko; } set { Set(ref nazwisko, value); } }
        private string telefon;
        public virtual string Telefon { get { return telefon; } set { Set(ref telefon, value); } }
        private string fax;
        public virtual string Fax { get { return fax; } set { Set(ref fax, value); } }
        private string email;
        public virtual string Email { get { return email; } set { Set(ref email, value); } }

        public virtual string NazwaNazwiskoImie
        {
            // Blank parts are skipped and the rest trimmed: Nazwa "Biuro", Nazwisko " Dział ",
            // Imie null gives "Biuro Dział".
            get { return string.Join(" ", new[] { Nazwa, Nazwisko, Imie }.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim())); }
        }

        public virtual string ImieNazwisko
        {
            // When both parts are blank the result is an empty string.
            get { return string.Join(" ", new[] { Imie, Nazwisko }.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim())); }
        }

        public override string ToString()
        {
            return NazwaNazwiskoImie;
        }

        /// <summary>
        /// Ties the contact to the contractor and takes its name.
        /// </summary>
        public virtual void CopyData(Kontrahent kontrahent)
        {
            // kontrahent must not be null. Nazwa is overwritten with the contractor's full name.
            Kontrahent = kontrahent;
            Nazwa = kontrahent.NazwaPelnaKontrahenta;
        }

        public static IEnumerable<Kontakt> Lista(ISession session)
        {
            // Returns every row, including contacts marked IsDeleted.
            return session.QueryOver<Kontakt>().List();
        }
    }
}
