// Stand-in register of VAT subjects for the white-list API stand-in: its own small list, with the identifier checks the API makes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WhiteListApiStub
{
    /// <summary>
    /// One subject of the register; the dates are the days its VAT registration began and, if so, ended.
    /// </summary>
    public sealed class RegisteredSubject
    {
        public string Name;
        public string Nip;
        public string Regon;
        public string Krs;
        public string ResidenceAddress;
        public string WorkingAddress;
        public bool Exempt;
        public DateTime RegistrationDate;
        public DateTime? RemovalDate;
        public string RemovalBasis;
        public string[] Accounts;
        /// <summary>Mask of the subject's virtual accounts, 'X' where the account varies; null for none.</summary>
        public string VirtualAccountMask;

        /// <summary>Status on the day, or null while the subject was not yet registered.</summary>
        public string StatusOn(DateTime date)
        {
            if (date < RegistrationDate)
            {
                return null;
            }
            if (RemovalDate.HasValue && date >= RemovalDate.Value)
            {
                return "Niezarejestrowany";
            }
            return Exempt ? "Zwolniony" : "Czynny";
        }

        public bool HasAccount(string account)
        {
            return Accounts.Contains(account) || (VirtualAccountMask != null && MatchesMask(account, VirtualAccountMask));
        }

        private static bool MatchesMask(string account, string mask)
        {
            return account.Length == mask.Length && account.Where((c, i) => mask[i] == 'X' || mask[i] == c).Count() == mask.Length;
        }
    }

    public static class Register
    {
        public static readonly List<RegisteredSubject> Subjects = new List<RegisteredSubject>
        {
            new RegisteredSubject
            {
                Name = "PRZYKŁADOWA SPÓŁKA Z OGRANICZONĄ ODPOWIEDZIALNOŚCIĄ", Nip = "5260181596", Regon = "083016611",
                Krs = "0000123456", WorkingAddress = "UL. DŁUGA 1, 00-001 WARSZAWA", RegistrationDate = new DateTime(2015, 3, 1),
                Accounts = new[] { "91105010126018955597971147", "95102010261049746507529170" },
            },
            new RegisteredSubject
            {
                Name = "JAN NOWAK USŁUGI", Nip = "3186091394", Regon = "099603081", ResidenceAddress = "UL. KRÓTKA 2, 30-002 KRAKÓW",
                Exempt = true, RegistrationDate = new DateTime(2018, 6, 15), Accounts = new[] { "27114020043423667127684268" },
            },
            new RegisteredSubject
            {
                Name = "DAWNA FIRMA SPÓŁKA AKCYJNA", Nip = "2462819480", Regon = "219935184", Krs = "0000654321",
                WorkingAddress = "UL. STARA 3, 80-003 GDAŃSK", RegistrationDate = new DateTime(2010, 1, 4),
                RemovalDate = new DateTime(2021, 1, 31), RemovalBasis = "Art. 97 ust. 10 pkt 1", Accounts = new[] { "51249010444656321223307924" },
            },
            new RegisteredSubject
            {
                Name = "HURTOWNIA RACHUNKÓW WIRTUALNYCH", Nip = "1909378658", Regon = "797543230", WorkingAddress = "UL. NOWA 4, 60-004 POZNAŃ",
                RegistrationDate = new DateTime(2012, 9, 1), Accounts = new[] { "41109010144026859952890786" },
                VirtualAccountMask = "XX10501012666XXXXXXXXXXXXX",
            },
        };

        public static bool NipIsValid(string nip)
        {
            if (nip == null || nip.Length != 10 || !nip.All(char.IsDigit))
            {
                return false;
            }
            int[] weights = { 6, 5, 7, 2, 3, 4, 5, 6, 7 };
            int sum = weights.Select((w, i) => w * (nip[i] - '0')).Sum() % 11;
            return sum != 10 && sum == nip[9] - '0';
        }

        public static bool RegonIsValid(string regon)
        {
            if (regon == null || !regon.All(char.IsDigit) || (regon.Length != 9 && regon.Length != 14))
            {
                return false;
            }
            int[] weights = regon.Length == 9
                ? new[] { 8, 9, 2, 3, 4, 5, 6, 7 }
                : new[] { 2, 4, 8, 5, 0, 9, 7, 3, 6, 1, 2, 4, 8 };
            int sum = weights.Select((w, i) => w * (regon[i] - '0')).Sum() % 11 % 10;
            return sum == regon[regon.Length - 1] - '0';
        }

        /// <summary>A Polish account number (NRB): 26 digits whose IBAN check (PL) gives 1 modulo 97.</summary>
        public static bool AccountIsValid(string account)
        {
            if (account == null || account.Length != 26 || !account.All(char.IsDigit))
            {
                return false;
            }
            string rearranged = account.Substring(2) + "2521" + account.Substring(0, 2);
            int rest = 0;
            foreach (char c in rearranged)
            {
                rest = (rest * 10 + (c - '0')) % 97;
            }
            return rest == 1;
        }
    }
}
