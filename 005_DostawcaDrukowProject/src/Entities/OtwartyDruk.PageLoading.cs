/*
 * Loads one page of an opened form onto a designer canvas and tears it down again. StronaWczytaj
 * clears the view, takes the page from Druk, puts its background image at the bottom of the
 * canvas, loading it from disk only once and keeping it on the page, and hands the page to
 * DodajKontrolkiStrony. KontrolkaUtworz builds or reuses the WPF element for one control, keyed by
 * control id in _lokalizowanyUIWPFElementy, sets it up by control kind and hooks its events.
 * KontrolkiWyczysc undoes this by unhooking events, detaching elements, clearing bindings and
 * emptying that dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DrukProject;
using DrukProject.Entities;
using DrukProject.Property;
using DrukProject.Enums;
using WzoryDrukowMechanizmy;
using System.IO;
using BazaKontrahentowProject.Enums;
using DesignerCanvasProject;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using BraneTorSumator;
using BraneTorSumator.Entities;
using ExceptionExtensionProject;
using Nordazo.XmlTools;
using DostawcaDrukowProject.Calculations.Interfaces;
using BraneTorSharedEntities;

namespace DostawcaDrukowProject.Entities
{
   public partial class OtwartyDruk : MarshalByRefObject, INotifyPropertyChanged, IContextValidationLogger, ICalculationOpenedForm
   {
      /// <summary>
      /// Usunięcie wszystkich kontrolek z widoku i ze słownika kontrolek.
      /// </summary>
      private void KontrolkiWyczysc()
      {
         // A null dictionary means no element was ever created, so there is nothing to unhook or
         // remove.
         if (_lokalizowanyUIWPFElementy == null)
            return;
         if (_lokalizowanyUIWPFElementy.Any())
         {
            // Check boxes are first taken out of their radio-like grouping, both the attached
            // group name and the CheckBoxLikeRadioButtonExtensions grouping, so they do not stay
            // linked after the page is gone.
            var checkBoxy = _lokalizowanyUIWPFElementy.Values.Where(element => element is CheckBox);
            if (checkBoxy.Any())
            {
               foreach (var element in checkBoxy)
               {
                  (element as ToggleButton).ClearValue(CheckBoxLikeRadioButtonExtensions.GroupNameProperty);
                  CheckBoxLikeRadioButtonExtensions.RemoveCheckboxFromGrouping(element as ToggleButton);
               }
            }
         }
         foreach (var para in _lokalizowanyUIWPFElementy)
         {
            // Handlers are detached only while the form still knows the id; the false flag is the
            // counterpart of the true used at the end of KontrolkaUtworz.
            var kontrolka = Druk.KontrolkaById(para.Key);
            if (kontrolka != null)
               PodlaczZdarzeniaKontrolki(para.Value, kontrolka, false);
            // Only elements whose logical parent is a DesignerCanvas are removed from it.
            var rodzic = LogicalTreeHelper.GetParent(para.Value) as DesignerCanvas;
            if (rodzic != null)
               rodzic.Children.Remove(para.Value);
         }
         // Bindings are cleared on a copied list before the dictionary is emptied, so the dropped
         // elements stop following their sources.
         _lokalizowanyUIWPFElementy.Values.ToList().ForEach(element => BindingOperations.ClearAllBindings(element));
         _lokalizowanyUIWPFElementy.Clear();
      }

      /// <summary>
      /// Copying the handler to a local means a subscriber leaving between the check and the call
      /// cannot cause a null call.
      /// </summary>
      private void OnPropertyChanged(string propertyName)
      {
         var handler = PropertyChanged;
         if (handler != null)
            handler(this, new PropertyChangedEventArgs(propertyName));
      }

      /// <summary>
      /// Wyczyszczenie zawartości widoku.
      /// </summary>
      public void CleanPageView(bool forgetActualPage)
      {
         // The background image leaves the canvas but stays cached on the page, so a later load
         // can insert it again without reading the file.
         if (AktualnaStrona != null)
         {
            if (AktualnaStrona.CanvasObrazek != null)
               _designerCanvas.Children.Remove(AktualnaStrona.CanvasObrazek);
         }
         // StronaWczytaj passes false and sets AktualnaStrona itself when the page exists.
         if (forgetActualPage)
            AktualnaStrona = null;
         StronaProgramMechanizmy.KontrolkiWarstwaWyczysc(_designerCanvas);
      }

      #region StronaWczytaj
      /// <summary>
      /// Wczytać stronę do widoku na podstawie skryptów, plików Obrazek i Miniatura.
      /// </summary>
      /// <param name="numerStrony">Numer wczytywanej strony</param>
      /// <param name="kontrolkiZaladujNaNowo">Stare kontrolki zastąpić na nowo tworzonymi</param>
      public void StronaWczytaj(Int32 numerStrony, Boolean kontrolkiZaladujNaNowo)
      {
         // The view is cleared and its properties loaded before the page check, so the canvas is
         // reset even when no page is shown; editing is allowed unless DisplayAsReadOnly.
         CleanPageView(false);
         StronaWlasnosciWczytaj(_designerCanvas, !DisplayAsReadOnly);
         // With no form or no such page, listeners are still notified and no image or control is
         // added.
         if (Druk == null || Druk.StronaJest(numerStrony) == false)
         {
            WywolajZdarzenie();
            return;
         }
         AktualnaStrona = Druk.StronaPobierz(numerStrony);
         // The image is read only when the page has none cached and names a file; an empty name
         // leaves the page without a background.
         if (AktualnaStrona.CanvasObrazek == null)
         {
            if (!String.IsNullOrEmpty(AktualnaStrona.Obrazek))
            {
               // The path joins three parts, e.g. FormFilesDirectory "Forms", KatalogStrony
               // "Strony" and Obrazek "s1.png" give "Forms\Strony\s1.png".
               var filePath = Path.Combine(
                  Path.Combine(
                     FormFilesDirectory,
                     WzoryDrukowUstawienia.Ustawienia.KatalogStrony),
                     AktualnaStrona.Obrazek
               );
               AktualnaStrona.CanvasObrazek = StronaProgramMechanizmy.ObrazekPobierz(filePath);
            }
         }

         // Index 0 puts the image first among the children, so controls added later are drawn over
         // it unless a ZIndex says otherwise.
         if(AktualnaStrona.CanvasObrazek != null)
            _designerCanvas.Children.Insert(0, AktualnaStrona.CanvasObrazek);
         DodajKontrolkiStrony(AktualnaStrona, kontrolkiZaladujNaNowo);
         WywolajZdarzenie();
      }

      /// <summary>
      /// Utworzyć i zwrócić uiElement do podanej kontrolki.
      /// </summary>
      /// <param name="kontrolka">Kontrolka, na podstawie której zostanie utworzony UIElement</param>
      /// <param name="kontrolkaWczytajPonownie">Flaga określająca konieczność wczytania od nowa tekstu kontrolki</param>
      private UIElement KontrolkaUtworz(
         Kontrolka kontrolka, 
         Boolean kontrolkaWczytajPonownie)
      {
         UIElement uiElement = null;
         var kontrolkaIstniejaca = false;
         // On reload the old element is unhooked and dropped from the dictionary, so the factory
         // below starts from null and a fresh element is made.
         if (kontrolkaWczytajPonownie)
         {
            if (_lokalizowanyUIWPFElementy.ContainsKey(kontrolka.Id))
               PodlaczZdarzeniaKontrolki(_lokalizowanyUIWPFElementy[kontrolka.Id], kontrolka, false);
            _lokalizowanyUIWPFElementy[kontrolka.Id] = null;
            _lokalizowanyUIWPFElementy.Remove(kontrolka.Id);
         }
         else
         {
            // Otherwise an element already stored under the id is reused; its handlers are
            // detached now because they are attached again at the end, which keeps them from
            // running twice.
            uiElement = _lokalizowanyUIWPFElementy
               .Where(para => para.Key == kontrolka.Id)
               .Select(para => para.Value)
               .FirstOrDefault();
            if (uiElement != null)
            {
               PodlaczZdarzeniaKontrolki(uiElement, kontrolka, false);
               kontrolkaIstniejaca = true;
            }
         }

         // The factory gets the reused element or null and its result replaces it; only a new
         // element gets the control id as its Uid.
         uiElement = KontrolkaProgramMechanizmy.UtworzCzystyUiElementAplikacjaKliencka(kontrolka, uiElement);
         if (kontrolkaIstniejaca == false)
            KontrolkaProgramMechanizmy.ParametrUstaw(uiElement, UIElementParametry.Uid, kontrolka.Id);
         // A null element is neither registered nor hooked.
         if (uiElement == null)
            return uiElement;

         // Kind-specific setup runs only for new elements; a reused one only has its read-only
         // display refreshed.
         if (kontrolkaIstniejaca == false)
         {
            switch (kontrolka.Rodzaj)
            {
               case RodzajKontrolki.CheckBox:
                  {
                     var chkbox = uiElement as CheckBox;
                     // The group id is IdentyfikatorDruku only when a trimmed group name exists,
                     // otherwise empty; e.g. " A " becomes "A". Radio-like check boxes get a group
                     // even with an empty name.
                     var nazwaGrupy = kontrolka.GroupName?.Trim();
                     var identyfikatorGrupy = String.Empty;
                     if (!String.IsNullOrEmpty(nazwaGrupy))
                        identyfikatorGrupy = IdentyfikatorDruku.ToString();
                     if (kontrolka.ObslugujJakRadioButton)
                        CheckBoxLikeRadioButtonExtensions.SetGroupName(chkbox, nazwaGrupy, identyfikatorGrupy);
                     else if (!String.IsNullOrEmpty(nazwaGrupy))
                        ToggleExtension.SetGroupName(chkbox, nazwaGrupy, identyfikatorGrupy);
                     SymbolZaznaczeniaExtension.SetSymbolZaznaczenia(chkbox, kontrolka.SymbolZaznaczenia);
                  }
                  break;
               case RodzajKontrolki.ComboBox:
                  PromptTextExtension.SetPromptText(uiElement as ComboBox, kontrolka.PromptText);
                  break;
               case RodzajKontrolki.RadioButton:
                  SymbolZaznaczeniaExtension.SetSymbolZaznaczenia(uiElement as RadioButton, kontrolka.SymbolZaznaczenia);
                  break;
               case RodzajKontrolki.TextBox:
                  {
                     var box = uiElement as TextBox;
                     // Any wrapping mode lets Enter insert new lines.
                     if (kontrolka.TextWrapping != TextWrapping.NoWrap)
                        box.AcceptsReturn = true;
                     // Boxes backed by a dictionary or filled by a Nordazo sumator are not typed
                     // into directly.
                     if (kontrolka.RodzajSlownika != RodzajSlownika.BRAK_DANYCH)
                        box.IsReadOnly = true;
                     if ((kontrolka.SumatorResult != null) &&
                         WzoryDrukowMechanizmy.Mechanizmy.JestNordazoSumator(kontrolka.SumatorResult))
                        box.IsReadOnly = true;
                     TextBoxExtension.SetRozstrzal(box, kontrolka.Rozstrzal);
                     TextBoxExtension.SetWypelnienie(box, kontrolka.RodzajWypelnienia);
                     TypWartosciExtension.SetTypWartosci(box, kontrolka.TypWartosci);
                     TextBoxExtension.SetPokazKalendarz(box, kontrolka.PokazKalendarz);
                     TextBoxExtension.SetPokazListeWielokrotnegoWyboru(box, kontrolka.PokazListeWielokrotnegoWyboru);
                     box.MaxLength = kontrolka.MaxLength;
                     TextBoxExtension.SetPokazSlownik(box, kontrolka.RodzajSlownika);
                     TextBoxExtension.SetSposobWyswietlaniaSlownika(box, kontrolka.SposobWyswietlaniaSlownika);
                     TextBoxExtension.SetKodSlownika(box, kontrolka.KodSlownika);
                     TextBoxExtension.SetDomyslnyKodSlownika(box, kontrolka.DomyslnyKodSlownika);
                     // With multiple selection and more than one chosen id the text is cleared,
                     // e.g. two ids give null text while one id keeps it.
                     if ((kontrolka.RodzajListyWielokrotnegoWyboru == MultipleChoicesListSelectionKind.SELECT_MULTIPLE) &&
                         (kontrolka.SelectedMultipleChoicesId != null) &&
                         (kontrolka.SelectedMultipleChoicesId.Count > 1))
                        box.Text = null;
                     TextBoxExtension.SetSumatorResult(box, kontrolka.SumatorResult);
                     FormatWartosciExtension.SetFormatWartosci(box, kontrolka.FormatWartosci);
                     TextBoxExtension.SetVatStatusCheck(box, kontrolka.VatStatusCheck);
                     box.TextAlignment = kontrolka.TextAlignment;
                     // Text boxes prefix the group id with an underscore, e.g. IdentyfikatorDruku
                     // 7 gives "_7", while check boxes above use "7".
                     var powiazanie = kontrolka.GroupName;
                     if (!String.IsNullOrEmpty(powiazanie))
                        TextBoxExtension.SetGroupName(box, powiazanie, String.Concat("_", IdentyfikatorDruku.ToString()));
                  }
                  break;
               case RodzajKontrolki.ListBox:
                  (uiElement as ListBox).SelectedValue = kontrolka.SelectedValue;
                  break;
            }

            // Tab order comes from the control definition before the common appearance is applied.
            var control = uiElement as Control;
            control.TabIndex = kontrolka.TabIndex;
            KontrolkaProgramMechanizmy.ControlConfigAppearance(uiElement, kontrolka, DisplayAsReadOnly);
            // The id is absent in both paths here, removed on reload or not found otherwise, so
            // Add does not meet a duplicate key.
            _lokalizowanyUIWPFElementy.Add(kontrolka.Id, uiElement);
         }
         else
         {
            DisplayAsReadOnlyExtension.SetDisplayAsReadOnly(uiElement as Control, DisplayAsReadOnly);
         }

         // Events are attached for new and reused elements alike, matching the detach done
         // earlier.
         PodlaczZdarzeniaKontrolki(uiElement, kontrolka, true);
         return uiElement;
      }
      #endregion StronaWczytaj
   }
}
