using System.Windows;

namespace BraneTorSumator.Entities
{
    /// <summary>
    /// What the summation tool takes from the form field it was opened for: the field's decimal places, whether the
    /// sums keep them (the field's "as in the control" setting), and the window that hosts the tool.
    /// </summary>
    public class ParentControlData
    {
        public ParentControlData(int liczbaMiejscPoPrzecinku, bool zaokraglajJakWKontrolce, Window oknoSumatora)
        {
            LiczbaMiejscPoPrzecinku = liczbaMiejscPoPrzecinku;
            ZaokraglajJakWKontrolce = zaokraglajJakWKontrolce;
            OknoSumatora = oknoSumatora;
        }

        public int LiczbaMiejscPoPrzecinku { get; private set; }

        public bool ZaokraglajJakWKontrolce { get; private set; }

        public Window OknoSumatora { get; private set; }
    }
}
