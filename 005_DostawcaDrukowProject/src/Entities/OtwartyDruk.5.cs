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
        private void OnSelectionChanged(object e, SelectionChangedEventArgs o)
        {
            KontrolkaWartoscZapisz(e as UIElement);

            o.Handled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUpdateControl(object e, RoutedEventArgs o)
        {
            UpdateControl(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateControl(object sender)
        {
            TextBox e = null;
            DrukProject.Kontrolka s = null;

            DrukProject.Validators.ValidationInfo x = null;
            string o = "";

            ZakresZnakow y;
            TypWartosci @as;

            // Anything other than a TextBox, or no open form, only drops the active control.
            if (Druk == null || !(sender is TextBox))
            {
                AktywnaKontrolka = null;
                return;
            }

            e = sender as TextBox;

            if (e.IsKeyboardFocused)
            {
                InformacjaSchowaj();
            }

            o = e.Name;

            // An empty box skips conversion and validation, but still reaches the steps after this
            // block.
            if (!string.IsNullOrEmpty(e.Text))
            {
                s = Druk.KontrolkaByGuid(o);

                y = s.ZakresZnakow;

                int zakres = (int)y;
                if (zakres >= 1 && zakres <= 6)
                {
                    // Numeric cleanup runs before validation, so the validator and the box both
                    // see the cleaned text. It applies only to ZakresZnakow values 1 through 6,
                    // and uses the current thread culture's decimal separator.
                    e.Text = TekstLiczbowyOczysc(e.Text, System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.
                        NumberDecimalSeparator.ToCharArray());
                }

                x = new TextBoxValidator().IsTextValid(e.Text, s);

                if (!x.Status)
                {
                    // On failure the message is shown first. Then the field is reset: digit-type
                    // fields get a fixed replacement text, and every other type is emptied.
                    WPFMessages.Error.Show(x.Komunikat, Application.Current.MainWindow);

                    @as = s.TypWartosci;

                    switch (@as)
                    {
                        case TypWartosci.DECIMAL:

                        case TypWartosci.INT:
                            e.Text = (string)Strings.vdi2B3GSfO(14288);

                            break;
                        default:
                            e.Text = string.Empty;

                            break;
                    }
                }
                else
                {
                    bool? kY;

                    // The configuration or its Ogolne section may be missing, which yields null. A
                    // null never equals true, so the extra check runs only when the setting is
                    // explicitly on.
                    kY = KonfiguracjaUzytkownikaProjekt.KonfiguracjaUzytkownika
                    .Instancja?.Ogolne?.GetCzySprawdzacStatusVatPodczasWypelnianiaDruku();

                    bool oas = true;

                    if (kY == oas && TextBoxExtension.GetVatStatusCheck(e))
                    {
                        // This second check runs only after the field rules passed. It also needs
                        // the condition on the box to hold.
                        x = new TextBoxValidator().IsActiveVatPayer(e.Text);

                        if (!x.Status)
                        {
                            // If showing the message throws, the exception is swallowed so the
                            // rejected value is still cleared below.
                            try
                            {
                                WPFMessages.Warning.Show(string.Concat((string)Strings.vdi2B3GSfO(14294), e.Text,
                                    (string)Strings.vdi2B3GSfO(14342)), Application.Current.MainWindow);
                            }
                            catch
                            {
                            }

                            e.Text = string.Empty;
                        }
                    }
                }
            }

            // This runs for every TextBox that gets this far, whether its text was kept, replaced
            // or cleared.
            KontrolkaWartoscZapisz(e);

            AktywnaKontrolka = null;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPreviewTextInput(object e, System.Windows.Input.TextCompositionEventArgs o)
        {
            var textBoxValidator = new TextBoxValidator();
            var textBox = e as TextBox;
            var focus = o.OriginalSource as TextBox;

            if (textBoxValidator.IsInputTextValid(textBox.Text, o.Text, focus.CaretIndex, Druk.KontrolkaByGuid(textBox.Name)))
            {
                return;
            }

            // Marking the event handled discards the typed characters. Returning above lets them
            // through.
            o.Handled = true;           
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTextChanged(object e, TextChangedEventArgs o)
        {
            var text = e as TextBox;

            if (!(text is null))
            {
                if (text.IsKeyboardFocused)
                {
                    // Edits made while the box has keyboard focus count as user changes to save.
                    // Changes made without focus take the other path.
                    if (text.IsKeyboardFocusWithin)
                    {
                        InformAboutChangesToSave();
                    }
                    else
                    {
                        KontrolkaWartoscZapisz(e as UIElement);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPreviewDrop(object e, DragEventArgs o)
        {
            if (e is TextBox && IsDataValidForControl(o.Data, (e as TextBox).Name))
            {
                if (CanDropOnTextBox(e as TextBox))
                {
                    InsertDroppedText(e, o);
                    return;
                }
            }

            // Reached for non-TextBox targets, invalid data, or a box that refuses drops. Handling
            // the event blocks the default drop.
            o.Handled = true;                     
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InsertDroppedText(object e, DragEventArgs o)
        {
            var textBox = e as TextBox;

            if (textBox == null)
            {
                return;
            }

            if (o.Data == null)
            {
                return;
            }

            if (!o.Data.GetDataPresent(typeof(string)))
            {
                return;
            }

            string text = o.Data.GetData(DataFormats.Text) as string;

            if (string.IsNullOrEmpty(text))
            {
                return;
            }
                       
            string name = _formsDataManipulator.NormalizeLineBreaks(text);

            // If the conversion changed nothing, the event stays unhandled and WPF's own drop
            // inserts the text.
            if (string.Compare(name, text) == 0)
            {
                return;
            }
            
            // The caret moves past the inserted text. For example, a caret at 3 with a
            // two-character insert ends at 5.
            int caretIndex = textBox.CaretIndex;

            textBox.Text = textBox.Text.Insert(caretIndex, name);

            textBox.CaretIndex = caretIndex + name.Length;

            // Marking the event handled stops WPF from inserting the original dropped text as
            // well.
            o.Handled = true;
        }
                
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IDataObject ConvertPastedData(IDataObject e)
        {
            if (e == null)
            {
                return e;
            }

            if (e.GetDataPresent(typeof(string)))
            {
                string data = e.GetData(DataFormats.Text) as string;
                data = _formsDataManipulator.NormalizeLineBreaks(data);

                // An empty conversion result keeps the original data object, so the later checks
                // see the unconverted text.
                if (string.IsNullOrEmpty(data))
                {
                    return e;
                }

                // The replacement object carries only the converted text format. Other formats
                // from the source are dropped.
                DataObject temp = new DataObject();
                temp.SetData(DataFormats.Text, data);

                return temp;
            }

            return e;           
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPasting(object e, DataObjectPastingEventArgs o)
        {
            if (e is TextBox)
            {
                // Conversion happens before validation, so the rules are checked against the
                // converted text.
                o.DataObject = ConvertPastedData(o.DataObject);
            }

            ValidatePasting(e, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidatePasting(object e, DataObjectPastingEventArgs o)
        {
            if (!(e is TextBox) || !CanDropOnTextBox(e as TextBox) ||
                !IsDataValidForControl(o.DataObject, (e as TextBox).Name) ||
                !CanDeserializeData(o.DataObject))
            {
                // Cancelling aborts the whole paste. Nothing is inserted.
                o.CancelCommand();
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanDropOnTextBox(TextBox e)
        {
            if (e == null)
            {
                return false;
            }

            // Both conditions on the box must allow the drop. A null box never accepts.
            return e.IsEnabled && !e.IsReadOnly;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanDeserializeData(System.Windows.IDataObject e)
        {
            if (e == null)
            {
                return false;
            }

            if (!e.GetDataPresent(typeof(string)))
            {
                return false;
            }

            string text = e.GetData(DataFormats.Text) as string;

            // Whitespace-only text is rejected here, while IsDataValidForControl rejects only null
            // or empty text.
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            if (!new SerializationTester().TestSerialization(text).Success)
            {
                return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsDataValidForControl(System.Windows.IDataObject e, string o)
        {
            if (e == null)
            {
                return false;
            }

            if (!e.GetDataPresent(typeof(string)))
            {
                return false;
            }

            string text = e.GetData(DataFormats.Text) as string;

            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            // The same field rules as in UpdateControl are applied to the incoming text.
            if (!new DrukProject.Validators.TextBoxValidator().IsTextValid(text, Druk.KontrolkaByGuid(o)).Status)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Otwiera adres strony przypisany do kontrolki
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenWebAddress(object e, MouseButtonEventArgs o)
        {
            string adres = AdresStronyExtension.GetAdresStrony(e as
                System.Windows.Controls.Control);

            // Controls without an assigned address do nothing, and the click stays unhandled.
            if (string.IsNullOrEmpty(adres))
            {
                return;
            }
            
            // The Uri constructor throws on a malformed or relative address. The address opens
            // through the shell's default handler.
            Process.Start(new ProcessStartInfo(new Uri(adres).ToString()));
            o.Handled = true;
        }
    }
}
