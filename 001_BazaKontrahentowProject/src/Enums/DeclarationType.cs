/*
 * Kinds of declarations and financial reports, each carrying a Description label for display.
 * NONE, value zero, is labelled as all kinds. The numbers are explicit and skip 8, so they cannot
 * be treated as consecutive indexes.
 */
using System.ComponentModel;

namespace BazaKontrahentowProject.Enums
{
    public enum DeclarationType
    {
        [Description("Wszystkie rodzaje")]
        NONE = 0,
        [Description("e-Deklaracja")]
        E_DEKLARACJA = 1,
        [Description("JPK")]
        JPK = 2,
        [Description("Sprawozdanie finansowe dla KRS")]
        SPRAWOZDANIE_KRS = 3,
        [Description("Sprawozdanie finansowe dla KAS")]
        SPRAWOZDANIE_KAS = 4,
        [Description("Sprawozdanie finansowe dla US")]
        SPRAWOZDANIE_US = 5,
        [Description("Sprawozdanie finansowe dla Samorządowego zakładu budżetowego")]
        SPRAWOZDANIE_US_SAMORZ_ZAKL_BUDZETOWY = 6,
        [Description("CUK")]
        CUK = 7,
        [Description("ALK")]
        ALK = 9,
        [Description("VAT-UE")]
        VAT_UE = 10,
        [Description("VAT-R")]
        VAT_R = 11,
        [Description("VAT-Z")]
        VAT_Z = 12
    }
}
