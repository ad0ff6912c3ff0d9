using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Interfaces;
using NHibernate;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BazaKontrahentowProject.Entities
{
    /// <summary>
    /// Relacja między dwoma podmiotami: Kontrahent1 jest dla Kontrahent2 tym, co mówi Relacja. Usunięcie tylko oznacza rekord.
    /// </summary>
    public class KontrahentRelacja : INotifyPropertyChanged, IModifyTimeRegistrable, IAddRowGuid, ISoftDeletable
    {
        /// <summary>
        /// Members are virtual so NHibernate can proxy the entity.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        private bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            // Raises the change directly, since no property here is derived from another.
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
        public virtual bool IsDeleted { get { return isDeleted; } set { Set(ref isDeleted, value); } }

        private Kontrahent kontrahent1;
        public virtual Kontrahent Kontrahent1 { get { return kontrahent1; } set { Set(ref kontrahent1, value); } }
        private Kontrahent kontrahent2;
        public virtual Kontrahent Kontrahent2 { get { return kontrahent2; } set { Set(ref kontrahent2, value); } }
        private RelacjeMiedzyKontrahentami relacja;
        public virtual RelacjeMiedzyKontrahentami Relacja { get { return relacja; } set { Set(ref relacja, value); } }

        /// <summary>
        /// 0 stands for a missing subject. A subject not yet saved also has Id 0.
        /// </summary>
        public virtual int IdKontrahent1 { get { return Kontrahent1 == null ? 0 : Kontrahent1.Id; } }
        public virtual int IdKontrahent2 { get { return Kontrahent2 == null ? 0 : Kontrahent2.Id; } }

        public static IEnumerable<KontrahentRelacja> Lista(ISession session)
        {
            // Returns every row, including those marked IsDeleted; no condition is applied here.
            return session.QueryOver<KontrahentRelacja>().List();
        }
    }
}
