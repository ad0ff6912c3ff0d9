/*
 * Whether a bank account is assigned to a taxpayer, each value with a Description text; zero means
 * no data and is described by a single space.
 */
using System.ComponentModel;

namespace BazaKontrahentowProject.Enums
{
    public enum AccountStatusKind
    {
        [Description(" ")]
        BRAK_DANYCH = 0,
        [Description("Rachunek jest przypisany do podatnika")]
        RACHUNEK_PRZYPISANY_DO_PODATNIKA = 1,
        [Description("Rachunek nie jest przypisany do podatnika")]
        RACHUNEK_NIE_JEST_PRZYPISANY_DO_PODATNIKA = 2,
    }
}
