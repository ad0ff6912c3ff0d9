/*
 * UPO variants. UPO_V6 has value 0, so it is the default for an unset field.
 */
using System.ComponentModel;

namespace BazaKontrahentowProject.Enums
{
    public enum UpoType
    {
        [Description("UPO v6")] UPO_V6 = 0,
        [Description("UPO v7")] UPO_V7 = 1,
        [Description("UPO_FINANCIAL_STATEMENT")] UPO_FINANCIAL_STATEMENT = 2
    }
}
