/*
 * Bulk queries and setters over the controls on a form's pages, plus date parsing helpers. Every
 * control lookup starts from Strony and flattens each page's Kontrolki, either by id through
 * KontrolkaById or by filter group through KontrolkiByGroupName. The setters share one shape: a
 * public overload taking IEnumerable, a params overload for inline ids, and a Core method that
 * loops and changes one property per control it finds. Unknown ids or groups are skipped silently,
 * except in ChangeControlsNumericFormat, which reports them through a Status.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Baml2006;
using System.ComponentModel;
using System.Windows.Documents;
using System.Windows.Controls;
using WzoryDrukowUstawienia;
using ExceptionExtensionProject;
using DrukProject.Helpers;
using System.ComponentModel.Design;
using DrukProject.Kontrolki;
using DrukProject.Import.Interfaces;
using DrukProject.Import;
using DrukProject.Interfejsy;
using StatusOperacji;

namespace DrukProject
{
    public partial class Druk : MarshalByRefObject, INotifyPropertyChanged, IMinAppVersionsBackwardCompatible, IMinAppVersions, IImportDruk
    {
        private void OnPropertyChanged(object sender, String propertyName)
        {
            // The handler is copied to a local first, so a subscriber that detaches between the
            // null check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // The sender is passed in by the caller rather than fixed to this, so the event
                // can be raised on behalf of another object.
                handler(sender, new PropertyChangedEventArgs(propertyName));
            }
        }

        public IEnumerable<string> GetControlsIdWithAllowedNumericFormatChange()
        {
            // The query is lazy and runs only when the caller enumerates it. It therefore reflects
            // the pages and flags as they are at that moment, not at the time of the call.
            return Strony.SelectMany(x => x.Kontrolki)
                .Where(x => x.CanChangeNumericFormat)
                .Select(x => x.Id);
        }

        public List<Kontrolka> KontrolkaByGroupName(Enums.RodzajKontrolki rodzaj, string grupa)
        {
            List<Kontrolka> kontr = new List<Kontrolka>();
            // With no pages the method returns the empty list created above, never null. Strony
            // itself must not be null here, because Any() is called on it directly.
            if (Strony.Any())
            {
                // Group membership is an exact string match on GrupyDoFiltrowania. OrderBy is
                // stable, so controls with equal TabIndex keep their page order.
                kontr = Strony.SelectMany(x => x.Kontrolki, (s, kontrolka) => new { s, kontrolka })
                    .Where(x => x.kontrolka.Rodzaj == rodzaj && x.kontrolka.GrupyDoFiltrowania.Contains(grupa))
                    .Select(x => x.kontrolka)
                    .OrderBy(x => x.TabIndex)
                    .ToList();
            }           
            return kontr;
        }

        public List<Kontrolka> KontrolkiByGroupName(string grupa)
        {
            List<Kontrolka> kontr = new List<Kontrolka>();
            if (Strony.Any())
            {
                // Unlike KontrolkaByGroupName, this ignores the control kind and does not sort, so
                // results come in page and control order. The group setters below rely on this
                // method.
                kontr = Strony.SelectMany(x => x.Kontrolki, (s, kontrolka) => new { s, kontrolka })
                    .Where(x => x.kontrolka.GrupyDoFiltrowania.Contains(grupa))
                    .Select(x => x.kontrolka)
                    .ToList();
            }
            return kontr;
        }

        public List<Kontrolka> KontrolkaByValidation()
        {
            List<Kontrolka> kontr = new List<Kontrolka>();
            if (Strony.Any())
            {
                // Only controls flagged PoleNieMozeBycPuste are returned, ordered by TabIndex so
                // they follow the form's tab order.
                kontr = Strony.SelectMany(x => x.Kontrolki, (s, kontrolka) => new { s, kontrolka })
                    .Where(x => x.kontrolka.PoleNieMozeBycPuste)
                    .Select(x => x.kontrolka)
                    .OrderBy(x => x.TabIndex)
                    .ToList();
            }
            return kontr;
        }

        public static DateTime DataParsuj(string tekst)
        {
            // The initial DateTime.Now is always overwritten by one of the branches below.
            DateTime dataPoKonwersji = DateTime.Now;

            // Polish is tried first, with English as the fallback, only when no regional culture
            // is set. When one is set, only that configured culture is used.
            if (WzoryDrukowUstawienia.UstawieniaRegionalne.Instance.CultureInfo == null)
            {
                // The Polish culture parses the text twice: once to test it and once to get the
                // value. English is used whenever the Polish test fails, and if English fails as
                // well the two-argument overload returns DateTime.Now.
                if (DataParsujTest(tekst, "pl-PL"))
                {
                    dataPoKonwersji = DataParsuj(tekst, "pl-PL");
                }
                else
                {
                    dataPoKonwersji = DataParsuj(tekst, "en-EN");
                }
            }
            else
            {
                // The configured culture is rebuilt from its name, so a culture whose name cannot
                // be constructed again would throw here.
                dataPoKonwersji = DataParsuj(tekst, WzoryDrukowUstawienia.UstawieniaRegionalne.Instance.CultureInfo.ToString());
            }

            return dataPoKonwersji;
        }

        public static DateTime DataParsuj(string tekst, string nazwaCultureInfo)
        {
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(nazwaCultureInfo);
            DateTime dataPoKonwersji = DateTime.Now;
            // A failed parse yields DateTime.Now rather than an error. A caller cannot tell
            // invalid text from a valid current time, so DataParsujTest is needed to detect
            // failure.
            if (!DateTime.TryParse(tekst, culture, System.Globalization.DateTimeStyles.None, out dataPoKonwersji))
            {
                dataPoKonwersji = DateTime.Now;
            }

            return dataPoKonwersji;
        }

        public static bool DataParsujTest(string tekst)
        {
            bool result = false;
            // Each condition assigns to result, so result ends up true if either culture accepts
            // the text, and the empty bodies are intentional. This test ignores
            // UstawieniaRegionalne, while the one-argument DataParsuj uses it.
            if ((result = DataParsujTest(tekst, "pl-PL")))
            {

            }
            else if ((result = DataParsujTest(tekst, "en-EN")))
            {

            }

            return result;
        }

        public static bool DataParsujTest(string tekst, string nazwaCultureInfo)
        {
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(nazwaCultureInfo);

            // The starting value is irrelevant, because TryParse always assigns its out parameter.
            DateTime dataPoKonwersji = DateTime.Now;
            return DateTime.TryParse(tekst, culture, System.Globalization.DateTimeStyles.None, out dataPoKonwersji);
            
        }

        public void CleanControlsData()
        {
            // Both a null and an empty page list are no-ops. The actual clearing is done by each
            // page's own CleanControlsData.
            if (Strony != null)
            {
                if (Strony.Any())
                {
                    Strony.ForEach(x => { x.CleanControlsData(); });
                }
            }
        }

        /// <summary>
        /// ChangeControlsNumericFormat sets the format string and the decimal places on each listed
        /// control. It does not check CanChangeNumericFormat;
        /// GetControlsIdWithAllowedNumericFormatChange is what yields the ids for which that flag
        /// is set.
        /// </summary>
        public Status ChangeControlsNumericFormat(IEnumerable<string> controlsId, int numberOfDecimalPlaces, string format)
        {
            Status status = new Status(success: true);

            // A null or empty id list is reported as a failure, not treated as a successful no-op.
            if (controlsId != null && controlsId.Any())
            {
                foreach (var controlId in controlsId)
                {
                    var control = this.KontrolkaById(controlId);
                    if (control == null)
                    {
                        status.Success = false;
                        status.Message = $"Brak kontrolki {controlId} we wzorze nie udało się dokonać zmiany ustawienia liczby miejsc po przecinku";
                        // Processing stops at the first unknown id, and earlier controls stay
                        // changed. For ids A, X, B with X missing, A is updated, B is not, and the
                        // message names X.
                        break;
                    }
                    else
                    {
                        control.FormatWartosci = format;
                        control.LiczbaMiejscPoPrzecinku = numberOfDecimalPlaces;
                    }
                }
            }
            else
            {
                status.Success = false;
                status.Message = "Nie przekazano żadnych identyfikatorów kontrolek do modyfikacji";
            }

            return status;
        }

        /// <summary>
        /// Metoda służy do ustawiania widoczności kontrolek na podstawie przekazanych identyfikatorów
        /// </summary>
        /// <param name="visibility">Wartość visibility dla wskazanych kontrolek</param>
        /// <param name="identyfikatory">Kolekcja identyfikatorów kontrolek do modyfikacji</param>
        public void KontrolkiUstawVisibility(Visibility visibility, IEnumerable<string> identyfikatory)
        {
            // możemy ustawić visiblity że względu na to że operacje ograniczają się tylko do zmiany innego property. Nie powstaje tutaj tak naprawdę nowa kontrolka jest tylko zmiana jej atrybutu
            KontrolkiUstawVisibilityCore(visibility, identyfikatory);
        }

        /// <summary>
        /// The params overload lets callers write ids inline. Both overloads go through the same
        /// Core method.
        /// </summary>
        public void KontrolkiUstawVisibility(Visibility visibility, params string[] identyfikatory)
        {
            // możemy ustawić visiblity że względu na to że operacje ograniczają się tylko do zmiany innego property. Nie powstaje tutaj tak naprawdę nowa kontrolka jest tylko zmiana jej atrybutu
            KontrolkiUstawVisibilityCore(visibility, identyfikatory);
        }

        public void KontrolkiUstawVisibilityCore(Visibility visibility, IEnumerable<string> identyfikatory)
        {
            // możemy ustawić visiblity że względu na to że operacje ograniczają się tylko do zmiany innego property. Nie powstaje tutaj tak naprawdę nowa kontrolka jest tylko zmiana jej atrybutu
            if(identyfikatory != null && identyfikatory.Any())
            {
                foreach(string identyfikator in identyfikatory)
                {
                    Kontrolka kontrolka = this.KontrolkaById(identyfikator);
                    if(kontrolka != null)
                    {
                        kontrolka.Visibility = visibility;
                    }
                }
            }
        }/// <summary>
         /// Metoda służy do ustawiania widoczności kontrolek na podstawie przekazanych grup kontrolek
         /// </summary>
         /// <param name="visibility">Wartość visibility dla wskazanych kontrolek</param>
         /// <param name="identyfikatory">Kolekcja grup kontrolek do modyfikacji w parametrze działa operator OR zatem 
         /// wystarczy że kontrolka należy do przynajmniej jednej grupy z przekazanej listy aby odpowiednia zostałą zmodyfikowana</param>
        public void GrupyKontrolekUstawVisibility(Visibility visibility, IEnumerable<string> identyfikatory)
        {
            // Both overloads share one Core method, as with the id-based setters.
            this.GrupyKontrolekUstawVisibilityCore(visibility, identyfikatory);
        }

        public void GrupyKontrolekUstawVisibility(Visibility visibility, params string[] identyfikatory)
        {
            this.GrupyKontrolekUstawVisibilityCore(visibility, identyfikatory);
        }

        private void GrupyKontrolekUstawVisibilityCore(Visibility visibility, IEnumerable<string> identyfikatory)
        {
            // możemy ustawić visiblity że względu na to że operacje ograniczają się tylko do zmiany innego property. Nie powstaje tutaj tak naprawdę nowa kontrolka jest tylko zmiana jej atrybutu
            if (identyfikatory != null && identyfikatory.Any())
            {
                // Each group is resolved separately. A control in two of the listed groups is
                // assigned the same value twice, which is harmless.
                foreach (string identyfikator in identyfikatory)
                {
                    IEnumerable<Kontrolka> kontrolki = this.KontrolkiByGroupName(identyfikator);
                    if(kontrolki != null && kontrolki.Any())
                    {
                        foreach(Kontrolka kontrolka in kontrolki)
                        {
                            kontrolka.Visibility = visibility;
                        }
                    }
                }
            }
        }

        public void KontrolkiUstawFocusable(bool focusable, IEnumerable<string> identyfikatory)
        {
            // This works like the visibility setters but sets Focusable on controls found by id.
            this.KontrolkiUstawFocusableCore(focusable, identyfikatory);
        }

        public void KontrolkiUstawFocusable(bool focusable, params string[] identyfikatory)
        {
            this.KontrolkiUstawFocusableCore(focusable, identyfikatory);
        }

        public void KontrolkiUstawFocusableCore(bool focusable, IEnumerable<string> identyfikatory)
        {
            // A null or empty id list and ids that match no control are all silently skipped.
            if (identyfikatory != null && identyfikatory.Any())
            {
                foreach (string identyfikator in identyfikatory)
                {
                    Kontrolka kontrolka = this.KontrolkaById(identyfikator);
                    if (kontrolka != null)
                    {
                        kontrolka.Focusable = focusable;
                    }
                }
            }
        }

        public void KontrolkaDodajFiltrGrupy(string identyfikator, string grupa)
        {
            // Adding is delegated to ModyfikujFiltrGrupy, which applies the kind restrictions and
            // rejects duplicates.
            this.ModyfikujFiltrGrupy(identyfikator, grupa, Enums.RodzajModyfikatoraFiltruGrupy.DODAJ);
        }

        public void KontrolkaUsunFiltrGrupy(string identyfikator, string grupa)
        {
            // Removal goes through the same checks as adding, so empty arguments, unknown ids and
            // unsupported control kinds do nothing.
            this.ModyfikujFiltrGrupy(identyfikator, grupa, Enums.RodzajModyfikatoraFiltruGrupy.USUN);
        }

        /// <summary>
        /// Metoda służy do czyszczenia zaznaczeń z kontrolki tym druku
        /// </summary>
        /// <param name="controlId">Unikalny identyfikator kontrolki która ma zostać odznaczona</param>
        public void UnselectMultipleChoiceListItems(string controlId)
        {
            // Blank ids, unknown controls and a null selection are all no-ops, not errors.
            if(string.IsNullOrWhiteSpace(controlId))
            {
                return;
            }
            else
            {
                Kontrolka control = this.KontrolkaById(controlId);
                if(control == null)
                {
                    return;
                }
                else
                {
                    if(control.SelectedMultipleChoicesId == null)
                    {
                        return;
                    }
                    else
                    {
                        // The selection is cleared in place, so anything bound to this same
                        // ObservableCollection receives a reset notification.
                        // SelectMultipleChoiceListItems works differently: it replaces the
                        // collection.
                        control.SelectedMultipleChoicesId.Clear();
                    }
                }
            }
        }

        public void SelectMultipleChoiceListItems(string controlId, IEnumerable<string> identifiersToSelect)
        {
            if(string.IsNullOrWhiteSpace(controlId))
            {
                return;
            }
            if(identifiersToSelect == null || !identifiersToSelect.Any())
            {
                return;
            }
            Kontrolka control = this.KontrolkaById(controlId);
            if(control == null)
            {
                return;
            }

            // trzeba teraz przefiltrować właściwości podane w liście po wartości "Identifier" w kontrolce typu MultipleChoice
            var filtered = KontrolkaHelper.GetFilteredListForMyItemMultipleChoice(control.MultipleChoiceItemsSource, control.GrupyDoFiltrowania);
            if (filtered == null || !filtered.Any())
            {
                return;
            }

            List<string> toAdd = new List<string>();

            foreach (var identifier in identifiersToSelect)
            {
                // A requested id is accepted only if some filtered item has that Id. The Contains
                // check keeps repeated requests from adding the same id twice.
                if(filtered.Any(x => x.Id == identifier))
                {
                    if(!toAdd.Contains(identifier))
                    {
                        toAdd.Add(identifier);
                    }
                }
            }

            // Selection is additive: existing ids are kept and new ones appended, with Distinct
            // removing overlap. For existing a, b and requested b, c, c, z where z is filtered
            // out, toAdd is b, c and the result is a, b, c.
            if(control.SelectedMultipleChoicesId != null)
            {
                // A new ObservableCollection is assigned instead of adding to the old one, so
                // listeners must watch the property, not the previous collection instance.
                control.SelectedMultipleChoicesId = new ObservableCollection<string>(control.SelectedMultipleChoicesId.Concat(toAdd).Distinct());
            }
            else
            {
                control.SelectedMultipleChoicesId = new ObservableCollection<string>(toAdd);
            }
        }

        private void ModyfikujFiltrGrupy(string identyfikator, string grupa, Enums.RodzajModyfikatoraFiltruGrupy modyfikator)
        {
            // Null or empty ids and groups end the method without any change.
            if(string.IsNullOrEmpty(identyfikator))
            {
                return;
            }
            if(string.IsNullOrEmpty(grupa))
            {
                return;
            }
            Kontrolka control = this.KontrolkaById(identyfikator);
            if(control == null)
            {
                return;
            }
            // Only ComboBox, ListBox and TextBox controls accept group filter changes. Every other
            // kind falls to the default branch and is left unchanged.
            switch(control.Rodzaj)
            {
                case Enums.RodzajKontrolki.ComboBox:
                case Enums.RodzajKontrolki.ListBox:
                case Enums.RodzajKontrolki.TextBox:
                    {
                        if(modyfikator == Enums.RodzajModyfikatoraFiltruGrupy.DODAJ)
                        {
                            // Adding skips groups that are already present, so each group appears
                            // at most once. One USUN call is then enough to take a group off a
                            // control.
                            if(  control.GrupyDoFiltrowania.Contains(grupa) )
                            {
                                return;
                            }
                            else
                            {
                                control.GrupyDoFiltrowania.Add(grupa);
                            }
                        }
                        else if(modyfikator == Enums.RodzajModyfikatoraFiltruGrupy.USUN)
                        {
                            control.GrupyDoFiltrowania.Remove(grupa);
                        }
                        return;
                    }
                default:
                        return;
            }
        }

        /// <summary>
        /// Metoda służy do ustawiania focusable na podstawie przekazanych grup kontrolek
        /// </summary>
        /// <param name="focusable">Wartość focusable dla wskazanych kontrolek</param>
        /// <param name="identyfikatory">Kolekcja grup kontrolek do modyfikacji w parametrze działa operator OR zatem 
        /// wystarczy że kontrolka należy do przynajmniej jednej grupy z przekazanej listy aby odpowiednia zostałą zmodyfikowana</param>
        public void GrupyKontrolekUstawFocusable(bool focusable, IEnumerable<string> identyfikatory)
        {
            // Both overloads share one Core method, as with GrupyKontrolekUstawVisibility.
            this.GrupyKontrolekUstawFocusableCore(focusable, identyfikatory);
        }

        public void GrupyKontrolekUstawFocusable(bool focusable, params string[] identyfikatory)
        {
            this.GrupyKontrolekUstawFocusableCore(focusable, identyfikatory);
        }

        private void GrupyKontrolekUstawFocusableCore(bool focusable, IEnumerable<string> identyfikatory)
        {
            if (identyfikatory != null && identyfikatory.Any())
            {
                foreach (string identyfikator in identyfikatory)
                {
                    // Controls are matched by group through KontrolkiByGroupName, so a control in
                    // several of the listed groups is updated once per matching group.
                    IEnumerable<Kontrolka> kontrolki = this.KontrolkiByGroupName(identyfikator);
                    if (kontrolki != null && kontrolki.Any())
                    {
                        foreach (Kontrolka kontrolka in kontrolki)
                        {
                            kontrolka.Focusable = focusable;
                        }
                    }
                }
            }
        }

        public void KontrolkiUstawText(string text, IEnumerable<string> identyfikatory)
        {
            // Both overloads pass the same text and ids to KontrolkiUstawTextCore, matching the
            // pattern of the other setters.
            this.KontrolkiUstawTextCore(text, identyfikatory);
        }

        public void KontrolkiUstawText(string text, params string[] identyfikatory)
        {
            this.KontrolkiUstawTextCore(text, identyfikatory);
        }
    }
}
