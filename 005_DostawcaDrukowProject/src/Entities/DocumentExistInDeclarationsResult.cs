using System;

namespace DostawcaDrukowProject.Entities
{
	/// <summary>
	/// klasa jest to klasa, która zawiera rezultat sprawdzania istnienia deklaracji w Files Manager
	/// </summary>
    public class DocumentExistInDeclarationsResult
    {
        /// <summary>
        /// Status sprawdzania istnienie deklaracji w Files Manager.
        /// </summary>
        public StatusOperacji.Status Status { get; private set; }

        /// <summary>
        /// Informacja czy deklaracja występóje na serwerze.
        /// </summary>
        public bool DocumentExist { get; private set; }

        /// <summary>
        /// Data utworzenia dokumentu na serwerze.
        /// </summary>
        public DateTime? DocumentCreationDateTime { get; private set; }

        /// <summary>
        /// Konstruktor obiektu.
        /// </summary>
        /// <param name="status">Status sprawdzania istnienie deklaracji w Files Manager.</param>
        /// <param name="documentExist">Informacja czy deklaracja występóje na serwerze.</param>
        /// <param name="documentCreationDateTime">Data utworzenia dokumentu na serwerze.</param>
        public DocumentExistInDeclarationsResult(StatusOperacji.Status status, Boolean documentExist, DateTime? documentCreationDateTime)
        {
            // All three properties are set only here, so a result is fixed once built. The
            // creation date is nullable and stored independently of DocumentExist and Status; the
            // constructor does not tie them together, so callers must check each value rather than
            // assume a date accompanies an existing document.
            Status = status;
            DocumentExist = documentExist;
            DocumentCreationDateTime = documentCreationDateTime;
        }

    }
}
