/*
 * Defines numeric limits for subject fields: maximum text lengths and allowed bounds for birth
 * day, month and year. Every property returns a fixed literal except
 * BankAccountNumberMaxLengthToEnter, which is derived from BankAccountNumberMaxLength. Changing
 * that base limit therefore also changes the entry limit. The class keeps no state and needs no
 * call order.
 */
namespace BazaKontrahentowProject.Validation.Constraints.Parameters
{
    public static class KontrahentConstraints
    {
        #region Metody

        /// <summary>
        /// 34 characters is the limit for one bank account number;
        /// BankAccountNumberMaxLengthToEnter scales from it.
        /// </summary>
        public static int BankAccountNumberMaxLength
        {
            get { return 34; }
        }

        /// <summary>
        /// Multiplies the base limit by five: 34 * 5 = 170 characters, so this value is larger than
        /// the length allowed for one account number.
        /// </summary>
        public static int BankAccountNumberMaxLengthToEnter
        {
            get { return BankAccountNumberMaxLength*5; }
        }

        public static int BankNameMaxLength
        {
            get { return 255; }
        }

        /// <summary>
        /// The birth day bounds span 0 to 31, and because the minimum is 0 rather than 1, a zero
        /// day falls inside this range.
        /// </summary>
        public static int DzienUrodzeniaMaxValue
        {
            get
            {
                return 31;
            }
        }

        public static int DzienUrodzeniaMinValue
        {
            get
            {
                return 0;
            }
        }

        public static int GminaMaxLength
        {
            get
            {
                return 100;
            }
        }

        public static int Imie1MaxLength
        {
            get
            {
                return 50;
            }
        }

        public static int Imie2MaxLength
        {
            get
            {
                return 50;
            }
        }

        /// <summary>
        /// 10 characters matches the fixed length of a KRS number.
        /// </summary>
        public static int KrsMaxLength
        {
            get
            {
                return 10;
            }
        }

        /// <summary>
        /// 6 characters fits a Polish postal code written as NN-NNN, including its hyphen.
        /// </summary>
        public static int KodPocztowyMaxLength
        {
            get
            {
                return 6;
            }
        }


        public static int MiejscowoscMaxLength
        {
            get
            {
                return 50;
            }
        }

        /// <summary>
        /// Birth month bounds span 0 to 12, again with 0 rather than 1 as the lower bound.
        /// </summary>
        public static int MiesiacUrodzeniaMaxValue
        {
            get
            {
                return 12;
            }
        }

        public static int MiesiacUrodzeniaMinValue
        {
            get
            {
                return 0;
            }
        }

        public static int NazwaMaxLength
        {
            get
            {
                return 255;
            }
        }

        public static int NazwaSkroconaMaxLength
        {
            get
            {
                return 255;
            }
        }

        public static int NazwiskoMaxLength
        {
            get
            {
                return 255;
            }
        }

        public static int NazwiskoPanienskieMaxLength
        {
            get
            {
                return 255;
            }
        }

        public static int NipMaxLength
        {
            get
            {
                return 20;
            }
        }

        public static int NumerDomuMaxLength
        {
            get
            {
                return 50;
            }
        }

        public static int NumerMieszkaniaMaxLength
        {
            get
            {
                return 50;
            }
        }

        public static int ObywatelstwoMaxLength
        {
            get
            {
                return 255;
            }
        }

        /// <summary>
        /// 11 characters matches the fixed length of a PESEL number.
        /// </summary>
        public static int PeselMaxLength
        {
            get
            {
                return 11;
            }
        }

        public static int PocztaMaxLength
        {
            get
            {
                return 50;
            }
        }

        public static int PowiatMaxLength
        {
            get
            {
                return 50;
            }
        }

        /// <summary>
        /// 14 covers the longer of the two REGON lengths, 9 and 14 digits.
        /// </summary>
        public static int RegonMaxLength
        {
            get
            {
                return 14;
            }
        }

        /// <summary>
        /// Birth year has only this lower bound of 0; no maximum year is defined in this class.
        /// </summary>
        public static int RokUrodzeniaMinValue
        {
            get
            {
                return 0;
            }
        }

        public static int SadRejonowyMaxLength
        {
            get
            {
                return 255;
            }
        }

        public static int UlicaMaxLength
        {
            get
            {
                return 255;
            }
        }

        /// <summary>
        /// The tax office name allows 500 characters, the largest limit in this class.
        /// </summary>
        public static int UrzadSkarbowyMaxLength
        {
            get
            {
                return 500;
            }
        }

        #endregion Metody
    }
}
