using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Validation.Constraints.Parameters;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Validator.Cfg.Loquacious;
using System.Linq;
using Bledy = BazaKontrahentowProject.Teksty.Bledy;

namespace BazaKontrahentowProject.Validation.Rules
{
    /// <summary>
    /// Builds messages from shared templates, with the field name as the single argument.
    /// </summary>
    internal static class Komunikat
    {
        public static string ZaDlugie(string pole) { return string.Format(Bledy.Wspolne.PrzekroczonaMaksymalnaDlugosc, pole); }
        public static string ZlyFormat(string pole) { return string.Format(Bledy.Wspolne.NieprawidłowyFormat, pole); }
        public static string ZlaWartosc(string pole) { return string.Format(Bledy.Wspolne.NieprawidłowaWartosc, pole); }
    }

    public class KontrahentRules : ValidationDef<Kontrahent>
    {
        public KontrahentRules()
        {
            // Limits come from KontrahentConstraints, the same values KontrahentMap uses for
            // column lengths.
            Define(x => x.Nazwa).MaxLength(KontrahentConstraints.NazwaMaxLength).WithMessage(Komunikat.ZaDlugie("nazwa"));
            Define(x => x.NazwaSkrocona).MaxLength(KontrahentConstraints.NazwaSkroconaMaxLength).WithMessage(Komunikat.ZaDlugie("nazwa skrócona"));
            Define(x => x.Imie1).MaxLength(KontrahentConstraints.Imie1MaxLength).WithMessage(Komunikat.ZaDlugie("pierwsze imię"));
            Define(x => x.Imie2).MaxLength(KontrahentConstraints.Imie2MaxLength).WithMessage(Komunikat.ZaDlugie("drugie imię"));
            Define(x => x.Nazwisko).MaxLength(KontrahentConstraints.NazwiskoMaxLength).WithMessage(Komunikat.ZaDlugie("nazwisko"));
            Define(x => x.NazwiskoPanienskie).MaxLength(KontrahentConstraints.NazwiskoPanienskieMaxLength).WithMessage(Komunikat.ZaDlugie("nazwisko rodowe"));
            Define(x => x.Obywatelstwo).MaxLength(KontrahentConstraints.ObywatelstwoMaxLength).WithMessage(Komunikat.ZaDlugie("obywatelstwo"));
            Define(x => x.Nip).MaxLength(KontrahentConstraints.NipMaxLength).WithMessage(Komunikat.ZaDlugie("NIP"));
            // Both checks run, so one value can be reported as too long and as badly formatted.
            // The value arrives as object, hence the cast.
            Define(x => x.Regon).MaxLength(KontrahentConstraints.RegonMaxLength).WithMessage(Komunikat.ZaDlugie("REGON"))
                .And.Satisfy(x => RegonWrapper.RegonIsValid((string)x, true)).WithMessage(Komunikat.ZlyFormat("REGON"));
            // The pattern requires exactly 11 digits, so no separate length rule is needed.
            // Leading or trailing spaces fail it.
            Define(x => x.Pesel).MatchWith(@"^\d{11}$").WithMessage(Komunikat.ZlyFormat("PESEL"));
            Define(x => x.Krs).MaxLength(KontrahentConstraints.KrsMaxLength).WithMessage(Komunikat.ZaDlugie("KRS"));
            Define(x => x.SadRejonowy).MaxLength(KontrahentConstraints.SadRejonowyMaxLength).WithMessage(Komunikat.ZaDlugie("sąd rejonowy"));
            Define(x => x.UrzadSkarbowy).MaxLength(KontrahentConstraints.UrzadSkarbowyMaxLength).WithMessage(Komunikat.ZaDlugie("urząd skarbowy"));
            Define(x => x.BankAccountNumber).MaxLength(KontrahentConstraints.BankAccountNumberMaxLength).WithMessage(Komunikat.ZaDlugie("numer rachunku"));
            Define(x => x.BankName).MaxLength(KontrahentConstraints.BankNameMaxLength).WithMessage(Komunikat.ZaDlugie("nazwa banku"));
            Define(x => x.DzienUrodzenia).IncludedBetween(KontrahentConstraints.DzienUrodzeniaMinValue, KontrahentConstraints.DzienUrodzeniaMaxValue).WithMessage(Komunikat.ZlaWartosc("dzień urodzenia"));
            Define(x => x.MiesiacUrodzenia).IncludedBetween(KontrahentConstraints.MiesiacUrodzeniaMinValue, KontrahentConstraints.MiesiacUrodzeniaMaxValue).WithMessage(Komunikat.ZlaWartosc("miesiąc urodzenia"));
            // There is only a lower bound; the year has no upper limit.
            Define(x => x.RokUrodzenia).GreaterThanOrEqualTo(KontrahentConstraints.RokUrodzeniaMinValue).WithMessage(Komunikat.ZlaWartosc("rok urodzenia"));
            // The main address gets an empty suffix. The correspondence set gets " (adres
            // korespondencyjny)", so its label reads "ulica (adres korespondencyjny)".
            DefineAddress("", x => x.Ulica, x => x.NumerDomu, x => x.NumerMieszkania, x => x.KodPocztowy, x => x.Poczta, x => x.Miejscowosc, x => x.Powiat, x => x.Gmina);
            DefineAddress(" (adres korespondencyjny)", x => x.UlicaKorespondencja, x => x.NumerDomuKorespondencja, x => x.NumerMieszkaniaKorespondencja,
                x => x.KodPocztowyKorespondencja, x => x.PocztaKorespondencja, x => x.MiejscowoscKorespondencja, x => x.PowiatKorespondencja, x => x.GminaKorespondencja);
            // A contractor needs a non-blank Nazwa, Imie1 or Nazwisko. Whitespace-only values
            // count as empty, and a person with only a surname passes.
            ValidateInstance.By((kontrahent, context) =>
                !string.IsNullOrWhiteSpace(kontrahent.Nazwa) || !string.IsNullOrWhiteSpace(kontrahent.Imie1) || !string.IsNullOrWhiteSpace(kontrahent.Nazwisko))
                .WithMessage(Bledy.Kontrahent.WypelnijPrzynajmniejJednoPole);
        }

        /// <summary>
        /// All eight expression parameters have the same type, so swapping two arguments compiles
        /// but applies the wrong limit and label.
        /// </summary>
        private void DefineAddress(string dopisek, System.Linq.Expressions.Expression<System.Func<Kontrahent, string>> ulica, System.Linq.Expressions.Expression<System.Func<Kontrahent, string>> numerDomu,
            System.Linq.Expressions.Expression<System.Func<Kontrahent, string>> numerMieszkania, System.Linq.Expressions.Expression<System.Func<Kontrahent, string>> kodPocztowy,
            System.Linq.Expressions.Expression<System.Func<Kontrahent, string>> poczta, System.Linq.Expressions.Expression<System.Func<Kontrahent, string>> miejscowosc,
            System.Linq.Expressions.Expression<System.Func<Kontrahent, string>> powiat, System.Linq.Expressions.Expression<System.Func<Kontrahent, string>> gmina)
        {
            Define(ulica).MaxLength(KontrahentConstraints.UlicaMaxLength).WithMessage(Komunikat.ZaDlugie("ulica" + dopisek));
            Define(numerDomu).MaxLength(KontrahentConstraints.NumerDomuMaxLength).WithMessage(Komunikat.ZaDlugie("numer domu" + dopisek));
            Define(numerMieszkania).MaxLength(KontrahentConstraints.NumerMieszkaniaMaxLength).WithMessage(Komunikat.ZaDlugie("numer lokalu" + dopisek));
            Define(kodPocztowy).MaxLength(KontrahentConstraints.KodPocztowyMaxLength).WithMessage(Komunikat.ZaDlugie("kod pocztowy" + dopisek));
            Define(poczta).MaxLength(KontrahentConstraints.PocztaMaxLength).WithMessage(Komunikat.ZaDlugie("poczta" + dopisek));
            Define(miejscowosc).MaxLength(KontrahentConstraints.MiejscowoscMaxLength).WithMessage(Komunikat.ZaDlugie("miejscowość" + dopisek));
            Define(powiat).MaxLength(KontrahentConstraints.PowiatMaxLength).WithMessage(Komunikat.ZaDlugie("powiat" + dopisek));
            Define(gmina).MaxLength(KontrahentConstraints.GminaMaxLength).WithMessage(Komunikat.ZaDlugie("gmina" + dopisek));
        }

        /// <summary>
        /// Sprawdza, czy w bazie jest już inny podmiot z tym samym numerem PESEL.
        /// </summary>
        public static bool PeselJuzJest(Kontrahent kontrahent)
        {
            // A null contractor or a blank PESEL returns false without touching the database.
            if (kontrahent == null || string.IsNullOrWhiteSpace(kontrahent.Pesel))
                return false;
            // Only this value is trimmed; stored values are compared as they are.
            string pesel = kontrahent.Pesel.Trim();
            // The session lives for this one query and is disposed afterwards.
            using (ISession session = NHibernateSessionManager.Instance.GetSession())
            {
                // The contractor itself is excluded, so re-saving it does not find its own row.
                // For one with Id 0, every match counts.
                return session.Query<Kontrahent>().Any(x => x.Pesel == pesel && x.Id != kontrahent.Id);
            }
        }
    }

    public class KontaktRules : ValidationDef<Kontakt>
    {
        public KontaktRules()
        {
            Define(x => x.Nazwa).MaxLength(KontrahentConstraints.NazwaMaxLength).WithMessage(Komunikat.ZaDlugie("nazwa"));
            Define(x => x.Imie).MaxLength(KontrahentConstraints.Imie1MaxLength).WithMessage(Komunikat.ZaDlugie("imię"));
            Define(x => x.Nazwisko).MaxLength(KontrahentConstraints.NazwiskoMaxLength).WithMessage(Komunikat.ZaDlugie("nazwisko"));
            // KontaktMap sets no Length for Telefon, Fax and Email, so 255 matches NHibernate's
            // default string column length.
            Define(x => x.Telefon).MaxLength(255).WithMessage(Komunikat.ZaDlugie("telefon"));
            Define(x => x.Fax).MaxLength(255).WithMessage(Komunikat.ZaDlugie("fax"));
            Define(x => x.Email).MaxLength(255).WithMessage(Komunikat.ZaDlugie("e-mail"))
                .And.IsEmail().WithMessage(Komunikat.ZlyFormat("e-mail"));
            // At least one of the six fields must be non-blank.
            ValidateInstance.By((kontakt, context) => new[] { kontakt.Nazwa, kontakt.Imie, kontakt.Nazwisko, kontakt.Telefon, kontakt.Fax, kontakt.Email }.Any(x => !string.IsNullOrWhiteSpace(x)))
                .WithMessage(Bledy.Kontakt.WypelnijPrzynajmniejJednoPole);
        }
    }

    public class KontaktHistoriaRules : ValidationDef<KontaktHistoria>
    {
        public KontaktHistoriaRules()
        {
            Define(x => x.Kontakt).NotNullable().WithMessage(Komunikat.ZlaWartosc("kontakt"));
            // Null is rejected, but an empty string passes.
            Define(x => x.Tresc).NotNullable().WithMessage(Komunikat.ZlaWartosc("treść"));
        }
    }

    public class KontrahentRelacjaRules : ValidationDef<KontrahentRelacja>
    {
        public KontrahentRelacjaRules()
        {
            Define(x => x.Kontrahent1).NotNullable().WithMessage(Bledy.KontrahentRelacja.WskazKontrahent1);
            Define(x => x.Kontrahent2).NotNullable().WithMessage(Bledy.KontrahentRelacja.WskazKontrahent2);
            // The value arrives as object, hence the cast to the enum.
            Define(x => x.Relacja).Satisfy(x => (RelacjeMiedzyKontrahentami)x != RelacjeMiedzyKontrahentami.BRAK_DANYCH).WithMessage(Bledy.KontrahentRelacja.BrakRelacji);
            ValidateInstance.By((relacja, context) => RozniKontrahenci(relacja.Kontrahent1, relacja.Kontrahent2)).WithMessage(Bledy.KontrahentRelacja.RozniKontrahenci);
        }

        /// <summary>
        /// Missing sides pass here, because the NotNullable rules already report them.
        /// </summary>
        internal static bool RozniKontrahenci(Kontrahent kontrahent1, Kontrahent kontrahent2)
        {
            if (kontrahent1 == null || kontrahent2 == null)
                return true;
            // The same instance is rejected, and so are two instances with the same nonzero Id.
            // For example, Id 5 and Id 5 gives false. Two new instances both with Id 0 give true,
            // since unsaved ones cannot be told apart by Id.
            return kontrahent1 != kontrahent2 && (kontrahent1.Id == 0 || kontrahent1.Id != kontrahent2.Id);
        }
    }

    public class KontrahentRelacjaTmpRules : ValidationDef<KontrahentRelacjaTmp>
    {
        public KontrahentRelacjaTmpRules()
        {
            Define(x => x.Kontrahent1).NotNullable().WithMessage(Bledy.KontrahentRelacja.WskazKontrahent1);
            Define(x => x.Kontrahent2).NotNullable().WithMessage(Bledy.KontrahentRelacja.WskazKontrahent2);
            Define(x => x.Relacja).Satisfy(x => (RelacjeMiedzyKontrahentami)x != RelacjeMiedzyKontrahentami.BRAK_DANYCH).WithMessage(Bledy.KontrahentRelacja.BrakRelacji);
            // Shares the check with KontrahentRelacjaRules, so both relation types apply the same
            // test.
            ValidateInstance.By((relacja, context) => KontrahentRelacjaRules.RozniKontrahenci(relacja.Kontrahent1, relacja.Kontrahent2)).WithMessage(Bledy.KontrahentRelacja.RozniKontrahenci);
        }
    }

    public class KontrahentStatusVatRules : ValidationDef<KontrahentStatusVat>
    {
        public KontrahentStatusVatRules()
        {
            // The status record must belong to a contractor. KontrahentMap finds it through this
            // Kontrahent property.
            Define(x => x.Kontrahent).NotNullable().WithMessage(Komunikat.ZlaWartosc("podmiot"));
        }
    }

    public class KontrahentStatusKontaRules : ValidationDef<KontrahentStatusKonta>
    {
        public KontrahentStatusKontaRules()
        {
            Define(x => x.Kontrahent).NotNullable().WithMessage(Komunikat.ZlaWartosc("podmiot"));
        }
    }
}
