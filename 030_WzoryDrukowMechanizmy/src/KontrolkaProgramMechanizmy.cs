/*
 * Builds, copies, styles and looks up WPF controls for print forms, addressing most control
 * properties by the names of UIElementParametry members through reflection. ParametrUstaw is the
 * shared setter: the creation, template and appearance helpers all write through it, and the same
 * enum names double as the block list when one element is cloned into another. One path,
 * UtworzCzystyUiElementNarzedziowy, builds a bare element straight from a Kontrolka's kind, size,
 * position and identifiers. The other path first builds a source element from a Kontrolka, then
 * either moves only its value into an existing element or clones it property by property, after
 * which ControlConfigAppearance applies a client template taken from application resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Reflection;
using DrukProject;
using System.Windows.Controls.Primitives;
using DrukProject.Property;
using System.Windows;
using DrukProject.Entities;
using DrukProject.Entities.Parametry;
using WzoryDrukowUstawienia;
using DrukProject.Kontrolki;

namespace WzoryDrukowMechanizmy
{
    /// <summary>
    /// Wlasciwosci kontrolek dziedzicza po obiekcie UIElement
    /// </summary>
    public abstract class KontrolkaProgramMechanizmy
    {

        #region KONTROLKI [KONTROLOWANIE KONTROLEK]

        /// <summary>
        /// Generuje unitkalne ID dla kontrolki w danym druku, na podstawie rodzaju kontrolki wyliczana jest liczba instancji w druku,
        /// nadawanie unikalnego ID polega na dodaniu kolejnej liczby na konicu ciagu okreslonego wedlug konwencji. 
        /// W przypadku wystapienia bledow zwraca null
        /// </summary>
        public static string KontrolkaIdGeneruj(Druk druk, DrukProject.Enums.RodzajKontrolki rodzaj)
        {
            // A null form gives null, so callers must check the result before using it as an id.
            if (druk == null)
                return null;

            string tekst = string.Empty;

            // Each kind maps to its own prefix; a kind not listed here gets a fixed placeholder
            // prefix, which still goes through the numbering below.
            switch (rodzaj)
            {
                case DrukProject.Enums.RodzajKontrolki.TextBox:
                    tekst = "textBox_";
                    break;
                case DrukProject.Enums.RodzajKontrolki.CheckBox:
                    tekst = "checkBox_";
                    break;
                case DrukProject.Enums.RodzajKontrolki.RadioButton:
                    tekst = "radioButton_";
                    break;
                case DrukProject.Enums.RodzajKontrolki.ComboBox:
                    tekst = "comboBox_";
                    break;
                case DrukProject.Enums.RodzajKontrolki.ListBox:
                    tekst = "listBox_";
                    break;
                case DrukProject.Enums.RodzajKontrolki.Button:
                    tekst = "button_";
                    break;
                case DrukProject.Enums.RodzajKontrolki.ContentControl:
                    tekst = "contentControl_";
                    break;
                default:
                    tekst = "NIEKOMPLETNA INSTRUKCJA";
                    break;
            }

            // Numbering starts at the count reported for this kind, not at zero. Example: if the
            // count is 2 and KontrolkaCountById finds a control with the id textBox_2, i becomes
            // 3, and textBox_3 is returned once no control has that id.
            int i = druk.KontrolkaCountByRodzaj(rodzaj);

            // Ends only when KontrolkaCountById reports zero matches for the candidate, so the
            // returned id is unused within this form at the time of the call.
            while (true)
            {
                if (druk.KontrolkaCountById(tekst + i.ToString()) > 0)
                    i++;
                else
                    break;
            }

            return tekst + i.ToString();
        }

        /// <summary>
        /// Na podstawie instrukcji zwraca nowy UID tak aby uniknac die powtorzen.
        /// </summary>
        public static string KontrolkaNazwaGeneruj(string poczatek)
        {
            // A Guid string without hyphens is 32 hexadecimal characters, so the result is the
            // prefix plus 32 characters. Unlike KontrolkaIdGeneruj, uniqueness does not depend on
            // the form's contents.
            return poczatek + Guid.NewGuid().ToString().Replace("-",string.Empty);

        }

        /// <summary>
        /// Ustawia szablon dla kontrolki wedlug predefiniowanych instrukcji.
        /// </summary>
        public static UIElement KontrolkaTemplateUstaw(UIElement element, ControlTemplate template)
        {
                // A null element or template changes nothing. The same instance is always
                // returned, and a control type without a readable, writable Template property is
                // silently left as it was.
                if (element != null)
                    if (template != null )
                        KontrolkaProgramMechanizmy.ParametrUstaw(element,DrukProject.Enums.UIElementParametry.Template,template);
                
                return element;
        }

        #endregion KONTROLKI

        #region KONTROLA PARAMETRY

        /// <summary>
        /// Zabezpieczenia - brak komunikatu bledu.
        /// Obsluga bledow nie tylko mechanizm
        /// </summary>
        public static void ParametrUstaw(UIElement kontrolka, DrukProject.Enums.UIElementParametry parametr, object wartosc)
        {

            // The enum member's name must match a public property of the runtime control type
            // exactly, so properties declared on derived controls are found too.
            PropertyInfo SetVal = kontrolka.GetType().GetProperty(parametr.ToString());

            // A missing, read-only or write-only property ends the call without any error, so an
            // unknown enum name or an unsupported control type shows no symptom.
            if (SetVal == null)
                return;

            if (!SetVal.CanWrite)
                return;

            if (!SetVal.CanRead)
                return;

            Type tProperty = SetVal.PropertyType;

            // ComboBox and ListBox values are assigned unconverted, while for other controls a
            // non-null value is converted to the property type. Example: a decimal 120 passed for
            // Width becomes the double 120.0.
            if (wartosc != null && !(kontrolka is System.Windows.Controls.ComboBox) && !(kontrolka is System.Windows.Controls.ListBox))
            {
                Type tUnderlyingType = Nullable.GetUnderlyingType(tProperty);

                // For a Nullable<T> property the value is converted to T, and the boxed T can then
                // be assigned. A value that is not IConvertible passes only when its type equals
                // the target type exactly, as a ControlTemplate does for Template; otherwise
                // Convert.ChangeType throws.
                wartosc = Convert.ChangeType(wartosc,
                    tUnderlyingType != null ? tUnderlyingType : tProperty);
            }

            // A null value skips conversion and is assigned as given.
            SetVal.SetValue(kontrolka, wartosc, null);
        }

        /// <summary>
        /// Ustawia jedynie wartosc. nie modyfikuje innych.
        /// </summary>
        public static void TloUstaw(UIElement kontrolka, Brush tlo)
        {
            if (kontrolka != null)
            {
                // Unlike ParametrUstaw there is no conversion, so tlo must already fit the
                // Background property type; a null brush is assigned as null.
                Type tType = kontrolka.GetType();
                DrukProject.Enums.UIElementParametry parametr = DrukProject.Enums.UIElementParametry.Background;

                PropertyInfo SetBackground = tType.GetProperty(parametr.ToString());

                if (SetBackground != null)
                    if (SetBackground.CanWrite && SetBackground.CanRead)
                        SetBackground.SetValue(kontrolka, tlo, null);
            }
        }

        /// <summary>
        /// Na podstawie przekazanego z tego samego pliku obiektu szczegolowego, tworzy kontrolke (listboxy, combobox)
        /// </summary>
        public static UIElement UtworzCzystyUiElementAplikacjaKliencka(UIElement elementZrodlowy, UIElement nowyElement)
        {

            // Clones a source element into nowyElement, or into a new element of the same kind, by
            // copying readable and writable public properties. List items are rebuilt as fresh
            // objects, and the Canvas position is copied separately. A null source gives null.
            if (elementZrodlowy == null)
                return null;

            List<PropertyInfo> GPVDataSourceLista = elementZrodlowy.GetType().GetProperties().ToList();

            // Every UIElementParametry name acts as a block list for the generic copy. For
            // ComboBox and ListBox, ItemsSource is exempt and goes through its own branch.
            List<string> slowaZablokowane = (Enum.GetNames(typeof(DrukProject.Enums.UIElementParametry))).ToList();

            if (nowyElement == null)
            {
                // ContentControl is tested last because Button, CheckBox and RadioButton derive
                // from it and would otherwise match it first. Any other source type leaves
                // nowyElement null. When the caller supplies nowyElement, that instance is written
                // to and no new element is created.
                if (elementZrodlowy is TextBox)
                    nowyElement = new TextBox();
                else if (elementZrodlowy is Button)
                    nowyElement = new Button();
                else if (elementZrodlowy is CheckBox)
                    nowyElement = new CheckBox();
                else if (elementZrodlowy is RadioButton)
                    nowyElement = new RadioButton();
                else if (elementZrodlowy is ComboBox)
                    nowyElement = new ComboBox();
                else if (elementZrodlowy is ListBox)
                    nowyElement = new ListBox();
                else if (elementZrodlowy is ContentControl)
                    nowyElement = new ContentControl();

            }

            foreach (PropertyInfo item in GPVDataSourceLista)
            {
                // These properties are skipped so they are not set before the items exist. The
                // ComboBox branch restores Text and SelectedValuePath itself. SelectedValue is
                // never restored, so a cloned ListBox starts with no selection.
                if (elementZrodlowy is ComboBox || elementZrodlowy is ListBox)
                {
                    //Pomijamy wartosci zaznaczenia - beda ustawione po setup itemsSource
                    if (item.Name == DrukProject.Enums.UIElementParametry.Text.ToString())
                        continue;

                    if (item.Name == DrukProject.Enums.UIElementParametry.SelectedValue.ToString())
                        continue;

                    if (item.Name == DrukProject.Enums.UIElementParametry.SelectedValuePath.ToString())
                        continue;
                }

                //Jesli nie moze odczytac property (write only)
                if (!item.CanRead)
                    continue;

                //Jeśli wymieniona właściwość znajduje się na czarnej liście to kontynuujemy do kolejnej iteracji
                if (slowaZablokowane.Contains(item.Name)
                    && !((elementZrodlowy is ComboBox || elementZrodlowy is ListBox)
                        && item.Name == DrukProject.Enums.UIElementParametry.ItemsSource.ToString()))
                    continue;

                //itemsSource
                if ((elementZrodlowy is ComboBox || elementZrodlowy is ListBox)
                    && item.Name == DrukProject.Enums.UIElementParametry.ItemsSource.ToString())
                {
                    // Reached only for lists, through the block-list exemption. Items are read
                    // from the source's Items rather than its ItemsSource, and every item must be
                    // a MyItemStringDecimal or the foreach cast throws InvalidCastException.
                    if (elementZrodlowy is ComboBox)
                    {
                        List<MyItemStringDecimal> listaElement = new List<MyItemStringDecimal>();

                        foreach (MyItemStringDecimal myItem in (elementZrodlowy as ComboBox).Items)
                        {
                            // Each item is copied into a new object, so the clone does not share
                            // item instances with the source.
                            MyItemStringDecimal listaElementAddItem = new MyItemStringDecimal();

                            listaElementAddItem.Tekst = myItem.Tekst;
                            listaElementAddItem.Wartosc = myItem.Wartosc;
                            listaElementAddItem.Grupa = myItem.Grupa;

                            listaElement.Add(listaElementAddItem);

                        }

                        (nowyElement as ComboBox).IsSynchronizedWithCurrentItem = false;

                        //Filtr wyszukiwania zablokowany, wprowadzany z zewnatrz
                        (nowyElement as ComboBox).IsTextSearchEnabled = false;

                        (nowyElement as ComboBox).ItemsSource = listaElement;
                        (nowyElement as ComboBox).SelectedValuePath = (elementZrodlowy as ComboBox).SelectedValuePath;
                        (nowyElement as ComboBox).DisplayMemberPath = (elementZrodlowy as ComboBox).DisplayMemberPath;

                        // The source Text is kept only when some item's Tekst equals it exactly,
                        // which is an ordinal, case-sensitive comparison. Example: Text "C" with
                        // items "A" and "B" is cleared to empty.
                        string tekstZrodlowy = (elementZrodlowy as ComboBox).Text;

                        if (!string.IsNullOrEmpty(tekstZrodlowy))
                        {
                            //Korzystaj z 'text' ze zrodla poniewaz jest to pewna wartosc ktora powinna byc w selecttext
                            //nie ma pewnosci ze to jest prawida wartosc

                            if (listaElement.Count == 0)
                            {
                                // With no items, no text can match, so any source text is dropped.
                                tekstZrodlowy = string.Empty;
                            }
                            else
                            {
                                bool isSpasowany = false;

                                foreach (MyItemStringDecimal linkDoItemu in listaElement)
                                {
                                    if (linkDoItemu.Tekst == tekstZrodlowy)
                                    {
                                        isSpasowany = true;
                                        break;
                                    }
                                }

                                // No exact match leaves the combo box with empty text instead of
                                // text outside the list.
                                if (!isSpasowany)
                                {
                                    tekstZrodlowy = string.Empty;
                                }
                            }
                        }

                        //Lista rozwijalna - text musi byc najpierw tekstem pustym
                        (nowyElement as ComboBox).Text = string.Empty;
                        (nowyElement as ComboBox).Text = tekstZrodlowy;
                    }
                    else
                    {
                        // Same item copying as the ComboBox branch, but without text validation,
                        // because the ListBox branch does not restore any selection.
                        List<MyItemStringDecimal> lItemyDoSortowania = new List<MyItemStringDecimal>();

                        foreach (MyItemStringDecimal itemSort in (elementZrodlowy as ListBox).Items)
                        {
                            lItemyDoSortowania.Add(new MyItemStringDecimal() { Tekst = itemSort.Tekst, Wartosc = itemSort.Wartosc, Grupa = itemSort.Grupa  });
                        }

                        (nowyElement as ListBox).IsSynchronizedWithCurrentItem = false;

                        //Filtr wyszukiwania zablokowany, wprowadzany z zewnatrz
                        (nowyElement as ListBox).IsTextSearchEnabled = false;

                        (nowyElement as ListBox).ItemsSource = lItemyDoSortowania;
                        (nowyElement as ListBox).SelectedValuePath = (elementZrodlowy as ListBox).SelectedValuePath;
                        (nowyElement as ListBox).DisplayMemberPath = (elementZrodlowy as ListBox).DisplayMemberPath;
                    }

                    // Skips the generic copy, so the source's ItemsSource object is never assigned
                    // to the clone directly.
                    continue;
                }

                //Jesli nie moze zapisac property (readonly)
                if (!item.CanWrite)
                    continue;

                // The value returned by the source getter is assigned without conversion, unlike
                // in ParametrUstaw.
                item.SetValue(nowyElement, item.GetValue(elementZrodlowy, null), null);

            }

            if (nowyElement != null)
            {
                // GetProperties does not report the attached Canvas.Left and Canvas.Top, so they
                // are copied explicitly; an unset position carries the default, NaN.
                nowyElement.SetValue(Canvas.LeftProperty, elementZrodlowy.GetValue(Canvas.LeftProperty));
                nowyElement.SetValue(Canvas.TopProperty, elementZrodlowy.GetValue(Canvas.TopProperty));
            }

            return nowyElement;
        }

        /// <summary>
        /// Na podstawie kontrolki druku tworzy kontrolke; dla pol tekstowych i wyboru przenosi jedynie wartosc do istniejacego elementu.
        /// </summary>
        public static UIElement UtworzCzystyUiElementAplikacjaKliencka(DrukProject.Kontrolka kontrolkaDruk, UIElement nowyElement)
        {
            // The source element is always built from the Kontrolka's parameters, even when only
            // its value is used.
            UIElement elementZrodlowy = kontrolkaDruk.UtworzUiElementNaPodstawieParametrow();
            bool uzyjIstniejacego = nowyElement != null;

            // Only TextBox, CheckBox and RadioButton take the value-only path. Button and
            // ContentControl with an existing element are returned unchanged. ComboBox and ListBox
            // are always cloned through the first overload, which writes into the passed element
            // when one is given.
            switch (kontrolkaDruk.Rodzaj)
            {
                case DrukProject.Enums.RodzajKontrolki.TextBox:
                    if (uzyjIstniejacego)
                        (nowyElement as TextBox).Text = (elementZrodlowy as TextBox).Text;
                    break;
                case DrukProject.Enums.RodzajKontrolki.CheckBox:
                    if (uzyjIstniejacego)
                        (nowyElement as CheckBox).IsChecked = (elementZrodlowy as CheckBox).IsChecked;
                    break;
                case DrukProject.Enums.RodzajKontrolki.RadioButton:
                    if (uzyjIstniejacego)
                        (nowyElement as RadioButton).IsChecked = (elementZrodlowy as RadioButton).IsChecked;
                    break;
                case DrukProject.Enums.RodzajKontrolki.ComboBox:
                case DrukProject.Enums.RodzajKontrolki.ListBox:
                    uzyjIstniejacego = false;
                    break;
            }

            if (uzyjIstniejacego)
                return nowyElement;

            // Also reached when nowyElement is null, for every kind, in which case the first
            // overload creates a new element.
            return UtworzCzystyUiElementAplikacjaKliencka(elementZrodlowy, nowyElement);
        }
        
        /// <summary>
        /// Sets the read-only display flag, then picks a template resource key by kind and by the
        /// Kontrolka's flags. The element's type must match kontrolkaDruk.Rodzaj, because each
        /// branch casts it to that type before setting IsTabStop to false.
        /// </summary>
        public static void ControlConfigAppearance(UIElement element, DrukProject.Kontrolka kontrolkaDruk, Boolean displayAsReadOnly)
        {
            if (element == null)
                return;

            if (kontrolkaDruk == null)
                return;

            // Applied before any template, and for every kind, including kinds with no template.
            DisplayAsReadOnlyExtension.SetDisplayAsReadOnly(element as Control, displayAsReadOnly);

            string template = string.Empty;
            DrukProject.Enums.RodzajKontrolki rodzaj = kontrolkaDruk.Rodzaj;

            switch (rodzaj)
            {
                case DrukProject.Enums.RodzajKontrolki.TextBox:
                    {
                        (element as TextBox).IsTabStop = false;

                        // The Kontrolka's flag chooses between the message template and the
                        // regular TextBox template.
                        if (kontrolkaDruk.WyswietlJakoKomunikat)
                        {
                            template = Ustawienia.Template_Client_TextBox_Message;
                        }
                        else
                        {
                            template = Ustawienia.Template_Client_TextBox;
                        }
                        break;
                    }
                case DrukProject.Enums.RodzajKontrolki.ComboBox:
                    {
                        template = Ustawienia.Template_Client_ComboBox;
                        (element as ComboBox).IsTabStop = false;
                        break;
                    }
                case DrukProject.Enums.RodzajKontrolki.ListBox:
                    {
                        template = Ustawienia.Template_Client_ListBox;
                        (element as ListBox).IsTabStop = false;
                        break;
                    }
                case DrukProject.Enums.RodzajKontrolki.CheckBox:
                    {
                        // Besides the template, the CheckBox loses its focus visual style as well
                        // as its tab stop.
                        template = Ustawienia.Template_Client_CheckBox;
                        (element as CheckBox).FocusVisualStyle = null;
                        (element as CheckBox).IsTabStop = false;
                        break;
                    }
                case DrukProject.Enums.RodzajKontrolki.RadioButton:
                    {
                        template = Ustawienia.Template_Client_RadioButton;
                        (element as RadioButton).IsTabStop = false;
                        break;
                    }
                case DrukProject.Enums.RodzajKontrolki.Button:
                    {

                        // The flag chooses between the informational button template and the plain
                        // one.
                        if (kontrolkaDruk.WyswietlajJakoPrzyciskInformacyjny)
                        {
                            template = Ustawienia.Template_Client_Button_Message;
                        }
                        else
                        {
                            template = Ustawienia.Template_Client_Button;
                        }

                        (element as Button).IsTabStop = false;
                        break;
                    }
                case DrukProject.Enums.RodzajKontrolki.ContentControl:
                    {
                        (element as ContentControl).IsTabStop = false;

                        // The flag chooses between the covering template and the general
                        // ContentControl template.
                        if (kontrolkaDruk.WyswietlJakoPrzykrywka)
                        {
                            template = Ustawienia.Template_Client_ContentControlToCover;
                        }
                        else
                        {
                            template = Ustawienia.Template_Client_ContentControlGeneral;
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // A kind not listed leaves the key empty, and no template is applied. FindResource
            // throws if the key is not found in the resources it searches, and the cast needs a
            // ControlTemplate, which then passes unconverted through ParametrUstaw.
            if (!string.IsNullOrEmpty(template))
                ParametrUstaw(element, DrukProject.Enums.UIElementParametry.Template, (ControlTemplate)(Application.Current.FindResource(template)));

        }

        #endregion KONTROLA PARAMETRY

        #region WLASCIWOSC KONTROLKI [ATRYBUTY/PARAMETRY]

        /// <summary>
        /// Zwraca wartosc UIDa kontrolki, jezeli nie ma uidu to null. 
        /// </summary>
        public static string PobierzUid(UIElement kontrolka)
        {

            // A null control returns null, while a control without a readable Uid property returns
            // an empty string, so callers can tell the two cases apart.
            string Uid = string.Empty;

            if (kontrolka != null)
            {
                PropertyInfo GetUid = kontrolka.GetType().GetProperty(DrukProject.Enums.UIElementParametry.Uid.ToString());
                if (GetUid != null)
                    if (GetUid.CanRead && GetUid.CanRead)
                        Uid = GetUid.GetValue(kontrolka, null).ToString();

                return Uid;
            }
            else
                return null;
        }

        /// <summary>
        /// Zwraca wartosc GUIDa kontrolki, jezeli nie ma guidu to pusty ciag. 
        /// </summary>
        public static string PobierzGuid(UIElement kontrolka)
        {
            // Unlike PobierzUid, both a null control and a missing property give an empty string.
            string guid = string.Empty;

            if (kontrolka != null)
            {
                PropertyInfo getGuid = kontrolka.GetType().GetProperty(DrukProject.Enums.UIElementParametry.Guid.ToString());
                if (getGuid != null)
                    if (getGuid.CanRead && getGuid.CanRead)
                        guid = getGuid.GetValue(kontrolka, null).ToString();
            }

            return guid;
        }
        
        /// <summary>
        /// Returns null only for a null control; otherwise the value read through the helper is
        /// unboxed to int.
        /// </summary>
        public static int? TabIndexPobierz(UIElement kontrolka)
        {
            if (kontrolka != null)
            {
                return (int)KontrolkaPobierzIDajZwroc(kontrolka, DrukProject.Enums.UIElementParametry.TabIndex);
            }
            else
                return null;
        }

        /// <summary>
        /// A null control gives 0. A WPF element with no explicit Width returns NaN here rather
        /// than 0.
        /// </summary>
        public static double SzerokoscPobierz(UIElement kontrolka)
        {
            if (kontrolka != null)
            {
                return (double)KontrolkaPobierzIDajZwroc(kontrolka, DrukProject.Enums.UIElementParametry.Width);
            }
            else
                return 0d;
        }

        /// <summary>
        /// Same as SzerokoscPobierz but for Height, so an unset height also comes back as NaN.
        /// </summary>
        public static double WysokoscPobierz(UIElement kontrolka)
        {
            if (kontrolka != null)
            {
                return (double)KontrolkaPobierzIDajZwroc(kontrolka, DrukProject.Enums.UIElementParametry.Height);
            }
            else
                return 0d;
        }

        #endregion WLASCIWOSC KONTROLKI [ATRYBUTY/PARAMETRY]

        /// <summary>
        /// Zwraca wartość wlasciowsci.
        /// </summary>
        private static object KontrolkaPobierzIDajZwroc(UIElement kontrolka, DrukProject.Enums.UIElementParametry parametr)
        {
            // Stays null for a null control, a missing property or a write-only property, and the
            // callers above cast this result directly.
            object wartosc = null;

            if (kontrolka != null)
            {
                PropertyInfo getParametr = kontrolka.GetType().GetProperty(parametr.ToString());
                if (getParametr != null)
                {
                    if (getParametr.CanRead)
                    {
                        wartosc = getParametr.GetValue(kontrolka, null);
                    }

                }
            }

            return wartosc;
        }

        /// <summary>
        /// W przypadku nieistnienia zwraca null. 
        /// </summary>
        public static UIElement ZnajdzUiElementByGuid(Canvas wartstwaKontrolek, string guid)
        {
            // Scans only the canvas's direct logical children and returns the first one whose
            // PobierzGuid value equals guid. A null canvas, a null guid or no match gives null.
            UIElement uiElement = null;

            if (wartstwaKontrolek != null)
            {

                if (guid != null)
                {

                    // The logical tree is used, so only children added to the canvas itself are
                    // checked, and each of them must be a UIElement for the cast below.
                    System.Collections.IEnumerator ie = System.Windows.LogicalTreeHelper.GetChildren(wartstwaKontrolek).GetEnumerator();

                    try
                    {

                        while (ie.MoveNext())
                        {

                            UIElement uiSparwadzany = (UIElement)ie.Current;

                            // PobierzGuid returns an empty string for an element without a Guid
                            // property, so an empty guid argument matches the first such child.
                            if (PobierzGuid(uiSparwadzany) == guid)
                            {
                                uiElement = uiSparwadzany;
                                break;
                            }

                        }
                    }
                    finally
                    {

                        // Disposes the enumerator the way foreach would, even if the comparison
                        // throws.
                        IDisposable disposable = ie as IDisposable;

                        if (disposable != null)
                            disposable.Dispose();

                    }
                }
            }

            return uiElement;
        }

        /// <summary>
        /// Builds a bare element for a Kontrolka from its kind, Guid, size, Id and position,
        /// without any template; a null Kontrolka or a kind not listed gives null.
        /// </summary>
        public static UIElement UtworzCzystyUiElementNarzedziowy(DrukProject.Kontrolka kontrolka)
        {
            UIElement element = null;

            if (kontrolka == null)
            {
                return null;
            }

            DrukProject.Enums.RodzajKontrolki rodzaj = kontrolka.Rodzaj;

            switch (rodzaj)
            {
                case DrukProject.Enums.RodzajKontrolki.TextBox:
                    {
                        element = new TextBox();
                        break;
                    }
                case DrukProject.Enums.RodzajKontrolki.ComboBox:
                    {
                        element = new ComboBox();
                        break;
                    }
                case DrukProject.Enums.RodzajKontrolki.ListBox:
                    {
                        element = new ListBox();
                        break;
                    }
                case DrukProject.Enums.RodzajKontrolki.CheckBox:
                    {
                        element = new CheckBox();
                        break;
                    }
                case DrukProject.Enums.RodzajKontrolki.RadioButton:
                    {
                        element = new RadioButton();
                        break;
                    }
                case DrukProject.Enums.RodzajKontrolki.Button:
                    {
                        element = new Button();
                        break;
                    }
                case DrukProject.Enums.RodzajKontrolki.ContentControl:
                    {
                        element = new ContentControl();
                        break;
                    }
            }

            if (element == null)
            {
                return null;
            }

            // The Kontrolka's Guid is stored in Uid, so PobierzUid reads it back from elements
            // built here.
            ParametrUstaw(element, DrukProject.Enums.UIElementParametry.Uid, kontrolka.Guid);

            // Both values pass through ParametrUstaw, so they are converted to the double type of
            // Width and Height.
            ParametrUstaw(element, DrukProject.Enums.UIElementParametry.Width, kontrolka.ParametryKontrolki.Width);
            ParametrUstaw(element, DrukProject.Enums.UIElementParametry.Height, kontrolka.ParametryKontrolki.Height);

            // WPF checks Name as an identifier and throws ArgumentException for an invalid one;
            // ids shaped like textBox_3 from KontrolkaIdGeneruj are valid.
            ParametrUstaw(element, DrukProject.Enums.UIElementParametry.Name, kontrolka.Id);

            // Canvas.Left and Canvas.Top are attached properties that reflection on the element
            // cannot find, so they are set through Canvas directly.
            Canvas.SetLeft(element, kontrolka.ParametryKontrolki.Left);
            Canvas.SetTop(element, kontrolka.ParametryKontrolki.Top);

            return element;
        }

    }
}
