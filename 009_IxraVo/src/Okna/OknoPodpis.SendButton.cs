/*
 * Sends the document in the signing window after the user confirms and an optional check passes,
 * choosing the send routine by declaration type. The click handler starts SprawdzIWyslij, which
 * reads _dokument, asks for confirmation unless the document already has a reference number, runs
 * SprawdzPoleNiewypelnione on a first send when CzySprawdzacStatusVat is set, then dispatches.
 */
using System;
using BazaKontrahentowProject.Enums;
using KonfiguracjaUzytkownikaProjekt;
using WPFMessages;
using WPFMessages.Enums;

namespace IxraVo.Okna
{
    /// <summary>
    /// Okno podpisu dokumentu do wysłania.
    /// </summary>
    public partial class OknoPodpis
    {
        /// <summary>
        /// Metoda sprawdzająca dokument i wysyłająca go.
        /// </summary>
        private void btnWyslij_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The async void call is not awaited, so the click handler returns while sending
            // continues.
            SprawdzIWyslij();
        }

        private async void SprawdzIWyslij()
        {
            if (_dokument == null)
            {
                return;
            }

            bool potwierdzone = false;
            bool pierwszeWyslanie = true;
            string nazwaUrzedu = _dokument.NazwaUrzeduSkarbowego;
            // The question is built from strings returned by pdnSL4pt58, and the tax office name,
            // surrounded by blank lines, is inserted only when it is non-empty.
            string pytanie = HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(27256);
            if (!string.IsNullOrEmpty(nazwaUrzedu))
            {
                pytanie = string.Concat(new string[]
                {
                    pytanie,
                    HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(27314),
                    Environment.NewLine,
                    Environment.NewLine,
                    nazwaUrzedu,
                    Environment.NewLine,
                    Environment.NewLine
                });
            }

            pytanie += HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(27326);

            // A non-blank reference number marks a repeat send: the question is skipped, and the
            // send call receives pierwszeWyslanie as false.
            if (_dokument.NrReferencyjny != null &&
                _dokument.NrReferencyjny.Trim() != string.Empty)
            {
                potwierdzone = true;
                pierwszeWyslanie = false;
            }

            if (!potwierdzone)
            {
                potwierdzone = Question.Show(pytanie, this).ResponseEnum == ResponseEnum.Yes;
            }

            if (!potwierdzone)
            {
                return;
            }

            if (pierwszeWyslanie &&
                KonfiguracjaUzytkownika.Instancja.Ogolne.CzySprawdzacStatusVat)
            {
                bool moznaWyslac;
                var status = SprawdzPoleNiewypelnione(out moznaWyslac);
                if (!status.Success)
                {
                    WPFMessages.Error.Show(status.Message, status.Details, this);
                    // After the error the user may still choose to continue, but even then
                    // moznaWyslac decides below whether sending goes ahead.
                    if (Question.Show(
                            HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(27452),
                            this).ResponseEnum != ResponseEnum.Yes)
                    {
                        return;
                    }
                }

                if (!moznaWyslac)
                {
                    return;
                }
            }

            // Declaration types other than E_DEKLARACJA and JPK match neither branch, so nothing
            // is sent.
            var typDeklaracji = Dokument.RodzajDokumentuDeklaracjiEnum;
            if (typDeklaracji == DeclarationType.E_DEKLARACJA)
            {
                await WyslijEDokumentStep2(_dokument, pierwszeWyslanie);
            }
            else if (typDeklaracji == DeclarationType.JPK)
            {
                await WyslijDokumentJPK(_dokument, pierwszeWyslanie);
            }
        }
    }
}
