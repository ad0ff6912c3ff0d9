/*
 * VAT registration status with Polish display texts. BRAK_DANYCH is 0 and has a blank text. The
 * other members cover not registered, active, and exempt.
 */
using System.ComponentModel;

namespace BazaKontrahentowProject.Enums
{
    public enum VatStatusKind
    {
        [Description(" ")]BRAK_DANYCH = 0,
        [Description("Podmiot nie jest zarejestrowany jako podatnik VAT")] PODMIOT_NIE_JEST_PODATNIKIEM_VAT = 1,
        [Description("Podmiot jest zarejestrowany jako podatnik VAT czynny")] PODMIOT_VAT_CZYNNY = 2,
        [Description("Podmiot jest zarejestrowany jako podatnik VAT zwolniony")] PODMIOT_VAT_ZWOLNIONY = 3
    }
}
