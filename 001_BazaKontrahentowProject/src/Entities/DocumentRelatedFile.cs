using BazaKontrahentowProject.Interfaces;
using NHibernate;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BazaKontrahentowProject.Entities
{
    /// <summary>
    /// Plik dołączony do dokumentu deklaracji (np. plik, który ma zostać wysłany do bramki).
    /// </summary>
    public class DocumentRelatedFile : INotifyPropertyChanged, IAddRowGuid
    {
        /// <summary>
        /// Members are virtual so NHibernate proxies can override them.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when the value differs by default equality; assigning the
        /// same value is silent.
        /// </summary>
        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private int id;
        public virtual int Id { get { return id; } set { Set(ref id, value); } }
        private string rowGuid;
        public virtual string RowGuid { get { return rowGuid; } set { Set(ref rowGuid, value); } }
        private string fileName = string.Empty;
        public virtual string FileName { get { return fileName; } set { Set(ref fileName, value); } }
        private bool shouldSendToDeclarationsService;
        public virtual bool ShouldSendToDeclarationsService { get { return shouldSendToDeclarationsService; } set { Set(ref shouldSendToDeclarationsService, value); } }

        private Dokument document;
        public virtual Dokument Document
        {
            get { return document; }
            // Unlike Set, this always raises the event, even for the same document. It hands the
            // previous and new document to OneToManyAssocSync so the RelatedFiles side stays in
            // step.
            set
            {
                var previous = document;
                document = value;
                HappyNomad.BidirectionalAssociations.OneToManyAssocSync.UpdateOneSide(this, previous, document, nameof(Dokument.RelatedFiles));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Document)));
            }
        }

        /// <summary>
        /// Loads every row without any filter.
        /// </summary>
        public static IEnumerable<DocumentRelatedFile> ListAll(ISession session)
        {
            return session.QueryOver<DocumentRelatedFile>().List();
        }
    }
}
