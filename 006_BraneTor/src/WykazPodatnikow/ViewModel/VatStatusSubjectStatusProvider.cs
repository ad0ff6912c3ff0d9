using BazaKontrahentowProject.Enums;
using BraneTor.Okna;
using System.Windows;

namespace BraneTor.WykazPodatnikow.ViewModel
{
    /// <summary>
    /// Provides the data of the VAT status tab: its reset also clears the VAT status and the subject's accounts.
    /// </summary>
    public class VatStatusSubjectStatusProvider : SubjectStatusProvider
    {
        public VatStatusSubjectStatusProvider(OknoGlowneAplikacja oknoGlowneAplikacja, Window parentWindow) : base(oknoGlowneAplikacja, parentWindow)
        {
        }

        public override void DataReset()
        {
            base.DataReset();
            VatStatus = VatStatusKind.BRAK_DANYCH;
            AccountNumbers.Clear();
            SubjectHaveAccountNumbers = false;
        }
    }
}
