namespace BazaKontrahentowProject.Mappings.Import
{
    // Import variants: the plain columns of each map (built with forImport), with the identifier assigned from the
    // source row, so that copied rows keep their keys and the references between them. The version is copied as a
    // plain column and no collection is mapped: the link tables are copied through their own entities.

    public class DokumentMapImport : DokumentMap
    {
        /// <summary>
        /// base(true) leaves out Id, Version, optimistic locking and collections (see
        /// KontrahentMap), so each import map adds its own Id.
        /// </summary>
        public DokumentMapImport()
            : base(true)
        {
            // Assigned: NHibernate never generates the key, so every row must carry its Id before
            // it is saved.
            Id(x => x.Id).GeneratedBy.Assigned();
            // Mapped with Map rather than Version, so NHibernate neither increments nor checks it.
            // The copied value is stored unchanged.
            Map(x => x.Version);
        }
    }

    public class DictionaryValueMapImport : DictionaryValueMap
    {
        public DictionaryValueMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
            // The Slownik link is mapped here and loaded eagerly. A Slownik row that is missing
            // loads as null instead of failing the load, though the column itself must hold a
            // value.
            References(x => x.Slownik).NotFound.Ignore().Not.LazyLoad().Not.Nullable();
        }
    }

    public class KontaktHistoriaMapImport : KontaktHistoriaMap
    {
        public KontaktHistoriaMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
            // There is no NotFound.Ignore here, so a KontaktHistoria whose Kontakt row is missing
            // fails to load.
            References(x => x.Kontakt).Not.LazyLoad().Not.Nullable();
        }
    }

    public class KontaktMapImport : KontaktMap
    {
        public KontaktMapImport()
            : base(true)
        {
            // KontaktMap(true) already maps the Kontrahent reference and has no version, so only
            // the Id is added.
            Id(x => x.Id).GeneratedBy.Assigned();
        }
    }

    public class KontrahentMapImport : KontrahentMap
    {
        public KontrahentMapImport()
            : base(true)
        {
            // KontrahentMap(true) also drops the Kontakty, relation and status mappings. Those
            // rows come in through their own import maps.
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Version);
        }
    }

    public class KontrahentRelacjaMapImport : KontrahentRelacjaMap
    {
        public KontrahentRelacjaMapImport()
            : base(true)
        {
            // The two Kontrahent references stay mapped by KontrahentRelacjaMap(true), so the
            // referenced contractors must keep the Ids they had in the source.
            Id(x => x.Id).GeneratedBy.Assigned();
        }
    }

    public class SettingsMapImport : SettingsMap
    {
        public SettingsMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
        }
    }

    public class SlownikMapImport : SlownikMap
    {
        public SlownikMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
        }
    }

    public class UsersMapImport : UsersMap
    {
        public UsersMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Version);
        }
    }

    public class FakturaToZestawienieJPKFAMapImport : FakturaToZestawienieJPKFAMap
    {
        public FakturaToZestawienieJPKFAMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
        }
    }

    public class FakturaMapImport : FakturaMap
    {
        public FakturaMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Version);
        }
    }

    public class FakturaWierszMapImport : FakturaWierszMap
    {
        public FakturaWierszMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Version);
        }
    }

    public class PKPiRToJPK_PKPiRMapImport : PKPiRToJPK_PKPiRMap
    {
        public PKPiRToJPK_PKPiRMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
        }
    }

    public class PKPiRWierszToJPK_PKPiRMapImport : PKPiRWierszToJPK_PKPiRMap
    {
        public PKPiRWierszToJPK_PKPiRMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
        }
    }

    public class ZestawienieJPKFAMapImport : ZestawienieJPKFAMap
    {
        public ZestawienieJPKFAMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Version);
        }
    }

    public class JPK_PKPIRMapImport : JPK_PKPIRMap
    {
        public JPK_PKPIRMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Version);
        }
    }

    public class PKPiRMapImport : PKPiRMap
    {
        public PKPiRMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Version);
        }
    }

    public class PKPiRWierszMapImport : PKPiRWierszMap
    {
        public PKPiRWierszMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Version);
        }
    }

    public class PKPiRSpisZNaturyMapImport : PKPiRSpisZNaturyMap
    {
        public PKPiRSpisZNaturyMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Version);
        }
    }

    public class EWPToJPK_EWPMapImport : EWPToJPK_EWPMap
    {
        public EWPToJPK_EWPMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
        }
    }

    public class EWPWierszToJPK_EWPMapImport : EWPWierszToJPK_EWPMap
    {
        public EWPWierszToJPK_EWPMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
        }
    }

    public class EWPMapImport : EWPMap
    {
        public EWPMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Version);
        }
    }

    public class EWPWierszMapImport : EWPWierszMap
    {
        public EWPWierszMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Version);
        }
    }

    public class JPK_EWPMapImport : JPK_EWPMap
    {
        public JPK_EWPMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Version);
        }
    }

    public class KontrahentStatusVatImport : KontrahentStatusVatMap
    {
        public KontrahentStatusVatImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Version);
        }
    }

    public class KontrahentStatusKontaImport : KontrahentStatusKontaMap
    {
        public KontrahentStatusKontaImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Version);
        }
    }

    public class DocumentRelatedFileMapImport : DocumentRelatedFileMap
    {
        public DocumentRelatedFileMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
        }
    }

    public class ZamowienieMapImport : ZamowienieMap
    {
        public ZamowienieMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Version);
        }
    }

    public class ZamowienieWierszMapImport : ZamowienieWierszMap
    {
        public ZamowienieWierszMapImport()
            : base(true)
        {
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Version);
        }
    }
}
