/*
 * Keeps a per-control list of error codes, exposes layout properties that read and write through
 * the wrapper held in KontrolkaProxyProperty, and raises PropertyChanged for the property grid.
 * While no wrapper exists the layout getters return fixed defaults and their setters do nothing,
 * so UtworzProxy has to run (as Clone does) before those setters take effect. Callback copies a
 * changed property from a source object into parametry by reflection and re-raises the change.
 * CleanData resets the parameters to the template and raises CalculationsValueChanged through
 * OnZmiana when there was anything to clear. Waliduj picks a value type from TypWartosci and shows
 * any read error to the user.
 */
using BraneTorSharedEntities;
using BraneTorSumator.Entities;
using DrukProject.Annotations;
using DrukProject.Atrybuty;
using DrukProject.Entities;
using DrukProject.Entities.Parametry;
using DrukProject.Enums;
using DrukProject.Kontrolki;
using DrukProject.Proxy;
using KonwerteryProject;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.WpfPropertyGrid;
using System.Xml.Serialization;
using WPFMessages;
using Kontrolki = DrukProject.Kontrolki;

namespace DrukProject
{
    public partial class Kontrolka : KontrolkaBase, INotifyPropertyChanged, IKontrolkaProxy
    {
        #region Bledy

        /// <summary>
        /// Adds the error only when no entry with the same Kod is present, so the list holds at
        /// most one error per code; a later error with a known code is dropped and the first Tresc
        /// is kept. The empty-list branch adds without scanning.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BladDodaj([NotNull]Kontrolki.Blad nowyBlad)
        {
            if (Bledy.Any())
            {
                var czyDodawac = true;

                foreach (var blad in Bledy)
                {
                    if (blad.Kod == nowyBlad.Kod)
                    {
                        czyDodawac = false;
                        break;
                    }
                }

                if (czyDodawac)
                {
                    Bledy.Add(nowyBlad);
                }
            }
            else
            {
                Bledy.Add(nowyBlad);
            }

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BladUsun(KodyBledow kod)
        {
            // Removes every entry with this code and does nothing if there is none.
            Bledy.RemoveAll(z => z.Kod == kod);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string BledyToString()
        {
            // An empty list gives an empty string, so callers can test the result with
            // IsNullOrEmpty.
            if (Bledy.Count == 0)
            {
                return string.Empty;
            }

            // Entries are sorted by the numeric value of Kod, one "Kod: Tresc" per line; two
            // errors with codes of value 3 and 1 come out as the value-1 line, a newline, then the
            // value-3 line.
            var blad = string.Join(Environment.NewLine, Bledy.OrderBy(o => o.Kod).Select(s => $"{s.Kod}: {s.Tresc}"));
            return blad;

        }

        #endregion // Bledy

        #region Property - VerticalContentAlignment (Widoczność)

        [PropertyOrder(2)]
        [NotifyParentProperty(true)]
        [BaseProperty(true)]
        [DisplayName("Pionowo")]
        [Category("3. Treść")]
        [XmlIgnore]
        public VerticalAlignment VerticalContentAlignment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Without a wrapper the getter reports Center, and the setter below ignores the
                // value.
                return KontrolkaProxyProperty?.VerticalContentAlignment ?? VerticalAlignment.Center;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Compares against the wrapper's current value so assigning the same alignment
                // raises no PropertyChanged.
                if (KontrolkaProxyProperty != null && value != KontrolkaProxyProperty.VerticalContentAlignment)
                {
                    KontrolkaProxyProperty.VerticalContentAlignment = value;
                    OnPropertyChanged("VerticalContentAlignment");
                }
            }
        }

        #endregion // Property - VerticalContentAlignment (Widoczność)

        #region Property - HorizontalContentAlignment (Widoczność)

        [NotifyParentProperty(true)]
        [PropertyOrder(1)]
        [DisplayName("Poziomo")]
        [Category("3. Treść")]
        [BaseProperty(true)]
        [XmlIgnore]
        public HorizontalAlignment HorizontalContentAlignment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return KontrolkaProxyProperty?.HorizontalContentAlignment ?? HorizontalAlignment.Left;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (KontrolkaProxyProperty != null)
                {
                    // The getter reads the wrapper here, so an unchanged value returns before any
                    // TextAlignment update or notification.
                    if (value == HorizontalContentAlignment) return;
                    KontrolkaProxyProperty.HorizontalContentAlignment = value;

                    // Keeps TextAlignment in step with the horizontal alignment; for example
                    // Stretch sets Justify. TextAlignment is set before HorizontalContentAlignment
                    // is announced.
                    switch (value)
                    {
                        case HorizontalAlignment.Left:
                            TextAlignment = TextAlignment.Left;
                            break;
                        case HorizontalAlignment.Center:
                            TextAlignment = TextAlignment.Center;
                            break;
                        case HorizontalAlignment.Right:
                            TextAlignment = TextAlignment.Right;
                            break;
                        case HorizontalAlignment.Stretch:
                            TextAlignment = TextAlignment.Justify;
                            break;
                        default:
                            break;

                    }

                    OnPropertyChanged("HorizontalContentAlignment");
                }

            }
        }

        #endregion // Property - HorizontalContentAlignment (Widoczność)

        #region Property - Visibility (Widoczność)

        [DisplayName("Widoczność")]
        [Category("1. Ogólne")]
        [NotifyParentProperty(true)]
        [BaseProperty(true)]
        [PropertyOrder(6)]
        [XmlIgnore]
        public Visibility Visibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Without a wrapper the control reports Visible and setting the value has no
                // effect.
                return KontrolkaProxyProperty?.Visibility ?? Visibility.Visible;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (KontrolkaProxyProperty != null && value != Visibility)
                {
                    KontrolkaProxyProperty.Visibility = value;
                    OnPropertyChanged("Visibility");
                    return;
                }

            }
        }

        #endregion // Property - Visibility (Widoczność)

        #region Property - Visibility (Szerokość)

        [Category("4. Rozmiar i położenie")]
        [PropertyOrder(1)]
        [BaseProperty(true)]
        [NotifyParentProperty(true)]
        [DisplayName("Szerokość")]
        [XmlIgnore]
        public double Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Width reads 0 while no wrapper exists; the setter then ignores the value.
                return KontrolkaProxyProperty?.Width ?? 0;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (KontrolkaProxyProperty != null)
                {
                    // Exact double comparison: only a bit-for-bit identical width skips the update
                    // and notification.
                    if (value != Width)
                    {
                        KontrolkaProxyProperty.Width = value;
                        OnPropertyChanged("Width");
                    }
                }
            }
        }

        #endregion // Property - Visibility (Szerokość)

        #region Property - Znaki

        /// <summary>
        /// Unlike the layout properties above, this value is stored in the zakresZnakow field
        /// rather than in the wrapper, so it keeps its value without a wrapper, and it has no
        /// XmlIgnore, so XmlSerializer includes it.
        /// </summary>
        [PropertyOrder(2)]
        [DisplayName("Znaki")]
        [Category("2. Format i obliczenia")]
        [BaseProperty(false)]
        [NotifyParentProperty(true)]
        public ZakresZnakow ZakresZnakow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return zakresZnakow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (zakresZnakow == value) return;
                zakresZnakow = value;

                OnPropertyChanged("ZakresZnakow");
            }
        }

        #endregion // Property - ZakresZnakow

        #region PropertyChangedEventHandlers

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPropertyChanged(string nazwaWlasciwosci)
        {
            // An empty name is rejected as well as null, because a PropertyChangedEventArgs
            // without a name would not identify one property.
            if (String.IsNullOrEmpty(nazwaWlasciwosci))
            {
                throw new ArgumentNullException("nazwaWlasciwosci");
            }

            // The handler is copied to a local first so that an unsubscribe between the null check
            // and the call cannot leave a null delegate.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(nazwaWlasciwosci));
            }
        }

        /// <summary>
        /// Shaped as a PropertyChangedEventHandler; expects a public property named e.PropertyName
        /// on both the sender's type and ParametryKontrolki's type, because both GetProperty
        /// results are used without a null check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void Callback(object o, PropertyChangedEventArgs e)
        {
            var pi = ParametryKontrolki.GetType().GetProperty(e.PropertyName);
            var value = o.GetType().GetProperty(e.PropertyName).GetValue(o, null);

            var type = o.GetType().GetProperty(e.PropertyName).PropertyType;
            if (value != null)
            {
                // Convert.ChangeType cannot target a Nullable type, so a property declared as int?
                // is converted to int; a boxed 5 stays 5. A null value skips conversion and is
                // written as null.
                var typ = Nullable.GetUnderlyingType(type) ?? type;
                value = Convert.ChangeType(value, typ);
            }
            
            // The target is parametry, not the ParametryKontrolki instance the PropertyInfo came
            // from, so both must share the same declared type or SetValue throws.
            pi.SetValue(parametry, value, null);

            // The change is re-raised under the same name, so bindings on this control see the
            // copied parameter.
            OnPropertyChanged(e.PropertyName);

            // The selected value is refreshed after every copied change, not only for combo boxes.
            WybranaWartosc = SelectedValue;

            // Only a ComboBox kind whose wrapper really is a ComboBoxProxy has its displayed text
            // copied back into ParametryKontrolki.Text.
            if (Rodzaj != RodzajKontrolki.ComboBox)
            {
                return;
            }

            if (!(KontrolkaProxyProperty is ComboBoxProxy))
            {
                return;
            }

            var cb = (KontrolkaProxyProperty as ComboBoxProxy);

            ParametryKontrolki.Text = cb.Text;
        }

        #endregion // PropertyChangedEventHandlers

        #region CleanData

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CleanData()
        {
            // Works on a copy so the change-detection handler is attached only to that copy; the
            // flag becomes true if copying the template values raises CalculationsValueChanged on
            // it.
            var clonedParametry = ParametryKontrolki.CloneProperties(true);
            var czyZmieniono = false;
            EventHandler callback = (sender, args) => czyZmieniono = true;
            clonedParametry.CalculationsValueChanged += callback;

            ParametryKontrolkiWzorcowe.ClonePropertiesInto(clonedParametry, true);

            // The handler is detached before the copy replaces ParametryKontrolki, so later
            // changes do not touch the captured flag.
            clonedParametry.CalculationsValueChanged -= callback;
            ParametryKontrolki = clonedParametry;

            // All checks read the state before it is cleared, so the event fires only when a
            // parameter moved back to the template or some value, selection or sum was present.
            if (czyZmieniono
                || KodSlownika != String.Empty
                || (SelectedMultipleChoicesId != null && SelectedMultipleChoicesId.Any())
                || (SumatorResult != null && SumatorResult.PartialSumatorResults != null &&
                    SumatorResult.PartialSumatorResults.Any())
                || IsSpecified)
            {
                OnZmiana();
            }

            // These resets run after OnZmiana, so listeners still see the old text, selection and
            // SumatorResult while they handle the event.
            WybranaWartosc = null;
            Text = string.Empty;
            if (SelectedMultipleChoicesId != null)
            {
                SelectedMultipleChoicesId.Clear();
            }

            // An empty SumatorResult replaces the old one instead of null, so its partial results
            // count as empty on the next CleanData.
            SumatorResult = new SumatorResult();
            SpecifiedUstaw();
        }

        #endregion //CleanData

        #region Waliduj

        /// <summary>
        /// Walidacja danych wejściowych dla konkretnej kontrolki
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Waliduj()
        {
            string komunikat;
            bool wynik;

            // Each case reads the value as its matching CLR type; date-time and time share the
            // DateTime read. wynik takes the Error flag, so true means the read failed.
            switch (TypWartosci)
            {
                case TypWartosci.DATACZAS:
                case TypWartosci.CZAS:
                    {
                        var kontrolkaWartosc = PobierzWartosc<DateTime>(false);
                        wynik = kontrolkaWartosc.Error;
                        komunikat = kontrolkaWartosc.Message;
                        break;
                    }

                case TypWartosci.INT:
                    {
                        var kontrolkaWartosc = PobierzWartosc<int>(false);
                        wynik = kontrolkaWartosc.Error;
                        komunikat = kontrolkaWartosc.Message;
                        break;
                    }
                case TypWartosci.STRING:
                    {
                        var kontrolkaWartosc = PobierzWartosc<string>(false);
                        wynik = kontrolkaWartosc.Error;
                        komunikat = kontrolkaWartosc.Message;
                        break;
                    }
                case TypWartosci.BOOL:
                    {
                        var kontrolkaWartosc = PobierzWartosc<bool>(false);
                        wynik = kontrolkaWartosc.Error;
                        komunikat = kontrolkaWartosc.Message;
                        break;
                    }
                case TypWartosci.DECIMAL:
                    {
                        var kontrolkaWartosc = PobierzWartosc<decimal>(false);
                        wynik = kontrolkaWartosc.Error;
                        komunikat = kontrolkaWartosc.Message;
                        break;
                    }
                // Any other value type counts as valid and shows nothing.
                default:
                    wynik = false;
                    komunikat = "";
                    break;
            }
            

            // A message is shown only when the read failed and produced text; a failure without
            // text is silent.
            if (!wynik)
            {
                return;
            }

            if (string.IsNullOrEmpty(komunikat))
            {
                return;
            }

            // The error window is owned by the application's main window.
            Error.Show(komunikat, Application.Current.MainWindow);
            
        }

        #endregion // Waliduj

        #region UtworzProxy

        /// <summary>
        /// Tworzenie Proxy na podstawie typu kontrolki
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UtworzProxy()
        {
            KontrolkaProxy proxyElement = null;

            // Each kind builds its UI element from the parameters and wraps it; the as cast yields
            // null if the built element is of another type. Brak and unlisted kinds leave the
            // wrapper null, which sends the layout properties to their defaults.
            switch (Rodzaj)
            {
                case RodzajKontrolki.Brak:
                    break;
                case RodzajKontrolki.Button:
                    proxyElement = new ButtonProxy(UtworzUiElementNaPodstawieParametrow() as Button);
                    break;
                case RodzajKontrolki.CheckBox:
                    proxyElement = new CheckBoxProxy(UtworzUiElementNaPodstawieParametrow() as CheckBox);
                    break;
                case RodzajKontrolki.ComboBox:
                    proxyElement = new ComboBoxProxy(UtworzUiElementNaPodstawieParametrow() as ComboBox);
                    break;
                case RodzajKontrolki.RadioButton:
                    proxyElement = new RadioButtonProxy(UtworzUiElementNaPodstawieParametrow() as RadioButton);
                    break;
                case RodzajKontrolki.TextBox:
                    proxyElement = new TextBoxProxy(UtworzUiElementNaPodstawieParametrow() as TextBox);
                    break;
                case RodzajKontrolki.ListBox:
                    proxyElement = new ListBoxProxy(UtworzUiElementNaPodstawieParametrow() as ListBox);
                    break;
                case RodzajKontrolki.ContentControl:
                    proxyElement =
                        new ContentControlProxy(UtworzUiElementNaPodstawieParametrow() as ContentControl);
                    break;
                default:
                    break;
            }

            // Always replaces any earlier wrapper, including with null.
            KontrolkaProxyProperty = proxyElement;
        }

        #endregion // UtworzProxy

        #region Clone

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Kontrolka Clone()
        {
            // The copy is made through JSON, then UtworzProxy runs on it so it gets its own
            // wrapper and UI element built from its own parameters instead of sharing this
            // control's.
            var kontrolkaClone = ObjectCopier.ObjectCopier.CloneJson(this);
            kontrolkaClone.UtworzProxy();

            return kontrolkaClone;
        }

        #endregion

        #region OnZmiana

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnZmiana()
        {
            // Same local-copy pattern as OnPropertyChanged; the event carries this control as
            // sender and no data.
            var handler = CalculationsValueChanged;
            if (handler == null) return;

            handler(this, EventArgs.Empty);
        }

        #endregion // OnZmiana
    }
}
