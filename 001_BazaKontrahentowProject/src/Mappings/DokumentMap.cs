/*
 * Maps the Dokument entity to its table with Fluent NHibernate. Most columns are indexed scalar
 * properties describing the taxpayer, up to two further parties, the tax office and the processing
 * state. The full mapping, chosen by the default constructor, adds versioned optimistic locking,
 * the Id and the cascaded RelatedFiles collection. The forImport mapping keeps only the scalar
 * columns and the tax-office reference.
 */
using BazaKontrahentowProject.Entities;
using FluentNHibernate.Mapping;
using NHibernate.Collection.Observable;

namespace BazaKontrahentowProject.Mappings
{
    public class DokumentMap : ClassMap<Dokument>
    {
        #region DokumentMap

        public DokumentMap()
            : this(false) { }

        public DokumentMap(bool forImport)
        {
            // Identity, versioning and the child collection are set up only outside import mode.
            // An import mapping therefore has no concurrency check and no cascade to related
            // files.
            if (!forImport)
            {
                // With DynamicUpdate, each UPDATE lists only the columns that changed rather than
                // every mapped column.
                DynamicUpdate();
                // Concurrency is checked against the Version column. An update whose stored
                // version no longer matches affects no row, and NHibernate reports it as a stale
                // object.
                OptimisticLock.Version();
                Id( x => x.Id ).Index( "ix_dokument_id" );
                // The version is stored as INT with a default of 0. UnsavedValue "0" makes
                // NHibernate treat an entity whose version is still 0 as new, so saving it inserts
                // rather than updates.
                Version(x => x.Version).Default(0).CustomSqlType("INT").UnsavedValue("0");

                // Inverse means the DocumentRelatedFile.Document reference owns the foreign key,
                // so each file must have its Document set before saving. Cascade.All saves,
                // updates and deletes the files together with the document. The files are loaded
                // eagerly into an observable set.
                HasMany(x => x.RelatedFiles).Not.LazyLoad().Inverse().CollectionType<ObservableSetType<DocumentRelatedFile>>()
                    .Cascade.All();
            }
            Map(x => x.RowGuid).Nullable();
            // On SQL Server dialects a length of 4001 exceeds the nvarchar(n) limit of 4000, so
            // such columns are generated as max-length text. The same applies to the other
            // Length(4001) columns.
            Map(x => x.SchematXsd).Length(4001);
            Map( x => x.IdAplikacja ).Index( "ix_idaplikacja" );
            Map(x => x.DeklaracjaNazwa).Length(4001);
            Map( x => x.Uid ).Index( "ix_uid" );
            Map( x => x.DataUtworzenia ).Nullable().Index( "ix_data_utworzenia" );
            Map( x => x.IdentyfikatorPodatnika ).Index( "ix_identyfikator_podatkowy" );
            Map( x => x.NumerKrsPodatnika ).Index( "ix_numerkrspodatnika" );
            Map( x => x.NumerPeselPodatnika ).Index( "ix_numerpeselpodatnika" );
            Map( x => x.NumerRegonPodatnika ).Index( "ix_numerregonpodatnika" );
            Map( x => x.NumerNipPodatnika ).Index( "ix_numernippodatnika" );
            Map( x => x.Podmiot ).Length( 4001 );
            Map( x => x.Podmiot1 ).Length( 4001 );
            Map( x => x.Podmiot2 ).Length( 4001 ).Nullable();
            Map( x => x.Rola1 ).Index("ix_rola_1");
            Map( x => x.IdentyfikatorPodatnika1 ).Index( "ix_identyfikator_podatkowy_1" );
            Map( x => x.NumerKrsPodatnika1 ).Index( "ix_numerkrspodatnika1" );
            Map( x => x.NumerPeselPodatnika1 ).Index( "ix_numerpeselpodatnika1" );
            Map( x => x.NumerRegonPodatnika1 ).Index( "ix_numerregonpodatnika1" );
            Map( x => x.NumerNipPodatnika1 ).Index( "ix_numernippodatnika1" );
            Map( x => x.AliasPodatnika1 ).Index( "ix_aliaspodatnika1" );
            Map( x => x.AliasPodatnika2 ).Index( "ix_aliaspodatnika2" );
            Map( x => x.ImiePierwsze1 ).Index( "ix_imie_pierwsze_1" );
            Map( x => x.Nazwisko1 ).Index( "ix_nazwisko_1" );
            Map( x => x.DataUrodzenia1 ).Nullable().Index( "ix_data_urodzenia_1" );
            Map( x => x.Rola2 ).Nullable().Index( "ix_rola_2" );
            Map( x => x.IdentyfikatorPodatnika2 ).Nullable().Index( "ix_identyfikator_podatkowy_2" );
            Map( x => x.NumerKrsPodatnika2 ).Index( "ix_numerkrspodatnika2" );
            Map( x => x.NumerPeselPodatnika2 ).Index( "ix_numerpeselpodatnika2" );
            Map( x => x.NumerRegonPodatnika2 ).Index( "ix_numerregonpodatnika2" );
            Map( x => x.NumerNipPodatnika2 ).Index( "ix_numernippodatnika2" );
            Map( x => x.ImiePierwsze2 ).Nullable().Index( "ix_imie_pierwsze_2" );
            Map( x => x.Nazwisko2 ).Nullable().Index( "ix_nazwisko_2" );
            Map( x => x.DataUrodzenia2 ).Nullable().Index( "ix_data_urodzenia_2" );
            Map( x => x.NrReferencyjny ).Nullable().Index( "ix_nr_referencyjny_2" );
            Map( x => x.DataWyslania ).Nullable().Index( "ix_data_wyslania" );
            Map( x => x.KodUrzedu ).Index( "ix_kod_urzedu" );
            Map( x => x.NazwaUrzeduSkarbowego ).Length( 4001 );
            Map( x => x.OsobaFizyczna ).Index( "ix_osoba_fizyczna" );
            Map( x => x.StatusPrzetworzenia).Nullable();
            // Default sets the column default in the generated schema. Status flags such as this
            // one start at "0" when an insert omits them.
            Map( x => x.Podpisano ).Default( "0" ).Index( "ix_podpisano" );
            Map( x => x.UzupelnionoUpo ).Default( "0" ).Index( "ix_uzupelniono_upo" );
            Map( x => x.OdebranoDokument ).Default( "0" ).Index( "ix_odebrano_dokument" );
            Map( x => x.WyeksportowanoDoInnegoSystemu ).Default( "0" ).Index( "ix_wyeksportowano_dokument" );
            Map( x => x.KodStatusu ).Index( "ix_kod_statusu" );
            Map( x => x.TypPodpisu ).Default( "0" ).Index( "ix_sign_type" );
            // Unlike the other type columns, which default to "0", this one defaults to "1".
            Map( x => x.RodzajDokumentuDeklaracji ).Default( "1" ).Index( "ix_declaration_type" );
            Map( x => x.TypDokumentuJPK).Default( "0" ).Index( "ix_jpk_type" );
            Map( x => x.TypUpo ).Default( "0" ).Index( "ix_upo_type" );
            Map( x => x.KodPodpisu ).Length( 4001 );
            Map( x => x.NazwaPliku ).Index( "ix_nazwa_pliku" );
            Map( x => x.PlikNrReferencyjny ).Index( "ix_file_ref" );
            Map( x => x.Archiwalny ).Default( "0" ).Index( "ix_arch" );
            Map( x => x.Usuniety ).Default( "0" ).Index( "ix_del" );
            Map( x => x.KodFormularza ).Nullable().Index( "ix_kod_formularza" );
            Map( x => x.KodSystemowy ).Nullable().Index( "ix_kod_systemowy" );
            Map( x => x.WersjaSchemy ).Nullable().Index( "ix_wersja_schemy" );
            Map( x => x.RodzajDokumentuJPK ).Nullable().Index( "ix_rodzaj_dokumentu_jpk" );
            Map( x => x.Uwagi ).Length( 4001 );

            // A tax-office row that is missing is loaded as null instead of raising an error, and
            // the column may be empty.
            References( x => x.UrzadSkarbowySlownikEsp )
                .Not.LazyLoad().NotFound.Ignore().Nullable();
        }
        #endregion
    }
}
