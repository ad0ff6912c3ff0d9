/*
 * Holds a generated financial statement object, its XML text, and the identifying strings and
 * integer variant that describe the schema it follows. Every property only reads or writes its own
 * backing field, with no validation or conversion. Nothing here keeps StatementObject and
 * StatementObjectAsXml consistent with each other, so callers must set both. Unset strings stay
 * null and the variant stays 0.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using ClassExtensionProject;
using ExceptionExtensionProject;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Media.Effects;
namespace DrukProject.ElectronicFinancialStatements.Formulas
{
    /// <summary>
    /// Formatter-based serialization copies the private fields, so whatever is assigned to
    /// StatementObject must also be of a serializable type, or serializing this instance fails.
    /// </summary>
    [Serializable]
    public class FinancialStatementXmlContentInfo
    {
        #region Wspólne

        /// <summary>
        /// Typed as object, so any statement class can be stored here; readers must cast it to the
        /// concrete type they expect.
        /// </summary>
        private object _statementObject;
        private string _statementObjectAsXml;
        private string _kodSprawozdania;
        private string _kodSystemowy;
        private string _nazwaSchemy;
        private string _przestrzenNazw;
        /// <summary>
        /// Defaults to 0 when never assigned, and callers cannot tell that apart from an explicit
        /// 0.
        /// </summary>
        private int _wariantSprawozdania;
        private string _wersjaSchemy;

        public object StatementObject
        {
            get
            {
                return _statementObject;
            }

            set
            {
                _statementObject = value;
            }
        }

        public string StatementObjectAsXml
        {
            get
            {
                return _statementObjectAsXml;
            }

            set
            {
                _statementObjectAsXml = value;
            }
        }

        public string KodSprawozdania
        {
            get
            {
                return _kodSprawozdania;
            }

            set
            {
                _kodSprawozdania = value;
            }
        }

        public string KodSystemowy
        {
            get
            {
                return _kodSystemowy;
            }

            set
            {
                _kodSystemowy = value;
            }
        }

        public string NazwaSchemy
        {
            get
            {
                return _nazwaSchemy;
            }

            set
            {
                _nazwaSchemy = value;
            }
        }

        public string PrzestrzenNazw
        {
            get
            {
                return _przestrzenNazw;
            }

            set
            {
                _przestrzenNazw = value;
            }
        }

        public int WariantSprawozdania
        {
            get
            {
                return _wariantSprawozdania;
            }

            set
            {
                _wariantSprawozdania = value;
            }
        }

        public string WersjaSchemy
        {
            get
            {
                return _wersjaSchemy;
            }

            set
            {
                _wersjaSchemy = value;
            }
        }

        #endregion
    }
}
