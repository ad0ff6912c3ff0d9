/*
 * Immutable bundle of document filter settings: every property is get-only and is assigned once,
 * by a constructor.
 */
using System;

namespace BazaKontrahentowProject.Entities
{
    public class DokumentFiltr
    {
        public Tuple<DateTime?, bool, bool> YearFilter { get; }

        public int MonthFilter { get;  }

        public int ArchiveFilter { get;}

        public AdditionalDocumentFilter AdditionaDocumentFilter { get;  }

        public DokumentFiltr(Tuple<DateTime?, bool, bool> yearFilter, int monthFilter, AdditionalDocumentFilter additionaDocumentFilter, int archiveFilter)
        {
            this.YearFilter = yearFilter;
            this.MonthFilter = monthFilter;
            this.AdditionaDocumentFilter = additionaDocumentFilter;
            this.ArchiveFilter = archiveFilter;
        }

        /// <summary>
        /// Leaves AdditionaDocumentFilter and ArchiveFilter at their type defaults, since this
        /// constructor assigns only the year and month filters.
        /// </summary>
        public DokumentFiltr(Tuple<DateTime?, bool, bool> yearFilter, int monthFilter)
        {
            this.YearFilter = yearFilter;
            this.MonthFilter = monthFilter;
        }
    }
}
