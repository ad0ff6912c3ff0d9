/*
 * Declares a set of WPF attached dependency properties that other code sets and reads on text
 * boxes and other controls, each through a static Set/Get pair. The static constructor registers
 * every property with its type and default value before any accessor can run, so an element that
 * was never given a value reports that default. Most setters take a TextBox, while several getters
 * accept any Control or UIElement. Some getters turn a stored enum into a yes/no answer. The
 * instance property RodzajWypelnienia reads the fill value stored on the TextBoxExtension object
 * itself rather than on a target element.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DrukProject.Entities;
using DrukProject.Enums;
using ClassExtensionProject;
using BazaKontrahentowProject.Enums;
using BraneTorSumator.Entities;
using BazaKontrahentowProject.Entities;

namespace DrukProject.Property
{
    public class TextBoxExtension : DependencyObject
    {
        /// <summary>
        /// These fields are assigned only in the static constructor, which the runtime runs before
        /// any static member is used, so every accessor below sees a registered property.
        /// </summary>
        public static readonly DependencyProperty RozstrzalProperty;
        public static readonly DependencyProperty GroupNameProperty;
        public static readonly DependencyProperty PokazKalendarzProperty;
        public static readonly DependencyProperty VatStatusCheckProperty;
        public static readonly DependencyProperty PokazSlownikProperty;
        public static readonly DependencyProperty PokazSumatorProperty;
        public static readonly DependencyProperty PokazListeWielokrotnegoWyboryProperty;
        public static readonly DependencyProperty FocusableProperty;
        public static readonly DependencyProperty SumatorResultProperty;
        public static readonly DependencyProperty SposobWyswietlaniaSlownikaProperty;
        public static readonly DependencyProperty KodSlownikaProperty;
        public static readonly DependencyProperty DomyslnyKodSlownikaProperty;
        public static readonly DependencyProperty WypelnienieProperty;
        
        #region Rozstrzal

        public static void SetRozstrzal(TextBox element, int value)
        {
            element.SetValue(RozstrzalProperty, value);
        }

        public static int GetRozstrzal(TextBox element)
        {
            // The value is turned into text and parsed back, so an element with nothing set yields
            // the registered default of 0.
            return Int32.Parse(element.GetValue(RozstrzalProperty).ToString());
        }

        #endregion

        #region Nazwa grupy oraz podgrupy

        public static void SetGroupName(TextBox element, string nazwaGrupy, string nazwaPodgrupy)
        {
            // The group and subgroup names are joined with no separator, so "A" and "1" are stored
            // as "A1". A null part joins as empty text.
            element.SetValue(GroupNameProperty, nazwaGrupy + nazwaPodgrupy);
        }

        public static string GetGroupName(TextBox element)
        {
            // With no value set, this returns the registered default, an empty string.
            return element.GetValue(GroupNameProperty).ToString();
        }

        #endregion

        #region Kalendarz
        
        public static void SetPokazKalendarz(TextBox element, bool value)
        {
            element.SetValue(PokazKalendarzProperty, value);
        }

        public static bool GetPokazKalendarz(TextBox element)
        {
            // A stored bool becomes "True" or "False", which Boolean.Parse reads back. An unset
            // element yields false, the registered default.
            return Boolean.Parse(element.GetValue(PokazKalendarzProperty).ToString());
        }

        #endregion

        #region Test statusu VAT

        public static void SetVatStatusCheck(TextBox element, bool value)
        {
            element.SetValue(VatStatusCheckProperty, value);
        }

        public static bool GetVatStatusCheck(TextBox element)
        {
            // Parses the stored bool through its text form the same way, giving false when nothing
            // was set.
            return Boolean.Parse(element.GetValue(VatStatusCheckProperty).ToString());
        }

        #endregion

        #region Slownik

        public static void SetPokazSlownik(TextBox element, RodzajSlownika value)
        {
            element.SetValue(PokazSlownikProperty, value);
        }

        public static bool GetPokazSlownik(Control element)
        {
            // Any dictionary kind other than the default BRAK_DANYCH counts as shown. An element
            // that never had SetPokazSlownik called therefore returns false. GetRodzajSlownika
            // reads the same property and returns the kind itself.
            return (RodzajSlownika)element.GetValue(PokazSlownikProperty) != RodzajSlownika.BRAK_DANYCH;
        }

        #endregion

        #region Sumator

        public static void SetPokazSumator(TextBox element, SposobWyswietlaniaSumatora value)
        {
            element.SetValue(PokazSumatorProperty, value);
        }

        public static bool GetPokazSumator(Control element)
        {
            // The summator mode has three states. This getter and GetZablokujSumator each test for
            // one of them, so the default BRAK_DANYCH makes both return false.
            return (SposobWyswietlaniaSumatora) element.GetValue(PokazSumatorProperty) == SposobWyswietlaniaSumatora.POKAZ;
        }

        public static bool GetZablokujSumator(Control element)
        {
            return (SposobWyswietlaniaSumatora) element.GetValue(PokazSumatorProperty) == SposobWyswietlaniaSumatora.ZABLOKUJ;
        }
        #endregion

        #region Lista wielokrotnego wyboru

        public static void SetPokazListeWielokrotnegoWyboru(TextBox element, bool value)
        {
            element.SetValue(PokazListeWielokrotnegoWyboryProperty, value);
        }

        public static bool GetShowMultipleChoiceList(Control element)
        {
            // The getter name differs from the setter name, but both use the same property. Unset
            // elements yield false.
            return Boolean.Parse(element.GetValue(PokazListeWielokrotnegoWyboryProperty).ToString());
        }

        #endregion

        #region Focusable 

        public static void SetFocusable(TextBox element, bool value)
        {
            element.SetValue(FocusableProperty, value);
        }

        public static bool GetFocusable(Control element)
        {
            // This is an attached property owned by TextBoxExtension, separate from the element's
            // own Focusable, and its default is false.
            return Boolean.Parse(element.GetValue(FocusableProperty).ToString());
        }

        #endregion

        #region SumatorResult

        public static void SetSumatorResult(UIElement element, SumatorResult value)
        {
            element.SetValue(SumatorResultProperty, value);
        }

        public static List<string> GetSumatorResult(UIElement element)
        {
            // The registered default is null, so an element that never received a result yields
            // null here.
            return (List<string>)element.GetValue(SumatorResultProperty);
        }

        #endregion

        #region Sposob wyswietlania slownika

        public static void SetSposobWyswietlaniaSlownika(TextBox element, SposobyWyswietlaniaSlownika value)
        {
            element.SetValue(SposobWyswietlaniaSlownikaProperty, value);
        }

        public static SposobyWyswietlaniaSlownika GetSposobWyswietlaniaSlownika(Control element)
        {
            // An element with no display mode set reports WARTOSC, the registered default.
            return (SposobyWyswietlaniaSlownika) element.GetValue(SposobWyswietlaniaSlownikaProperty);
        }

        public static RodzajSlownika GetRodzajSlownika(Control element)
        {
            // Reads the dictionary kind stored by SetPokazSlownik, which is BRAK_DANYCH when
            // nothing was set.
            return (RodzajSlownika)element.GetValue(PokazSlownikProperty);
        }

        #endregion

        #region Kody slownika

        public static void SetKodSlownika(TextBox element, string value)
        {
            element.SetValue(KodSlownikaProperty, value);
        }

        public static string GetKodSlownika(TextBox element)
        {
            object tmp = element.GetValue(KodSlownikaProperty);

            // The registered default is an empty string, but SetKodSlownika can store null. This
            // check maps that case to String.Empty, so callers always get a non-null string.
            if (tmp != null)
                return tmp.ToString();

            return String.Empty;
        }

        public static void SetDomyslnyKodSlownika(TextBox element, string value)
        {
            element.SetValue(DomyslnyKodSlownikaProperty, value);
        }

        public static string GetDomyslnyKodSlownika(TextBox element)
        {
            // Like GetKodSlownika, this maps a stored null to String.Empty.
            object tmp = element.GetValue(DomyslnyKodSlownikaProperty);

            if (tmp != null)
            {
                return tmp.ToString();
            }
            else
            {
                return String.Empty;
            }
        }

        #endregion

        public RodzajWypelnienia RodzajWypelnienia
        {
            get 
            {
                // Reads the value from this object, not from an attached target. A missing or
                // empty value maps to Brak, and anything else is parsed back from its text form.
                // For example, a stored Brak becomes "Brak" and parses back to Brak.
                if (GetValue(WypelnienieProperty) != null)
                {
                    if (string.IsNullOrEmpty(GetValue(WypelnienieProperty).ToString()))
                    {
                        return RodzajWypelnienia.Brak;
                    }
                    else
                    {
                        return ((RodzajWypelnienia)(Enum.Parse(typeof(RodzajWypelnienia), GetValue(WypelnienieProperty).ToString())));
                    }
                }
                else
                {
                    return RodzajWypelnienia.Brak;
                }
            }
            set { SetValue(WypelnienieProperty, value); }
        }

        public static void SetWypelnienie(TextBox element, RodzajWypelnienia value)
        {
            element.SetValue(WypelnienieProperty, value);
        }

        public static RodzajWypelnienia GetWypelnienie(TextBox element)
        {
            // Casts the stored value directly to the enum. An unset element gives the registered
            // default, Brak.
            return ((RodzajWypelnienia)(element.GetValue(WypelnienieProperty)));
        }

        static TextBoxExtension()
        {
            // Each registration pairs a name, a value type, this class as owner, and a default. A
            // name must be unique for this owner, or registration throws while the static
            // constructor runs.
            RozstrzalProperty = DependencyProperty.RegisterAttached("Rozstrzal", 
                                                                    typeof(int),
                                                                    typeof(TextBoxExtension),
                                                                    new PropertyMetadata(0));

            GroupNameProperty = DependencyProperty.RegisterAttached("GroupName",
                                                                    typeof(string),
                                                                    typeof(TextBoxExtension),
                                                                    new PropertyMetadata(string.Empty));

            PokazKalendarzProperty = DependencyProperty.RegisterAttached("PokazKalendarz",
                                                                    typeof(bool),
                                                                    typeof(TextBoxExtension),
                                                                    new PropertyMetadata(false));

            VatStatusCheckProperty = DependencyProperty.RegisterAttached("VatStatusCheck", 
                                                                    typeof(bool), 
                                                                    typeof(TextBoxExtension), 
                                                                    new PropertyMetadata(false));
            
            // The registered name is not a literal. It comes from MembersOf<Kontrolka>.GetName
            // applied to the member picked by the lambda, so it follows that member of Kontrolka.
            // The same pattern is used for the display mode and both code properties.
            PokazSlownikProperty = DependencyProperty.RegisterAttached(ClassExtensionProject.MembersOf<Kontrolka>.GetName(a=>a.RodzajSlownika), 
                                                                    typeof(RodzajSlownika), 
                                                                    typeof(TextBoxExtension), 
                                                                    new PropertyMetadata(RodzajSlownika.BRAK_DANYCH));

            PokazSumatorProperty = DependencyProperty.RegisterAttached("PokazSumator",
                                                                    typeof(SposobWyswietlaniaSumatora),
                                                                    typeof(TextBoxExtension),
                                                                    new PropertyMetadata(SposobWyswietlaniaSumatora.BRAK_DANYCH));

            PokazListeWielokrotnegoWyboryProperty = DependencyProperty.RegisterAttached("PokazListeWielokrotnegoWyboru",
                                                                    typeof(bool),
                                                                    typeof(TextBoxExtension),
                                                                    new PropertyMetadata(false));

            FocusableProperty = DependencyProperty.RegisterAttached("Focusable",
                                                                    typeof(bool),
                                                                    typeof(TextBoxExtension),
                                                                    new PropertyMetadata(false));

            // The default of null means GetSumatorResult returns null until SetSumatorResult is
            // called.
            SumatorResultProperty = DependencyProperty.RegisterAttached("SumatorResult",
                                                                    typeof(SumatorResult),
                                                                    typeof(TextBoxExtension),
                                                                    new PropertyMetadata(null));

            SposobWyswietlaniaSlownikaProperty = DependencyProperty.RegisterAttached(ClassExtensionProject.MembersOf<Kontrolka>.GetName(a => a.SposobWyswietlaniaSlownika),
                                                                    typeof(SposobyWyswietlaniaSlownika),
                                                                    typeof(TextBoxExtension),
                                                                    new PropertyMetadata(SposobyWyswietlaniaSlownika.WARTOSC));

            KodSlownikaProperty = DependencyProperty.RegisterAttached(ClassExtensionProject.MembersOf<Kontrolka>.GetName(a => a.KodSlownika),
                                                                    typeof(string),
                                                                    typeof(TextBoxExtension),
                                                                    new PropertyMetadata(string.Empty));

            DomyslnyKodSlownikaProperty = DependencyProperty.RegisterAttached(ClassExtensionProject.MembersOf<Kontrolka>.GetName(a => a.DomyslnyKodSlownika),
                                                                              typeof(string),
                                                                              typeof(TextBoxExtension),
                                                                              new PropertyMetadata(string.Empty));

            // Brak is the default that GetWypelnienie returns for an unset element, matching the
            // fallback in the RodzajWypelnienia getter.
            WypelnienieProperty = DependencyProperty.RegisterAttached("Wypelnienie",
                                                                       typeof(RodzajWypelnienia),
                                                                       typeof(TextBoxExtension),
                                                                       new PropertyMetadata(RodzajWypelnienia.Brak));
        }
    }
}
