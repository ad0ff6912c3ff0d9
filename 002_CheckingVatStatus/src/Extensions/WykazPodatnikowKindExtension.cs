/*
 * Groups VatStatusApiMethod values into subject searches and account checks, so callers can branch
 * on the kind of API call.
 */
using CheckingVatStatus.Enums;

namespace CheckingVatStatus.Extensions
{
    public static class WykazPodatnikowKindExtension
    {
        /// <summary>
        /// True only for SEARCH_BY_ACCOUNT, SEARCH_BY_NIP and SEARCH_BY_REGON. NONE and the two
        /// account checks give false, so no value is true for both this and IsCheckingAccount.
        /// </summary>
        public static bool IsSearchingSubject(this VatStatusApiMethod vatStatusApiMethod)
        {
            switch (vatStatusApiMethod)
            {
                case VatStatusApiMethod.SEARCH_BY_ACCOUNT:
                case VatStatusApiMethod.SEARCH_BY_NIP:
                case VatStatusApiMethod.SEARCH_BY_REGON:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True only for CHECK_BANK_ACCOUNT_BY_NIP and CHECK_BANK_ACCOUNT_BY_REGON; every other
        /// value, including NONE, gives false.
        /// </summary>
        public static bool IsCheckingAccount(this VatStatusApiMethod vatStatusApiMethod)
        {
            switch (vatStatusApiMethod)
            {
                case VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_NIP:
                case VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_REGON:
                    return true;
                default:
                    return false;
            }
        }
    }
}
