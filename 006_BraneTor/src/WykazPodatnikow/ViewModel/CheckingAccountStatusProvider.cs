using BazaKontrahentowProject.Enums;
using BraneTor.Okna;
using System.Windows;

namespace BraneTor.WykazPodatnikow.ViewModel
{
    /// <summary>
    /// Provides access to the data and behaviours of the window responsible for confirming payment accounts belonging to a subject.
    /// </summary>
    public class CheckingAccountStatusProvider : SubjectStatusProvider
    {
        /// <summary>
        /// This adds nothing to the base constructor. It only exists so the account tab has a
        /// provider type whose DataReset also clears AccountStatus.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CheckingAccountStatusProvider(OknoGlowneAplikacja oknoGlowneAplikacja, Window parentWindow) : base(oknoGlowneAplikacja, parentWindow)
        {
        }

        /// <summary>
        /// Resets the data, including the account status.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void DataReset()
        {
            // The base reset runs first. AccountStatus is set afterwards, so whatever the base
            // reset does, this provider always ends with NotSet.
            base.DataReset();
            AccountStatus = AccountStatusKind.BRAK_DANYCH;
        }
    }
}
