namespace DrukProject.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using BraneTorSumator.Entities;
    using WzoryDrukowUstawienia;
    using System.Xml.Serialization;
    using DrukProject.Kontrolki;

    /// <summary>
    /// Kontrolka bazowa, zawiera wszystkie pola charakterystyczne dla kontrolki druku
    /// </summary>
    public abstract class KontrolkaBase : MarshalByRefObject
    {
        private Enums.TypWartosci typWartosci;

        private bool isChecked;

        private SumatorResult sumatorResult;

        private object selectedValue;

        private string kodSlownika;

        /// <summary>
        /// Gets or sets Identyfikator kontrolki
        /// </summary>
        public virtual string Id { get; set; }

        /// <summary>
        /// Gets or sets Identyfikator Guid Kontrolki
        /// </summary>
        public virtual string Guid { get; set; }

        /// <summary>
        /// Gets or sets Rodzaj kontrolki (combobox/checkbox itp)
        /// </summary>
        public virtual Enums.RodzajKontrolki Rodzaj { get; set; }

        /// <summary>
        /// Gets or sets Tekst wyświetlany na kontrolce lub wartość ustawiana w przypadku buttona
        /// </summary>
        public virtual string Text { get; set; }

        /// <summary>
        /// Gets or sets Typ wartości kontrolki
        /// </summary>
        public virtual Enums.TypWartosci TypWartosci
        {
            get { return this.typWartosci; }
            set { this.typWartosci = value; }
        }

        /// <summary>
        /// Gets or sets Rodzaj i format wartości jaką przyjmuje kontrolka w przypadku textboxa
        /// </summary>
        public virtual string FormatWartosci { get; set; }

        /// <summary>
        /// Gets or sets Checkbox zaznaczony
        /// </summary>
        public virtual bool IsChecked 
        {
            get { return this.isChecked; }
            set { this.isChecked = value; } 
        }

        /// <summary>
        /// Gets or sets Dla kontrolek typu ComboBox WybranaWartosc przechowuje wartość typu decimal lub typu string
        /// W przypadku ListBox WybranaWartosc przechowuje wartość typu string
        /// Dla RadioButton jest typu bool
        /// dla TextBox jest typu string
        /// </summary>
        public virtual object WybranaWartosc { get; set; }

        /// <summary>
        /// Gets or sets Lista elementów z wartością i tekstem z której udostępniane są dane do ComboBox'a i ListBox'a
        /// </summary>
        public virtual List<MyItemStringDecimal> ItemsSource { get; set; }

        /// <summary>
        /// Gets or sets Lista elementów z wartością i tekstem z której udostępniane są dane do listy z wieloma zaznaczeniami
        /// </summary>
        public virtual List<MyItemMultipleChoice> MultipleChoiceItemsSource { get; set; }

        /// <summary>
        /// Gets or sets Lista zaznaczonych elementów
        /// </summary>
        public virtual ObservableCollection<string> SelectedMultipleChoicesId { get; set; }

        /// <summary>
        /// Gets or sets WybranaWartosc przechowuje wartość dla szczegółow, dla typu SumatorResult (ListBox)
        /// </summary>
        public virtual SumatorResult SumatorResult 
        {
            get { return this.sumatorResult; }
            set { this.sumatorResult = value; }
        }

        /// <summary>
        /// Gets or sets WybranaWartosc przechowuje wartość sumowania dla szczegółow
        /// </summary>
        public virtual Enums.SposobWyswietlaniaSumatora PokazSumator { get; set; }

        /// <summary>
        /// Gets or sets Checkbox do pokazyania sumatora
        /// </summary>
        [XmlIgnore]
        public virtual bool PokazSumatorWDruku { get; set; }

        /// <summary>
        /// Gets or sets Wartość wybrana w kontrolce
        /// </summary>
        public virtual object SelectedValue
        {
            get { return this.selectedValue; }
            set { this.selectedValue = value; }
        }

        /// <summary>
        /// Gets or sets kod slownika
        /// </summary>
        public virtual string KodSlownika 
        {
            get { return this.kodSlownika; }
            set { this.kodSlownika = value; }
        }

        /// <summary>
        /// Metoda służy do pobierania wartości z kontrolki
        /// </summary>
        /// <returns>Wartość obiektu z kontrolki</returns>
        public object PobierzWartosc()
        {
            object value = null;

            // A control without an Id yields null for every kind, and so do kinds not listed
            // below. The typed getters then return their defaults (false, 0, empty string) without
            // an error, or the current time for dates, which counts as an error unless the parser
            // accepts an empty string.
            if (string.IsNullOrEmpty(this.Id))
            {
                return value;
            }

            switch (this.Rodzaj)
            {
                case Enums.RodzajKontrolki.TextBox:
                    value = this.Text;
                    break;
                case Enums.RodzajKontrolki.RadioButton:
                case Enums.RodzajKontrolki.CheckBox:
                    value = this.IsChecked;
                    break;
                case Enums.RodzajKontrolki.ComboBox:
                case Enums.RodzajKontrolki.ListBox:
                    // A selected value takes priority. Without one, the first list item stands in,
                    // so a combo or list box with items never yields null. It yields null only
                    // when it has no selection and no items.
                    if (this.WybranaWartosc != null)
                    {
                        value = this.WybranaWartosc;
                        break;
                    }
                    else if (this.ItemsSource != null && this.ItemsSource.Any())
                    {
                        value = this.ItemsSource[0].Wartosc;
                    }

                    break;
            }

            return value;
        }

        /// <summary>
        /// Metoda służy do pobierania wartości z kontrolki jako określony typ
        /// </summary>
        /// <typeparam name="T">Typ pobieranej zmiennej</typeparam>
        /// <param name="updateValueInCaseOfError">Czy aktualizować w kontrotli wartość w razie błędów</param>
        /// <returns>Wypełniony obiekt nowego typu</returns>
        public KontrolkaWartosc<T> PobierzWartosc<T>(bool updateValueInCaseOfError)
        {
            // Each call builds this map anew, so only the converter matching T runs. The
            // Convert.ChangeType call only passes a value through when T is the same as the
            // converter's own type, which the map key guarantees.
            Dictionary<Type, Func<KontrolkaWartosc<T>>> dictionary = new Dictionary<Type, Func<KontrolkaWartosc<T>>>()
            {
                { typeof(Boolean), () => (KontrolkaWartosc<T>)Convert.ChangeType(this.PobierzWartoscBool(updateValueInCaseOfError), typeof(KontrolkaWartosc<T>)) },
                { typeof(String), () => (KontrolkaWartosc<T>)Convert.ChangeType(this.PobierzWartoscString(updateValueInCaseOfError), typeof(KontrolkaWartosc<T>)) },
                { typeof(Int32), () => (KontrolkaWartosc<T>)Convert.ChangeType(this.PobierzWartoscInt(updateValueInCaseOfError), typeof(KontrolkaWartosc<T>)) },
                { typeof(Decimal), () => (KontrolkaWartosc<T>)Convert.ChangeType(this.PobierzWartoscDecimal(updateValueInCaseOfError), typeof(KontrolkaWartosc<T>)) },
                { typeof(DateTime), () => (KontrolkaWartosc<T>)Convert.ChangeType(this.PobierzWartoscDateTime(updateValueInCaseOfError), typeof(KontrolkaWartosc<T>)) }
            };

            if (dictionary.ContainsKey(typeof(T)))
            {
               return dictionary[typeof(T)]();
            }
            else
            {
                // Any T not in the map, such as long or double, gets no conversion at all. It
                // comes back flagged as an error with default(T) and no Message, and the control
                // is left untouched.
                KontrolkaWartosc<T> kontrolkaWartoscError = new KontrolkaWartosc<T>();
                kontrolkaWartoscError.Error = true;
                kontrolkaWartoscError.Wartosc = default(T);
                return kontrolkaWartoscError;
            }
        }

        /// <summary>
        /// Metoda służy do pobierania wartości z kontrolki jako DateTime
        /// W przypadku typu TypWartosci.CZAS Kombinuje wartość z wybranej kontrolki daty z wartością wprowadzoną w textboxie.
        /// </summary>
        /// <param name="updateValueInCaseOfError">Czy aktualizować w kontrotli wartość w razie błędów</param>
        /// <returns>Wypełniony obiekt nowego typu</returns>
        private KontrolkaWartosc<DateTime> PobierzWartoscDateTime(bool updateValueInCaseOfError)
        {
            if (this.TypWartosci == Enums.TypWartosci.CZAS)
            {
                return this.PobierzWartoscCzas(updateValueInCaseOfError);
            }

            KontrolkaWartosc<DateTime> kontrolkaWartosc = new KontrolkaWartosc<DateTime>();
            // DateTime.Now is the fallback result, and it is kept when parsing fails. Callers must
            // check Error to tell a real date from "now".
            kontrolkaWartosc.Wartosc = DateTime.Now;

            object stringvalue = this.PobierzWartosc();
            var value = string.Empty;
            if (stringvalue != null)
            {
                value = stringvalue.ToString();
            }

            // test czy moze dwbz wartosc
            if (!Druk.DataParsujTest(value))
            {
                kontrolkaWartosc.Message = "Nie udało się przekonwertować (" + value + ") na tym typ." + Environment.NewLine + "Wartość kontrolki została ustawiona w obowiązujący format\n(" + UstawieniaRegionalne.Instance.CultureInfo.DateTimeFormat.ShortDatePattern + ")";
                kontrolkaWartosc.Error = true;
                if (updateValueInCaseOfError)
                {
                    if (!string.IsNullOrEmpty(this.FormatWartosci))
                    {
                        // FormatWartosci is spliced into a composite format as the format
                        // specifier. For example, "yyyy-MM-dd" gives "{0:yyyy-MM-dd}". A value
                        // containing braces would break string.Format.
                        this.Text = string.Format("{0:" + this.FormatWartosci + "}", kontrolkaWartosc.Wartosc);
                    }
                    else
                    {
                        this.Text = kontrolkaWartosc.Wartosc.ToString(UstawieniaRegionalne.Instance.CultureInfo);
                    }
                }
            }
            else
            {
                kontrolkaWartosc.Wartosc = Druk.DataParsuj(value);
            }

            return kontrolkaWartosc;
        }

        /// <summary>
        /// Metoda służy do pobierania Wartości typu DateTime z przypadku typu CZAS. Łączy w sobie datę i czas z obu pól
        /// </summary>
        /// <param name="updateValueInCaseOfError">Czy aktualizować w kontrotli wartość w razie błędów</param>
        /// <returns>Wypełniony obiekt nowego typu</returns>
        private KontrolkaWartosc<DateTime> PobierzWartoscCzas(bool updateValueInCaseOfError)
        {
            KontrolkaWartosc<DateTime> kontrolkaWartosc = new KontrolkaWartosc<DateTime>();
            kontrolkaWartosc.Wartosc = DateTime.Now;

            object stringvalue = this.PobierzWartosc();
            var value = string.Empty;
            // The time part comes from the same DateTime.Now snapshot used as the fallback value,
            // so a failed parse and the prefix agree on the clock.
            var time = kontrolkaWartosc.Wartosc.ToString("HH:mm:ss", UstawieniaRegionalne.Instance.CultureInfo);
            if (stringvalue != null)
            {
                value = stringvalue.ToString();
            }

            // test czy moze dwbz wartosc lub same godziny
            if ((!Druk.DataParsujTest(time + " " + value)) && (!Druk.DataParsujTest(value)))
            {
                kontrolkaWartosc.Message = "Nie udało się przekonwertować (" + value + ") na tym typ." + Environment.NewLine + "Wartość kontrolki została ustawiona w obowiązujący format" + Environment.NewLine +
                    UstawieniaRegionalne.Instance.CultureInfo.DateTimeFormat.ShortDatePattern + "\n" +
                    UstawieniaRegionalne.Instance.CultureInfo.DateTimeFormat.LongTimePattern;
                kontrolkaWartosc.Error = true;
                if (updateValueInCaseOfError)
                {
                    if (!string.IsNullOrEmpty(this.FormatWartosci))
                    {
                        this.Text = string.Format("{0:" + this.FormatWartosci + "}", kontrolkaWartosc.Wartosc);
                    }
                    else
                    {
                        // Without a format, only the time of day is written back, not the date.
                        // This differs from the plain date path.
                        this.Text = kontrolkaWartosc.Wartosc.ToString("HH:mm:ss", UstawieniaRegionalne.Instance.CultureInfo);
                    }
                }
            }
            else if (Druk.DataParsujTest(value))
            {
                kontrolkaWartosc.Wartosc = Druk.DataParsuj(value);
            }
            else if (Druk.DataParsujTest(time + " " + value))
            {
                kontrolkaWartosc.Wartosc = Druk.DataParsuj(time + " " + value);
            }

            return kontrolkaWartosc;
        }

        /// <summary>
        /// Metoda służy do pobierania wartości z kontrolki jako bool
        /// </summary>
        /// <param name="updateValueInCaseOfError">Czy aktualizować w kontrotli wartość w razie błędów</param>
        /// <returns>Wypełniony obiekt nowego typu</returns>
        private KontrolkaWartosc<bool> PobierzWartoscBool(bool updateValueInCaseOfError)
        {
            KontrolkaWartosc<bool> kontrolkaWartosc = new KontrolkaWartosc<bool>();
            kontrolkaWartosc.Wartosc = false;

            object value = this.PobierzWartosc();
            if (value == null)
            {
                return kontrolkaWartosc;
            }

            // For a TextBox, the text must be "True" or "False" (case-insensitive) to parse.
            // Checkbox and radio values are already bools, so they always parse.
            if (!bool.TryParse(value.ToString(), out kontrolkaWartosc.Wartosc))
            {
                kontrolkaWartosc.Message = "Nie udało się przekonwertować (" + value.ToString() + ") na tym typ." + Environment.NewLine + "Wartość kontrolki została ustawiona w false";
                kontrolkaWartosc.Error = true;

                if (updateValueInCaseOfError)
                {
                    // On failure, only IsChecked is reset, not Text. A text box that holds invalid
                    // text therefore keeps it.
                    this.IsChecked = false;
                }
            }

            return kontrolkaWartosc;
        }

        /// <summary>
        /// Metoda służy do pobierania wartości z kontrolki jako int
        /// </summary>
        /// <param name="updateValueInCaseOfError">Czy aktualizować w kontrolce wartość w razie błędów</param>
        /// <returns>Wypełniony obiekt nowego typu</returns>
        private KontrolkaWartosc<int> PobierzWartoscInt(bool updateValueInCaseOfError)
        {
            KontrolkaWartosc<int> kontrolkaWartosc = new KontrolkaWartosc<int>();
            kontrolkaWartosc.Wartosc = 0;

            object value = this.PobierzWartosc();
            if (value == null)
            {
                return kontrolkaWartosc;
            }

            // Empty text is treated as 0 before conversion, so a blank field gives 0 with no
            // error. The comparison below then sees "0" against "" and writes "0" back when
            // updating is allowed.
            if (string.IsNullOrEmpty(value.ToString()))
            {
                value = 0;
            }

            // Convert throws on malformed or out-of-range input, e.g. "3000000000" or "1,5". Every
            // exception is caught and mapped to 0 with an error message.
            try
            {
                kontrolkaWartosc.Wartosc = Convert.ToInt32(value, UstawieniaRegionalne.Instance.CultureInfo);
            }
            catch
            {
                kontrolkaWartosc.Message = "Nie udało się przekonwertować (" + value.ToString() + ") na tym typ." + Environment.NewLine + "Wartość kontrolki została ustawiona w 0";
                kontrolkaWartosc.Error = true;
                if (updateValueInCaseOfError)
                {
                    this.Text = "0";
                }
            }

            // This runs after a failure too. The comparison is with the original value, so even
            // successfully parsed text is rewritten in canonical culture form when it differs. For
            // example, " 42" becomes "42".
            if (updateValueInCaseOfError && kontrolkaWartosc.Wartosc.ToString(UstawieniaRegionalne.Instance.CultureInfo) != value.ToString())
            {
                this.Text = kontrolkaWartosc.Wartosc.ToString(UstawieniaRegionalne.Instance.CultureInfo);
            }

            return kontrolkaWartosc;
        }

        /// <summary>
        /// Metoda służy do pobierania wartości z kontrolki jako Decimal
        /// </summary>
        /// <param name="updateValueInCaseOfError">Czy aktualizować w razie błędow</param>
        /// <returns>Wypełniony obiekt nowego typu</returns>
        private KontrolkaWartosc<Decimal> PobierzWartoscDecimal(bool updateValueInCaseOfError)
        {
            KontrolkaWartosc<Decimal> kontrolkaWartosc = new KontrolkaWartosc<Decimal>();
            kontrolkaWartosc.Wartosc = 0;

            object value = this.PobierzWartosc();
            if (value == null)
            {
                return kontrolkaWartosc;
            }

            // As with int, blank input counts as 0. Convert.ToDecimal uses the regional culture,
            // so the decimal separator comes from UstawieniaRegionalne, not the current thread.
            if (string.IsNullOrEmpty(value.ToString()))
            {
                value = 0;
            }

            try
            {
                kontrolkaWartosc.Wartosc = Convert.ToDecimal(value, UstawieniaRegionalne.Instance.CultureInfo);
            }
            catch
            {
                kontrolkaWartosc.Message = "Nie udało się przekonwertować (" + value.ToString() + ") na tym typ." + Environment.NewLine + "Wartość kontrolki została ustawiona w 0";
                kontrolkaWartosc.Error = true;
                if (updateValueInCaseOfError)
                {
                    this.Text = "0";
                }
            }

            // A valid "1.50" may be rewritten, depending on the culture, because decimal.ToString
            // keeps the trailing zero but normalises the separator. Only a string that differs
            // from the canonical form is replaced.
            if (updateValueInCaseOfError && kontrolkaWartosc.Wartosc.ToString(UstawieniaRegionalne.Instance.CultureInfo) != value.ToString())
            {
                this.Text = kontrolkaWartosc.Wartosc.ToString(UstawieniaRegionalne.Instance.CultureInfo);
            }

            return kontrolkaWartosc;
        }

        /// <summary>
        /// Metoda służy do pobierania wartości z kontrolki jako String
        /// </summary>
        /// <param name="updateValueInCaseOfError">Czy aktualizować w razie błędow</param>
        /// <returns>Wypełniony obiekt nowego typu</returns>
        private KontrolkaWartosc<String> PobierzWartoscString(bool updateValueInCaseOfError)
        {
            KontrolkaWartosc<String> kontrolkaWartosc = new KontrolkaWartosc<string>();

            kontrolkaWartosc.Wartosc = string.Empty;

            // This never reports an error. A null value becomes an empty string, and any other
            // value goes through its ToString, so bools give "True"/"False".
            object value = this.PobierzWartosc();
            if (value == null)
            {
                kontrolkaWartosc.Wartosc = string.Empty;
            }
            else
            {
                kontrolkaWartosc.Wartosc = value.ToString();
            }

            return kontrolkaWartosc;
        }

        /// <summary>
        /// Metoda służy do przypisania wartości innej kontrolki do mojej
        /// </summary>
        /// <param name="kontrolka">Wartość kontrolki przebazującej</param>
        public void UstawWartosc(KontrolkaBase kontrolka)
        {
            this.Text = kontrolka.Text;
            this.IsChecked = kontrolka.IsChecked;
            this.WybranaWartosc = kontrolka.WybranaWartosc;
            // SelectedValue takes the source's WybranaWartosc, not its SelectedValue, so both
            // properties end up holding the same object after the copy.
            this.SelectedValue = kontrolka.WybranaWartosc;
            this.KodSlownika = kontrolka.KodSlownika;
            // The collection reference is shared, not copied. Later changes to the selection on
            // one control show up on the other.
            this.SelectedMultipleChoicesId = kontrolka.SelectedMultipleChoicesId;

            // The calculation result is copied only when the source has partial results and this
            // control shows the calculator, either on screen (POKAZ) or in print. Otherwise this
            // control keeps its previous SumatorResult, which is not cleared.
            if (kontrolka.SumatorResult != null && kontrolka.SumatorResult.CheckIfThereAreAnyPartialResults() && (this.PokazSumator == Enums.SposobWyswietlaniaSumatora.POKAZ || this.PokazSumatorWDruku))
            {
                // The SumatorResult reference is shared with the source control.
                this.SumatorResult = kontrolka.SumatorResult;
            }
        }
    }
}
