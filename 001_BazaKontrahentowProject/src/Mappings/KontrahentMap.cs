using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Validation.Constraints.Parameters;
using FluentNHibernate.Mapping;
using NHibernate.Collection.Observable;

namespace BazaKontrahentowProject.Mappings
{
    /// <summary>
    /// Maps a contractor with its contacts, relations and status records; the forImport variant maps only the plain
    /// columns and the dictionary references.
    /// </summary>
    public class KontrahentMap : ClassMap<Kontrahent>
    {
        /// <summary>
        /// The full mapping; the import maps call the bool overload with true.
        /// </summary>
        public KontrahentMap()
            : this(false) { }

        /// <summary>
        /// With forImport set, identity, versioning and all collections are left out. Everything
        /// after the if is shared by both variants.
        /// </summary>
        public KontrahentMap(bool forImport)
        {
            if (!forImport)
            {
                // UPDATE statements list only the changed columns.
                DynamicUpdate();
                // An update whose version no longer matches the row fails with a stale-state error
                // instead of overwriting another session's change.
                OptimisticLock.Version();
                Id(x => x.Id);
                // A Version of 0 marks an instance as not yet saved, so SaveOrUpdate inserts it.
                Version(x => x.Version).Default(0).CustomSqlType("INT").UnsavedValue("0");

                // The contact and relation sides own the foreign keys (Inverse); cascade saves them with the contractor.
                HasMany(x => x.Kontakty).KeyColumn("Kontrahent_id").Inverse().Not.LazyLoad()
                    .CollectionType<ObservableSetType<Kontakt>>().Cascade.All();
                // A contractor can be either side of a relation, and both sets are loaded and
                // cascaded. Deleting a contractor therefore also deletes the relations where it is
                // Kontrahent2.
                HasMany(x => x.KontrahentRelacjaKontrahent1).KeyColumn("Kontrahent1_id").Inverse().Not.LazyLoad()
                    .CollectionType<ObservableSetType<KontrahentRelacja>>().Cascade.All();
                HasMany(x => x.KontrahentRelacjaKontrahent2).KeyColumn("Kontrahent2_id").Inverse().Not.LazyLoad()
                    .CollectionType<ObservableSetType<KontrahentRelacja>>().Cascade.All();
                // The status records hold the key (KontrahentId, unique), so each contractor has at most one of each.
                HasOne(x => x.KontrahentStatusVat).PropertyRef(x => x.Kontrahent).Not.LazyLoad().Cascade.All();
                HasOne(x => x.KontrahentStatusKonta).PropertyRef(x => x.Kontrahent).Not.LazyLoad().Cascade.All();
            }

            // Left nullable; RowGuidListener fills it on insert when it is empty.
            Map(x => x.RowGuid).Nullable();
            // Set by DataDodaniaModyfikacjiListener on insert. DataModyfikacji stays null until
            // the first update.
            Map(x => x.DataDodania);
            Map(x => x.DataModyfikacji).Nullable();
            // The enum is stored as its integer value. Default only sets the column default in a
            // generated schema.
            Map(x => x.StatusPrawny).CustomType<int>().Default("0");
            Map(x => x.IdentyfikatorPodatkowy).CustomType<int>().Default("0");
            // Column lengths use the same KontrahentConstraints values as KontrahentRules, so
            // changing a limit moves both the column width and the validation threshold.
            Map(x => x.Nazwa).Length(KontrahentConstraints.NazwaMaxLength).Index("ix_kontrahent_nazwa");
            Map(x => x.NazwaSkrocona).Length(KontrahentConstraints.NazwaSkroconaMaxLength);
            Map(x => x.Imie1).Length(KontrahentConstraints.Imie1MaxLength);
            Map(x => x.Imie2).Length(KontrahentConstraints.Imie2MaxLength);
            Map(x => x.Nazwisko).Length(KontrahentConstraints.NazwiskoMaxLength).Index("ix_kontrahent_nazwisko");
            Map(x => x.NazwiskoPanienskie).Length(KontrahentConstraints.NazwiskoPanienskieMaxLength);
            Map(x => x.Plec).CustomType<int>().Default("0");
            Map(x => x.DzienUrodzenia).Default("0");
            Map(x => x.MiesiacUrodzenia).Default("0");
            Map(x => x.RokUrodzenia).Default("0");
            Map(x => x.Obywatelstwo).Length(KontrahentConstraints.ObywatelstwoMaxLength);
            Map(x => x.PrefiksPodatnika);
            Map(x => x.Nip).Length(KontrahentConstraints.NipMaxLength).Index("ix_kontrahent_nip");
            Map(x => x.Regon).Length(KontrahentConstraints.RegonMaxLength).Index("ix_kontrahent_regon");
            Map(x => x.Pesel).Length(KontrahentConstraints.PeselMaxLength).Index("ix_kontrahent_pesel");
            Map(x => x.Krs).Length(KontrahentConstraints.KrsMaxLength);
            Map(x => x.SadRejonowy).Length(KontrahentConstraints.SadRejonowyMaxLength);
            Map(x => x.UrzadSkarbowy).Length(KontrahentConstraints.UrzadSkarbowyMaxLength);
            Map(x => x.BankAccountNumber).Length(KontrahentConstraints.BankAccountNumberMaxLength);
            Map(x => x.BankName).Length(KontrahentConstraints.BankNameMaxLength);
            Map(x => x.JestWylaczonyZObslugi).Default("0");
            Map(x => x.Ulica).Length(KontrahentConstraints.UlicaMaxLength);
            Map(x => x.NumerDomu).Length(KontrahentConstraints.NumerDomuMaxLength);
            Map(x => x.NumerMieszkania).Length(KontrahentConstraints.NumerMieszkaniaMaxLength);
            Map(x => x.KodPocztowy).Length(KontrahentConstraints.KodPocztowyMaxLength);
            Map(x => x.Poczta).Length(KontrahentConstraints.PocztaMaxLength);
            Map(x => x.Miejscowosc).Length(KontrahentConstraints.MiejscowoscMaxLength);
            Map(x => x.Powiat).Length(KontrahentConstraints.PowiatMaxLength);
            Map(x => x.Gmina).Length(KontrahentConstraints.GminaMaxLength);
            Map(x => x.Wojewodztwo).CustomType<int>().Default("0");
            Map(x => x.Kraj).CustomType<int>().Default("0");
            Map(x => x.AdresPodstawowyTakiSamJakKorespondencyjny).Default("0");
            // The correspondence address reuses the main-address limits, matching DefineAddress in
            // KontrahentRules.
            Map(x => x.UlicaKorespondencja).Length(KontrahentConstraints.UlicaMaxLength);
            Map(x => x.NumerDomuKorespondencja).Length(KontrahentConstraints.NumerDomuMaxLength);
            Map(x => x.NumerMieszkaniaKorespondencja).Length(KontrahentConstraints.NumerMieszkaniaMaxLength);
            Map(x => x.KodPocztowyKorespondencja).Length(KontrahentConstraints.KodPocztowyMaxLength);
            Map(x => x.PocztaKorespondencja).Length(KontrahentConstraints.PocztaMaxLength);
            Map(x => x.MiejscowoscKorespondencja).Length(KontrahentConstraints.MiejscowoscMaxLength);
            Map(x => x.PowiatKorespondencja).Length(KontrahentConstraints.PowiatMaxLength);
            Map(x => x.GminaKorespondencja).Length(KontrahentConstraints.GminaMaxLength);
            Map(x => x.WojewodztwoKorespondencja).CustomType<int>().Default("0");
            Map(x => x.KrajKorespondencja).CustomType<int>().Default("0");

            // A dictionary entry that no longer exists loads as null instead of failing the contractor load.
            References(x => x.UrzadSkarbowySlownik).Not.LazyLoad().NotFound.Ignore().Nullable();
            References(x => x.NaczelnikUrzeduSkarbowegoSlownik).Not.LazyLoad().NotFound.Ignore().Nullable();
            References(x => x.GminaSlownik).Not.LazyLoad().NotFound.Ignore().Nullable();
            References(x => x.WojewodztwoSlownik).Not.LazyLoad().NotFound.Ignore().Nullable();
            References(x => x.KrajSlownik).Not.LazyLoad().NotFound.Ignore().Nullable();
            References(x => x.GminaKorespondencjaSlownik).Not.LazyLoad().NotFound.Ignore().Nullable();
            References(x => x.WojewodztwoKorespondencjaSlownik).Not.LazyLoad().NotFound.Ignore().Nullable();
            References(x => x.KrajKorespondencjaSlownik).Not.LazyLoad().NotFound.Ignore().Nullable();
        }
    }

    public class KontaktMap : ClassMap<Kontakt>
    {
        public KontaktMap()
            : this(false) { }

        public KontaktMap(bool forImport)
        {
            // forImport drops only the Id; the contractor reference stays mapped in both variants.
            if (!forImport)
            {
                Id(x => x.Id);
            }

            Map(x => x.RowGuid).Nullable();
            Map(x => x.DataDodania);
            Map(x => x.DataModyfikacji).Nullable();
            Map(x => x.IsDeleted).Default("0");
            Map(x => x.Nazwa).Length(KontrahentConstraints.NazwaMaxLength);
            // Shares the contractor's first-name limit, as KontaktRules does.
            Map(x => x.Imie).Length(KontrahentConstraints.Imie1MaxLength);
            Map(x => x.Nazwisko).Length(KontrahentConstraints.NazwiskoMaxLength);
            Map(x => x.Telefon);
            Map(x => x.Fax);
            Map(x => x.Email);
            // Under the default naming this column is Kontrahent_id, the key that
            // KontrahentMap.Kontakty reads. Renaming one requires renaming the other.
            References(x => x.Kontrahent).Not.LazyLoad().Not.Nullable().Index("idx_Kontakt_Kontrahent");
        }
    }

    public class KontrahentRelacjaMap : ClassMap<KontrahentRelacja>
    {
        public KontrahentRelacjaMap()
            : this(false) { }

        public KontrahentRelacjaMap(bool forImport)
        {
            if (!forImport)
            {
                Id(x => x.Id);
            }

            Map(x => x.RowGuid).Nullable();
            Map(x => x.DataDodania);
            Map(x => x.DataModyfikacji).Nullable();
            Map(x => x.IsDeleted).Default("0");
            Map(x => x.Relacja).CustomType<int>().Default("0");
            // These columns default to Kontrahent1_id and Kontrahent2_id, the keys of the two
            // relation sets in KontrahentMap.
            References(x => x.Kontrahent1).Not.LazyLoad().Not.Nullable().Index("idx_KontrahentRelacja_Kontrahent1");
            References(x => x.Kontrahent2).Not.LazyLoad().Not.Nullable().Index("idx_KontrahentRelacja_Kontrahent2");
        }
    }
}
