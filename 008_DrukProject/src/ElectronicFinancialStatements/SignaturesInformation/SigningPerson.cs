/*
 * Models one person who may sign a financial statement: their name, whether they signed, and
 * whether they gave a written reason for refusing. Each of these is a change-notifying property.
 * Both flags are tri-state nullable booleans. Setting the signed flag to true clears the refusal
 * flag, but setting the refusal flag never touches the signed flag. Deriving from
 * MarshalByRefObject makes instances cross application domain boundaries by reference rather than
 * by copy.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.ComponentModel;
using ClassExtensionProject;
using ExceptionExtensionProject;
namespace DrukProject.ElectronicFinancialStatements.SignaturesInformation
{
    public class SigningPerson : MarshalByRefObject, INotifyPropertyChanged
    {
        #region Wspólne

        public event PropertyChangedEventHandler PropertyChanged;

        private string _nameOfPerson;
        private bool? _hasSignedFinancialStatement;
        private bool? _hasSubmittedWrittenSubstantiationOfRefusingToSign;

        public string NameOfPerson
        {
            get
            {
                return _nameOfPerson;
            }

            set
            {
                if (_nameOfPerson != value)
                {
                    _nameOfPerson = value;
                    NotifyBoundPropertiesChanged(this, "NameOfPerson");
                }
            }
        }

        public bool? HasSignedFinancialStatement
        {
            get
            {
                return _hasSignedFinancialStatement;
            }

            set
            {
                // Nullable comparison treats null and false as different, so moving from null to
                // false still stores the value and notifies.
                if (_hasSignedFinancialStatement != value)
                {
                    _hasSignedFinancialStatement = value;
                    NotifyBoundPropertiesChanged(this, "HasSignedFinancialStatement");
                    // Assigns through the property setter rather than the field. A refusal flag
                    // that was true or null therefore becomes false and raises its own
                    // notification after the signed one. If it was already false, nothing more is
                    // raised.
                    if (_hasSignedFinancialStatement.HasValue && _hasSignedFinancialStatement.Value) HasSubmittedWrittenSubstantiationOfRefusingToSign = false;
                }
            }
        }

        public bool? HasSubmittedWrittenSubstantiationOfRefusingToSign
        {
            get
            {
                return _hasSubmittedWrittenSubstantiationOfRefusingToSign;
            }

            set
            {
                if (_hasSubmittedWrittenSubstantiationOfRefusingToSign != value)
                {
                    _hasSubmittedWrittenSubstantiationOfRefusingToSign = value;
                    NotifyBoundPropertiesChanged(this, "HasSubmittedWrittenSubstantiationOfRefusingToSign");
                }
            }
        }

        void NotifyBoundPropertiesChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
