using KonfiguracjaUzytkownikaProjekt.Enums;

namespace KonfiguracjaUzytkownikaProjekt
{
    /// <summary>
    /// General program options kept per user.
    /// </summary>
    public class UstawieniaOgolne
    {
        /// <summary>
        /// znaczenie
        ///     1) true -> pytaj, 
        ///     2) false -> pytaj jak modyfikujemy załaczniki; po potwierdzeniu modyfikacji ustawia wartość Ustawienia.SHOW
        ///     3) Ustawienia.SHOW-> Wyswietlaj panel zawsze
        ///     4) Ustawienia.HIDE -> Ukrywaj panel zawsze
        /// 
        /// </summary>
        public ShowingAttachmentsPanel TurnOffAttachmentPanel
        {
            get;
            set;
        }

        public bool ShowAttachmentPanel
        {
            get;
            set;
        }

        public bool CzyWeryfikowacDruk
        {
            get;
            set;
        }

        /// <summary>
        /// Master switch for VAT status checks. Each Get method below requires both this and its
        /// own flag.
        /// </summary>
        public bool CzySprawdzacStatusVat       
        {
            get; set;
        }

        /// <summary>
        /// określa czy status vat powinien być sprawdzany przed importem kontrahenta
        /// </summary>
        public bool CzySprawdzacStatusVatPrzedImportemKontrahenta
        {
            get; set;
        }

        /// <summary>
        /// określa czy status vat powinien być sprawdzany na podczas wypełniania druku
        /// </summary>
        public bool CzySprawdzacStatusVatPodczasWypelnianiaDruku
        {
            get; set;
        }

        /// <summary>
        /// określa czy status vat powinien być sprawdzany przed wysyłka
        /// </summary>
        public bool CzySprawdzacStatusVatPrzedWysylka
        {
            get; set;
        }

        /// <summary>
        /// określa czy status vat powinien być sprawdzany przed importem dokumentu
        /// </summary>
        public bool CzySprawdzacStatusVatPrzedImportemDokumentu
        {
            get; set;
        }

        public bool TurnOffFillInExamplesNotification
        { get; set; }

        /// <summary>
        /// Wyłączenie powiadmienia o autoaktualizacji wydruków
        /// </summary>
        public bool TurnOffAutoApplyPackageFormsUpdate
        { get; set; }

        /// <summary>
        /// Okno z informaycjami o wystąpieniu kontrolki na drugiej stronie powiadomienia
        /// </summary>
        public bool DontShowControlIsOnTheNextPageQuestion
        { get; set; }

        /// <summary>
        /// Określa czy wyłączyć automatyczne przedłużanie licencji
        /// </summary>
        public bool TurnOffLicenseAutoExtension
        { get; set; }

        public int ZipCodePage
        { get; set; }

        /// <summary>
        /// Określa czy pominąć w dzienniku operacji informację o braku aktualizacji
        /// </summary>
        public bool TurnOffLogView
        { get; set; }

        /// <summary>
        /// Defaults turn every VAT status check on and show the attachment panel.
        /// </summary>
        public UstawieniaOgolne()
        {
            this.TurnOffAttachmentPanel = ShowingAttachmentsPanel.SHOW;
            this.ShowAttachmentPanel = true;
            this.CzyWeryfikowacDruk = true;


            this.CzySprawdzacStatusVat = true;
            this.CzySprawdzacStatusVatPrzedImportemKontrahenta = true;
            this.CzySprawdzacStatusVatPodczasWypelnianiaDruku = true;
            this.CzySprawdzacStatusVatPrzedWysylka = true;
            this.CzySprawdzacStatusVatPrzedImportemDokumentu = true;
            this.TurnOffFillInExamplesNotification = false;
            this.TurnOffLicenseAutoExtension = false;
            this.ZipCodePage = 0;
        }

        /// <summary>
        /// Both flags must be true. For example, if the master switch is false and this flag is
        /// true, the result is false. Callers should use these methods rather than the single
        /// flags.
        /// </summary>
        public bool GetCzySprawdzacStatusVatPrzedImportemKontrahenta()
        {
            return CzySprawdzacStatusVat && CzySprawdzacStatusVatPrzedImportemKontrahenta;
        }

        /// <summary>
        /// True only when the master switch and the form-filling flag are both on.
        /// </summary>
        public bool GetCzySprawdzacStatusVatPodczasWypelnianiaDruku()
        {
            return CzySprawdzacStatusVat && CzySprawdzacStatusVatPodczasWypelnianiaDruku;
        }

        /// <summary>
        /// True only when the master switch and the before-sending flag are both on.
        /// </summary>
        public bool GetCzySprawdzacStatusVatPrzedWysylka()
        {
            return CzySprawdzacStatusVat && CzySprawdzacStatusVatPrzedWysylka;
        }

        /// <summary>
        /// True only when the master switch and the document-import flag are both on.
        /// </summary>
        public bool GetCzySprawdzacStatusVatPrzedImportemDokumentu()
        {
            return CzySprawdzacStatusVat && CzySprawdzacStatusVatPrzedImportemDokumentu;
        }
    }
}
