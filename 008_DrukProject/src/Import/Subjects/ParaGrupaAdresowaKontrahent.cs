/*
 * Builds a multi-line text preview of a counterparty (Kontrahent) and one of its contacts
 * (Kontakt), showing only the fields that a GrupaDaneKontrahenta view marks as visible. Each field
 * is checked by passing its property name, taken from a MembersOf<T>.GetName lambda, plus a data
 * section to WidokPokazujPole. Non-empty values are appended in a fixed order, and NowyWiersz puts
 * a newline only between values, never before the first. Setting Kontrahent or Kontakt raises
 * PropertyChanged for that property and for the properties derived from it, so listeners can
 * re-read the preview.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Enums;
using ClassExtensionProject;
using DrukProject.Import.Subjects;
using KonwerteryProject;
using System;
using System.Linq;
using System.Reflection;

namespace DrukProject.Import.Subjects
{
    /// <summary>
    /// Holds one view definition and one counterparty/contact pair. Its one computed text,
    /// WybranyElementDoWyswietlenia, is rebuilt from these three references on every read; nothing
    /// is cached.
    /// </summary>
    public class ParaGrupaAdresowaKontrahent : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Raised only through OnPropertyChanged, once for each property name that may have
        /// changed.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The view definition that decides which fields the preview includes. It must be set
        /// before WybranyElementDoWyswietlenia is read, because that getter dereferences it without
        /// a null check.
        /// </summary>
        public GrupaDaneKontrahenta GrupaDaneKontrahenta
        {
            get { return this._GrupaDaneKontrahenta; }
            // This setter raises a notification only for GrupaDaneKontrahenta itself.
            set
            {
                this._GrupaDaneKontrahenta = value;
                this.OnPropertyChanged(MembersOf<ParaGrupaAdresowaKontrahent>.GetName(x => x.GrupaDaneKontrahenta));
            }
        }

        /// <summary>
        /// True only when a counterparty is set and its Id is positive. For example, Id 0 or a null
        /// Kontrahent both give false.
        /// </summary>
        public bool SubjectIsSelected
        {
            get { return null != Kontrahent ? Kontrahent.Id > 0 : false; }
        }

        /// <summary>
        /// The counterparty whose data fills the first part of the preview. It may be null, in
        /// which case only contact data can appear.
        /// </summary>
        public Kontrahent Kontrahent
        {
            get
            {
                return _Kontrahent;
            }
            // Three notifications are raised because both SubjectIsSelected and the preview are
            // computed from this value.
            set
            {
                _Kontrahent = value;
                OnPropertyChanged(MembersOf<ParaGrupaAdresowaKontrahent>.GetName(x => x.Kontrahent));
                OnPropertyChanged(MembersOf<ParaGrupaAdresowaKontrahent>.GetName(x => x.SubjectIsSelected));
                OnPropertyChanged(MembersOf<ParaGrupaAdresowaKontrahent>.GetName(x => x.WybranyElementDoWyswietlenia));
            }
        }


        /// <summary>
        /// The contact whose name and phone, fax and email lines are appended after the
        /// counterparty data. It may be null.
        /// </summary>
        public Kontakt Kontakt
        {
            get
            {
                return _Kontakt;
            }
            // The preview is raised along with Kontakt because its contact section reads this
            // value.
            set
            {
                _Kontakt = value;
                OnPropertyChanged(MembersOf<ParaGrupaAdresowaKontrahent>.GetName(x => x.Kontakt));
                OnPropertyChanged(MembersOf<ParaGrupaAdresowaKontrahent>.GetName(x => x.WybranyElementDoWyswietlenia));
            }
        }

        /// <summary>
        /// Concatenates visible, non-empty values, one group per line. The counterparty section
        /// uses RodzajDanychKontrahenta.DANE_KONTRAHENTA and the contact section uses
        /// DANE_KONTAKTOWE, so the same property name can be shown in one section and hidden in the
        /// other.
        /// </summary>
        public string WybranyElementDoWyswietlenia
        {
            get
            {
                string result = string.Empty;

                // A null or empty list of fields to display ends the method at once with an empty
                // string, whatever Kontrahent and Kontakt hold.
                var widok = GrupaDaneKontrahenta.PolaDoWyswietlenia;
                if (widok != null && widok.Any())
                {
                    if (null != Kontrahent)
                    {
                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.Nazwa), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (!string.IsNullOrEmpty(Kontrahent.Nazwa))
                                result += Kontrahent.Nazwa;
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.NazwaSkrocona), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (!string.IsNullOrEmpty(Kontrahent.NazwaSkrocona))
                            {
                                // NowyWiersz(result) is empty while result is still empty. For
                                // example, if Nazwa is blank and NazwaSkrocona is "ABC", the
                                // result is "ABC" with no leading newline.
                                result += NowyWiersz(result);
                                result += Kontrahent.NazwaSkrocona;
                            }
                        }

                        // Only one name order is written. Imie1NazwiskoKontrahenta wins when it is
                        // shown and non-empty. The surname-first form is used only otherwise, and
                        // only that branch can add Imie2.
                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.Imie1NazwiskoKontrahenta), RodzajDanychKontrahenta.DANE_KONTRAHENTA)
                            && !string.IsNullOrEmpty(Kontrahent.Imie1NazwiskoKontrahenta))
                        {
                            result += NowyWiersz(result);
                            result += Kontrahent.Imie1NazwiskoKontrahenta;
                        }
                        else if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.NazwiskoImie1Kontrahenta), RodzajDanychKontrahenta.DANE_KONTRAHENTA)
                            && !string.IsNullOrEmpty(Kontrahent.NazwiskoImie1Kontrahenta))
                        {
                            result += NowyWiersz(result);
                            result += Kontrahent.NazwiskoImie1Kontrahenta;

                            if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.Imie2), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                            {
                                if (!string.IsNullOrEmpty(Kontrahent.Imie2))
                                    result += string.Concat("".ToSpacje(), Kontrahent.Imie2);
                            }
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.AdresPelny), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (!string.IsNullOrEmpty(Kontrahent.AdresPelny))
                            {
                                result += NowyWiersz(result);
                                result += Kontrahent.AdresPelny;
                            }
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.AdresPelnyKorespondencja), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (!string.IsNullOrEmpty(Kontrahent.AdresPelnyKorespondencja))
                            {
                                result += NowyWiersz(result);
                                result += Kontrahent.AdresPelnyKorespondencja;
                            }
                        }

                        // The NIP line appears if the view shows the Nip field itself, or if the
                        // tax identifier type is NIP and the view shows IdentyfikatorPodatkowy.
                        // Either way it is skipped when Nip is empty.
                        if ((Kontrahent.IdentyfikatorPodatkowy == IdentyfikatorPodatkowy.NIP
                            && GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.IdentyfikatorPodatkowy), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                            || GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.Nip), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (!string.IsNullOrEmpty(Kontrahent.Nip))
                            {
                                result += NowyWiersz(result);

                                // The prefix is written directly before the number, with no
                                // separator. For example, prefix "PL" and Nip "1234567890" give
                                // "PL1234567890".
                                if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.PrefiksPodatnika), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                                {
                                    if (Kontrahent.PrefiksPodatnika != null)
                                        result += Kontrahent.PrefiksPodatnika;
                                }

                                result += Kontrahent.Nip;
                            }
                        }

                        // Mirrors the NIP rule for PESEL: the field is shown directly, or through
                        // IdentyfikatorPodatkowy when the type is PESEL.
                        if ((Kontrahent.IdentyfikatorPodatkowy == IdentyfikatorPodatkowy.PESEL
                            && GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.IdentyfikatorPodatkowy), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                            || GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.Pesel), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (!string.IsNullOrEmpty(Kontrahent.Pesel))
                                result += NowyWiersz(result) + Kontrahent.Pesel;
                        }

                        // Collects REGON and KRS into one line. A ", " is inserted only when REGON
                        // already put text here.
                        string tmpRejestry = string.Empty;

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.Regon), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (string.IsNullOrEmpty(Kontrahent.Regon) == false)
                                tmpRejestry = string.Concat("".ToSpacje(), Kontrahent.Regon);
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.Krs), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (!string.IsNullOrEmpty(Kontrahent.Krs))
                            {
                                if (!string.IsNullOrEmpty(tmpRejestry))
                                    tmpRejestry += ", ";
                                tmpRejestry += string.Concat("".ToSpacje(), Kontrahent.Krs);
                            }
                        }

                        if (!string.IsNullOrEmpty(tmpRejestry))
                            result += NowyWiersz(result) + tmpRejestry;

                        // The birth date is written only when all three parts are visible and
                        // greater than zero; a missing part suppresses the whole date.
                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.DzienUrodzenia), RodzajDanychKontrahenta.DANE_KONTRAHENTA)
                            && Kontrahent.DzienUrodzenia > 0
                            && GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.MiesiacUrodzenia), RodzajDanychKontrahenta.DANE_KONTRAHENTA)
                            && Kontrahent.MiesiacUrodzenia > 0
                            && GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.RokUrodzenia), RodzajDanychKontrahenta.DANE_KONTRAHENTA)
                            && Kontrahent.RokUrodzenia > 0)
                        {
                            // Day and month are zero-padded to two digits, and the year is written
                            // as stored. For example, 5, 3 and 1980 give "05-03-1980".
                            result += NowyWiersz(result) + string.Concat(Kontrahent.DzienUrodzenia.ToString().PadLeft(2, '0')
                                , "-"
                                , Kontrahent.MiesiacUrodzenia.ToString().PadLeft(2, '0'), "-", Kontrahent.RokUrodzenia.ToString());
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.NazwiskoPanienskie), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (!string.IsNullOrEmpty(Kontrahent.NazwiskoPanienskie))
                                result += NowyWiersz(result) + Kontrahent.NazwiskoPanienskie;
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.Obywatelstwo), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (!string.IsNullOrEmpty(Kontrahent.Obywatelstwo))
                                result += NowyWiersz(result) + Kontrahent.Obywatelstwo;
                        }

                        // Builds one location line in this order: country, voivodeship, town,
                        // county, commune, post office. Parts are joined with ", ", and each
                        // separator is added only when a part already precedes it.
                        string tmpResult = string.Empty;

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.KrajSlownik), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (null != Kontrahent.KrajSlownik)
                            {
                                // For dictionary-backed fields, the text shown is the entry's
                                // Value, and empty Values are skipped.
                                var tmpKraj = Kontrahent.KrajSlownik.Value;
                                if (!string.IsNullOrEmpty(tmpKraj))
                                    tmpResult = tmpKraj;
                            }
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.WojewodztwoSlownik), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (Kontrahent.WojewodztwoSlownik != null)
                            {
                                var tmpWojewodztwo = Kontrahent.WojewodztwoSlownik.Value;
                                if (!string.IsNullOrEmpty(tmpWojewodztwo))
                                {
                                    if (!string.IsNullOrEmpty(tmpResult))
                                        tmpResult += ", ";
                                    tmpResult += tmpWojewodztwo;
                                }
                            }
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.Miejscowosc), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (!string.IsNullOrEmpty(Kontrahent.Miejscowosc))
                            {
                                if (!string.IsNullOrEmpty(tmpResult))
                                    tmpResult += ", ";
                                tmpResult += Kontrahent.Miejscowosc;
                            }
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.Powiat), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (!string.IsNullOrEmpty(Kontrahent.Powiat))
                            {
                                if (!string.IsNullOrEmpty(tmpResult))
                                    tmpResult += ", ";
                                tmpResult += Kontrahent.Powiat;
                            }
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.GminaSlownik), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (null != Kontrahent.GminaSlownik)
                            {
                                var tmpGmina = Kontrahent.GminaSlownik.Value;
                                if (!string.IsNullOrEmpty(tmpGmina))
                                {
                                    if (!string.IsNullOrEmpty(tmpResult))
                                        tmpResult += ", ";
                                    tmpResult += tmpGmina;
                                }
                            }
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.Poczta), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (!string.IsNullOrEmpty(Kontrahent.Poczta))
                            {
                                if (!string.IsNullOrEmpty(tmpResult))
                                    tmpResult += ", ";
                                tmpResult += Kontrahent.Poczta;
                            }
                        }

                        if (!string.IsNullOrEmpty(tmpResult))
                            result += NowyWiersz(result) + tmpResult;

                        // The tax office is shown on its own line, taken from the dictionary
                        // entry's Value.
                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.UrzadSkarbowySlownik), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (Kontrahent.UrzadSkarbowySlownik != null)
                            {
                                var tmpUrzadSkarbowy = Kontrahent.UrzadSkarbowySlownik.Value;
                                if (!string.IsNullOrEmpty(tmpUrzadSkarbowy))
                                    result += NowyWiersz(result) + tmpUrzadSkarbowy;
                            }
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.NaczelnikUrzeduSkarbowegoSlownik), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (Kontrahent.NaczelnikUrzeduSkarbowegoSlownik != null)
                            {
                                // This field differs from the other dictionary fields: it shows
                                // the entry's Key, not its Value.
                                var tmpNaczelnikUSkarbowego = Kontrahent.NaczelnikUrzeduSkarbowegoSlownik.Key;
                                if (!string.IsNullOrEmpty(tmpNaczelnikUSkarbowego))
                                    result += NowyWiersz(result) + tmpNaczelnikUSkarbowego;
                            }
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.SadRejonowy), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (!string.IsNullOrEmpty(Kontrahent.SadRejonowy))
                                result += NowyWiersz(result) + Kontrahent.SadRejonowy;
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.Plec), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            // BRAK_DANYCH is never printed. Other values are turned into text by
                            // reading the enum field through reflection and passing it to
                            // EnumToDescriptionConverter.PobierzDescription, and an empty
                            // description is skipped.
                            if (Kontrahent.Plec != Plec.BRAK_DANYCH)
                            {
                                string tmpPlec = EnumToDescriptionConverter.PobierzDescription(Kontrahent.Plec.GetType().GetField(Kontrahent.Plec.ToString()));
                                if (!string.IsNullOrEmpty(tmpPlec))
                                    result += NowyWiersz(result) + tmpPlec;
                            }
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.BankName), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            // The bank fields use IsNullOrWhiteSpace, so whitespace-only values
                            // are left out here. Most other fields use IsNullOrEmpty and would
                            // keep such values.
                            if (!string.IsNullOrWhiteSpace(Kontrahent.BankName))
                                result += NowyWiersz(result) + Kontrahent.BankName;
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontrahent>.GetName(x => x.BankAccountNumber), RodzajDanychKontrahenta.DANE_KONTRAHENTA))
                        {
                            if (false == string.IsNullOrWhiteSpace(Kontrahent.BankAccountNumber))
                            {
                                result += NowyWiersz(result);
                                result += Kontrahent.BankAccountNumber;
                            }
                        }
                    }

                    // The contact section runs even when Kontrahent is null. Its lines follow the
                    // counterparty lines, separated by a newline only if some counterparty text
                    // was written.
                    if (null != Kontakt)
                    {
                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontakt>.GetName(x => x.Nazwa), RodzajDanychKontrahenta.DANE_KONTAKTOWE))
                        {
                            if (!string.IsNullOrEmpty(Kontakt.Nazwa))
                                result += NowyWiersz(result) + Kontakt.Nazwa;
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontakt>.GetName(x => x.ImieNazwisko), RodzajDanychKontrahenta.DANE_KONTAKTOWE))
                        {
                            if (!string.IsNullOrEmpty(Kontakt.ImieNazwisko))
                                result += NowyWiersz(result) + Kontakt.ImieNazwisko;
                        }

                        // Phone, fax and email share one line, each with a fixed label. For
                        // example, only Fax "123" and Email "a@b" give "Fax: 123, Email: a@b".
                        string tmpKontakt = string.Empty;

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontakt>.GetName(x => x.Telefon), RodzajDanychKontrahenta.DANE_KONTAKTOWE))
                        {
                            if (!string.IsNullOrEmpty(Kontakt.Telefon))
                                tmpKontakt = string.Concat("Tel: ", Kontakt.Telefon);
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontakt>.GetName(x => x.Fax), RodzajDanychKontrahenta.DANE_KONTAKTOWE))
                        {
                            if (!string.IsNullOrEmpty(Kontakt.Fax))
                            {
                                if (!string.IsNullOrEmpty(tmpKontakt))
                                    tmpKontakt += ", ";
                                tmpKontakt += string.Concat("Fax: ", Kontakt.Fax);
                            }
                        }

                        if (GrupaDaneKontrahenta.WidokPokazujPole(MembersOf<Kontakt>.GetName(x => x.Email), RodzajDanychKontrahenta.DANE_KONTAKTOWE))
                        {
                            if (!string.IsNullOrEmpty(Kontakt.Email))
                            {
                                if (!string.IsNullOrEmpty(tmpKontakt))
                                    tmpKontakt += ", ";
                                tmpKontakt += string.Concat("Email: ", Kontakt.Email);
                            }
                        }

                        // The labelled contact line is appended only if at least one of the three
                        // values was written.
                        if (!string.IsNullOrEmpty(tmpKontakt))
                            result += NowyWiersz(result) + tmpKontakt;
                    }
                }
                // Returns an empty string when no field passes both the visibility check and the
                // non-empty check.
                return result;
            }
        }

        /// <summary>
        /// Backing fields; they are changed only through the property setters, so every change
        /// raises its notifications.
        /// </summary>
        private GrupaDaneKontrahenta _GrupaDaneKontrahenta;
        private Kontrahent _Kontrahent;
        private Kontakt _Kontakt;

        #region Funkcje

        /// <summary>
        /// Returns a separator only once text already exists. Callers pass the text built so far,
        /// so values are joined by Environment.NewLine with no leading or trailing newline.
        /// </summary>
        private string NowyWiersz(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            return Environment.NewLine;
        }

        /// <summary>
        /// Does nothing when there are no subscribers. Otherwise it raises the event with the given
        /// property name, which callers obtain from member expressions rather than string literals.
        /// </summary>
        void OnPropertyChanged(string nazwa)
        {
            if (null != PropertyChanged)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(nazwa));
        }
        #endregion Funkcje
    }
}
