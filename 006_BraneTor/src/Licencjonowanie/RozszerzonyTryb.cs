/*
 * Decides from activation data and a package's state whether extended editing is available, and
 * shows WPF dialogs explaining why it is not. The activation info comes from the constructor and
 * is read by the two check methods. The parameterless constructor leaves it null, so the colour
 * check then returns false and the image check counts the application as non-commercial unless p
 * is true. create_message holds the read-only wording shared by the image check and the V2 dialog.
 * The dialog methods block on ShowDialog until the user closes the window.
 */
using System;
using System.Windows;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using BraneTor.Teksty;
using DrukProject.Entities.Package;
using WPFMessages;
using DrukProject.Teksty;
using BraneTor;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WPFMessages.Windows;
using Nordazo.AktywacjaAplikacji;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Documents;
using System.Windows.Media;

namespace BraneTor.Licencjonowanie
{
    class RozszerzonyTryb
    {
        /// <summary>
        /// May be null when the parameterless constructor is used; every read below checks for that
        /// first.
        /// </summary>
        readonly AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo;

        public RozszerzonyTryb()
        {
        }

        public RozszerzonyTryb(AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo)
            : this()
        {
            this.aktywacjaAplikacjiInfo = aktywacjaAplikacjiInfo;
        }

        /// <summary>
        /// Returns true only for a non-null, editable package when the application is commercially
        /// active, or when p is true, the activation kind is 1 and a key is present. A read-only
        /// package always gives false. For example, p true, kind 1 and a null key gives false.
        /// </summary>
        public Boolean RozszerzonyTryb_UpperText_TextBox_Color_Red(Package package, Boolean p)
        {
            if (aktywacjaAplikacjiInfo != null)
                if (package != null)
                {
                    if (package.IsReadOnly)
                        return false;
                    if (aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna)
                        return true;
                    if (p)
                        if (aktywacjaAplikacjiInfo.RodzajAktywacjiInt == 1)
                            return aktywacjaAplikacjiInfo.Klucz != null;
                }
            return false;
        }

        /// <summary>
        /// Shows at most one information message, chosen in this order: an error for a null
        /// package, the commercial-only notice when neither p nor commercial activation applies, or
        /// the read-only reason. An editable package with access shows nothing.
        /// </summary>
        public void RozszerzonyTryb_OpenXml_Check_Image(Package package, Boolean p, Window window)
        {
            String message = String.Empty;

            if (package != null)
            {
                if (p ||
                    (aktywacjaAplikacjiInfo != null &&
                     aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna))
                {
                    if (package.IsReadOnly)
                    {
                        message = create_message(package);
                    }
                }
                else
                {
                    message = General.FunkcjonalnoscDostepnaKomercyjnie;
                }
            }
            else
            {
                message = Teksty.PackageForms.Error_Package_NullReference;
            }
            // An empty message means there is nothing to report, so no window opens.
            if (!String.IsNullOrWhiteSpace(message))
                WPFMessages.Information.Show(message, window);
        }

        /// <summary>
        /// Returns an empty string for an editable package, and callers use that to skip their
        /// dialog. The e-Deklaracje reason takes precedence over the generic read-only text.
        /// </summary>
        private string create_message(Package package)
        {
            string message=string.Empty;
            if (package.IsReadOnly)
            {
                if (package.SentToEDeklaracje)
                {
                    message = Teksty.PackageForms.Package_ReadOnly_BecauseSentToEdeklaracja;
                }
                else
                {
                    message = Teksty.PackageForms.Package_ReadOnly;
                }
            }
            return message;
        }

        /// <summary>
        /// Builds a centred, wrapping text: a bold red heading, the licence information and
        /// how-to-buy text, a bold phone number and a bold shop hyperlink. The caller supplies both
        /// the link's navigation handler and the purchase button's click handler.
        /// </summary>
        public void RozszerzonyTryb_Create_Infomation(Window window, RequestNavigateEventHandler onClickEvent, RoutedEventHandler buttonLicensesClick)
        {
            
            TextBlock textBlock = new TextBlock() {TextWrapping = TextWrapping.Wrap};

            textBlock.TextAlignment = TextAlignment.Center;

            textBlock.Inlines.Add(new Bold(new Run(Nordazo.AktywacjaAplikacji.Texts.Informations.InformacjaBladOtwarcia){Foreground = new SolidColorBrush(Colors.Red)}));

            textBlock.Inlines.Add(System.Environment.NewLine);

            textBlock.Inlines.Add(System.Environment.NewLine);

            textBlock.Inlines.Add(Nordazo.AktywacjaAplikacji.Texts.Informations.InformacjaOZakupieniuLicencji);

            textBlock.Inlines.Add(System.Environment.NewLine);

            textBlock.Inlines.Add(System.Environment.NewLine);

            textBlock.Inlines.Add(Nordazo.AktywacjaAplikacji.Texts.Informations.InformacjaJakZakupic);

            textBlock.Inlines.Add(new Bold(new Run(Nordazo.AktywacjaAplikacji.Texts.Informations.NrTelefonu)));

            textBlock.Inlines.Add("");

            Hyperlink hyperlink = new Hyperlink();

            hyperlink.Inlines.Add(UstawieniaProgram.TekstAdresSklep + "");

            hyperlink.RequestNavigate += new RequestNavigateEventHandler(onClickEvent);

            // The Uri constructor throws if the configured shop link is not a valid absolute URI.
            hyperlink.NavigateUri = new Uri(UstawieniaProgram.LinkSklepZamowLicencje);

            textBlock.Inlines.Add(new Bold(hyperlink));

            Button button = new Button() {Content = Nordazo.KonfiguracjaUzytkownika.Texts.CommonButtons.Zakup, MinWidth = 75, Height = 23};

            button.Click += new RoutedEventHandler(buttonLicensesClick);

            MessageParameters messageParameters = new MessageParameters
            {
                OwnerWindow = window,
                WindowType = WindowType.Information,
                Title = Nordazo.AktywacjaAplikacji.Texts.Informations.TytulOknaBladOtwarcia,
                MessageContent = textBlock
            };
            // The purchase button sits alongside the dialog's own buttons, and its click goes to
            // the caller's handler.
            messageParameters.AddButton(button);

            MessageWindow messageWindow = new MessageWindow(messageParameters);
            messageWindow.ShowDialog();
        }

        /// <summary>
        /// Shows the read-only reason left-aligned and without a title. The package must be
        /// non-null, because create_message reads its properties directly. An editable package
        /// yields an empty message and no window.
        /// </summary>
        public void RozszerzonyTryb_Create_InfomationV2(Package package, Window window)
        {
            String message;
            TextBlock textBlock ;

            message = create_message(package);
            textBlock = new TextBlock() { TextWrapping = TextWrapping.Wrap ,Text = message, TextAlignment = TextAlignment.Left };
            if (!String.IsNullOrWhiteSpace(message))
            {
                MessageParameters messageParameters = new MessageParameters
                {
                    OwnerWindow = window,
                    WindowType = WindowType.Information,
                    MessageContent = textBlock
                };

                MessageWindow messageWindow = new MessageWindow(messageParameters);
                messageWindow.ShowDialog();
            }
        }
    }
}
