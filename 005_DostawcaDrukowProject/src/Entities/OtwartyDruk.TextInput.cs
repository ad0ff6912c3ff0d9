/*
 * Handles text entry, selection, drag-and-drop, paste and link clicks for the form's controls,
 * finding each control's definition by using the TextBox name as a lookup key into Druk.
 * Keystrokes are checked before they are inserted, and dropped or pasted text is checked against
 * the same control definition. When a control's edit is finished, UpdateControl cleans, validates
 * and optionally VAT-checks the text, resets it if invalid, then stores it through
 * KontrolkaWartoscZapisz. Each UpdateControl path ends with AktywnaKontrolka cleared.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Diagnostics;
using System.Windows.Input;
using DrukProject;
using DrukProject.Enums;
using System.ComponentModel;
using BraneTorSharedEntities;
using System.Runtime.CompilerServices;
using DostawcaDrukowProject.Calculations.Interfaces;
using DrukProject.Validators;
using DostawcaDrukowProject.Helpers;
using DrukProject.Property;

namespace DostawcaDrukowProject.Entities
{
    public partial class OtwartyDruk : MarshalByRefObject, INotifyPropertyChanged, IContextValidationLogger, ICalculationOpenedForm
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The value is stored as soon as the selection changes; marking the event handled
            // keeps it from bubbling to parent selectors.
            KontrolkaWartoscZapisz(sender as UIElement);

            e.Handled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUpdateControl(object sender, RoutedEventArgs e)
        {
            UpdateControl(sender);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateControl(object sender)
        {
            TextBox textBox = null;
            DrukProject.Kontrolka kontrolka = null;

            DrukProject.Validators.ValidationInfo validationInfo = null;
            string controlName = "";

            ZakresZnakow zakresZnakow;
            TypWartosci typWartosci;

            // With no form loaded or a non-TextBox sender, nothing is saved; only the
            // active-control marker is cleared.
            if (Druk == null || !(sender is TextBox))
            {
                AktywnaKontrolka = null;
                return;
            }

            textBox = sender as TextBox;

            if (textBox.IsKeyboardFocused)
            {
                InformacjaSchowaj();
            }

            controlName = textBox.Name;

            // Empty text skips cleaning and validation but still falls through to the save at the
            // end.
            if (!string.IsNullOrEmpty(textBox.Text))
            {
                kontrolka = Druk.KontrolkaByGuid(controlName);

                zakresZnakow = kontrolka.ZakresZnakow;

                int zakres = (int)zakresZnakow;
                // This compares the enum's numeric values, so every ZakresZnakow member whose
                // value lies from LiczbyCalkowite to LiczbyDyskretne counts as numeric; reordering
                // the enum changes which controls are cleaned.
                if (zakres >= (int)ZakresZnakow.LiczbyCalkowite && zakres <= (int)ZakresZnakow.LiczbyDyskretne)
                {
                    // The decimal separator comes from the current thread culture, so the same
                    // typed text can be cleaned differently under different regional settings.
                    textBox.Text = TekstLiczbowyOczysc(textBox.Text, System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.
                        NumberDecimalSeparator.ToCharArray());
                }

                validationInfo = new TextBoxValidator().IsTextValid(textBox.Text, kontrolka);

                if (!validationInfo.Status)
                {
                    WPFMessages.Error.Show(validationInfo.Komunikat, Application.Current.MainWindow);

                    typWartosci = kontrolka.TypWartosci;

                    // DECIMAL has no body and falls through to INT, so both numeric types get the
                    // same replacement text; every other type is emptied.
                    switch (typWartosci)
                    {
                        case TypWartosci.DECIMAL:

                        case TypWartosci.INT:
                            textBox.Text = (string)Strings.vdi2B3GSfO(14288);

                            break;
                        default:
                            textBox.Text = string.Empty;

                            break;
                    }
                }
                else
                {
                    bool? sprawdzajStatusVat;

                    // The null-conditional chain yields null when the configuration or its general
                    // section is missing, and null is not == true, so the VAT check is then
                    // skipped.
                    sprawdzajStatusVat = KonfiguracjaUzytkownikaProjekt.KonfiguracjaUzytkownika
                    .Instancja?.Ogolne?.GetCzySprawdzacStatusVatPodczasWypelnianiaDruku();

                    // The VAT lookup also needs the per-TextBox attached flag, so it runs only on
                    // fields marked for it.
                    if (sprawdzajStatusVat == true && TextBoxExtension.GetVatStatusCheck(textBox))
                    {
                        validationInfo = new TextBoxValidator().IsActiveVatPayer(textBox.Text);

                        if (!validationInfo.Status)
                        {
                            // Exceptions from showing the warning are swallowed so the field is
                            // still cleared below.
                            try
                            {
                                WPFMessages.Warning.Show(string.Concat((string)Strings.vdi2B3GSfO(14294), textBox.Text,
                                    (string)Strings.vdi2B3GSfO(14342)), Application.Current.MainWindow);
                            }
                            catch
                            {
                            }

                            textBox.Text = string.Empty;
                        }
                    }
                }
            }

            // Saving happens after any cleaning or reset above, so the stored value is the final
            // text in the box.
            KontrolkaWartoscZapisz(textBox);

            AktywnaKontrolka = null;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            var textBoxValidator = new TextBoxValidator();
            var textBox = sender as TextBox;
            var focus = e.OriginalSource as TextBox;

            // The validator gets the current text, the typed characters and the caret position
            // from the original source, so it can judge the text as it would look after insertion.
            if (textBoxValidator.IsInputTextValid(textBox.Text, e.Text, focus.CaretIndex, Druk.KontrolkaByGuid(textBox.Name)))
            {
                return;
            }

            // Marking the event handled stops WPF from inserting the rejected characters.
            e.Handled = true;           
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var text = sender as TextBox;

            if (!(text is null))
            {
                // Only changes made while the box has keyboard focus are reported, which leaves
                // out text set from code while focus is elsewhere.
                if (text.IsKeyboardFocused)
                {
                    if (text.IsKeyboardFocusWithin)
                    {
                        InformAboutChangesToSave();
                    }
                    else
                    {
                        KontrolkaWartoscZapisz(sender as UIElement);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPreviewDrop(object sender, DragEventArgs e)
        {
            // The original, unnormalised dropped text is checked against the control's rules
            // before anything is inserted.
            if (sender is TextBox && IsDataValidForControl(e.Data, (sender as TextBox).Name))
            {
                if (CanDropOnTextBox(sender as TextBox))
                {
                    InsertDroppedText(sender, e);
                    return;
                }
            }

            // Handling the event here cancels WPF's default drop for invalid data or a disabled or
            // read-only box.
            e.Handled = true;                     
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InsertDroppedText(object sender, DragEventArgs e)
        {
            var textBox = sender as TextBox;

            if (textBox == null)
            {
                return;
            }

            if (e.Data == null)
            {
                return;
            }

            if (!e.Data.GetDataPresent(typeof(string)))
            {
                return;
            }

            string text = e.Data.GetData(DataFormats.Text) as string;

            if (string.IsNullOrEmpty(text))
            {
                return;
            }
                       
            string name = _formsDataManipulator.NormalizeLineBreaks(text);

            // If normalisation changed nothing, the method returns without setting Handled, so
            // WPF's default drop inserts the text itself.
            if (string.Compare(name, text) == 0)
            {
                return;
            }
            
            int caretIndex = textBox.CaretIndex;

            // The normalised text is inserted at the caret, and the caret is moved past it. For
            // example, with caret 3 and inserted length 5 the caret ends at 8.
            textBox.Text = textBox.Text.Insert(caretIndex, name);

            textBox.CaretIndex = caretIndex + name.Length;

            // Handled stops the default drop from inserting the text a second time.
            e.Handled = true;
        }
                
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IDataObject ConvertPastedData(IDataObject dataObject)
        {
            if (dataObject == null)
            {
                return dataObject;
            }

            if (dataObject.GetDataPresent(typeof(string)))
            {
                string data = dataObject.GetData(DataFormats.Text) as string;
                // Line breaks are normalised before the empty check, so text that normalises to
                // empty keeps the original data object.
                data = _formsDataManipulator.NormalizeLineBreaks(data);

                if (string.IsNullOrEmpty(data))
                {
                    return dataObject;
                }

                // The replacement object carries only the Text format, so any other formats in the
                // pasted data are dropped.
                DataObject temp = new DataObject();
                temp.SetData(DataFormats.Text, data);

                return temp;
            }

            return dataObject;           
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            if (sender is TextBox)
            {
                e.DataObject = ConvertPastedData(e.DataObject);
            }

            // Validation runs on the converted data object, so the checks see the normalised text.
            ValidatePasting(sender, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidatePasting(object sender, DataObjectPastingEventArgs e)
        {
            if (!(sender is TextBox) || !CanDropOnTextBox(sender as TextBox) ||
                !IsDataValidForControl(e.DataObject, (sender as TextBox).Name) ||
                !CanDeserializeData(e.DataObject))
            {
                // CancelCommand aborts the whole paste whenever any check fails.
                e.CancelCommand();
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanDropOnTextBox(TextBox textBox)
        {
            if (textBox == null)
            {
                return false;
            }

            return textBox.IsEnabled && !textBox.IsReadOnly;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanDeserializeData(System.Windows.IDataObject dataObject)
        {
            if (dataObject == null)
            {
                return false;
            }

            if (!dataObject.GetDataPresent(typeof(string)))
            {
                return false;
            }

            string text = dataObject.GetData(DataFormats.Text) as string;

            // Whitespace-only text is rejected here, while IsDataValidForControl rejects only null
            // or empty text.
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            // The paste goes ahead only when SerializationTester reports success for the text.
            if (!new SerializationTester().TestSerialization(text).Success)
            {
                return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsDataValidForControl(System.Windows.IDataObject dataObject, string controlName)
        {
            if (dataObject == null)
            {
                return false;
            }

            if (!dataObject.GetDataPresent(typeof(string)))
            {
                return false;
            }

            string text = dataObject.GetData(DataFormats.Text) as string;

            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            // The whole dropped or pasted string is validated at once against the control found by
            // the TextBox name.
            if (!new DrukProject.Validators.TextBoxValidator().IsTextValid(text, Druk.KontrolkaByGuid(controlName)).Status)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Otwiera adres strony przypisany do kontrolki
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenWebAddress(object sender, MouseButtonEventArgs e)
        {
            string adres = AdresStronyExtension.GetAdresStrony(sender as
                System.Windows.Controls.Control);

            // With no address set, the event is left unhandled.
            if (string.IsNullOrEmpty(adres))
            {
                return;
            }
            
            // The Uri constructor throws on a malformed or relative address before Process.Start
            // is reached, and Handled is then not set.
            Process.Start(new ProcessStartInfo(new Uri(adres).ToString()));
            e.Handled = true;
        }
    }
}
