/*
 * Builds preset ValidationConfig objects for several validation contexts: general checks,
 * printing, declarations, electronic financial statements, VAT status checks and import before
 * saving to the database. Each static method creates a new ValidationConfig with an object
 * initializer, so every call returns a separate instance that the caller can change without
 * affecting other callers. The initializer runs after the ValidationConfig constructor, so the
 * ShowErrorWindow and ValidateWindowParams values set here replace the constructor defaults. Any
 * property a preset leaves unset keeps its default, so QuestionWhenErrors and CantIgnoreMessage
 * stay null wherever they are not assigned.
 */
namespace BraneTor.ContextValidation.Config
{
using ContextValidation.Enums;
    using System.Windows;
    using DrukProject;

    /// <summary>
    /// The class holds only static methods and is abstract, so it cannot be instantiated; callers
    /// reach the presets through the type name, for example
    /// ValidationConfigCreator.GetForPrinting().
    /// </summary>
    public abstract class ValidationConfigCreator
    {
        // ###########################################################################
        // ####################### STATIC METHODS ####################################
        // ###########################################################################
        #region static methods
        public static ValidationConfig GetGeneral()
        {
            // This is the only preset with DisplayGeneralMessages set to true. It counts ignored
            // controls toward success and allows continuing despite errors, yet hides the continue
            // button. It sets the button text to an empty string rather than null, and the
            // ValidateWindowParams comment ties automatic text to null.
            ValidationConfig globalConfig = new ValidationConfig()
            {
                ValidationType = ValidationTypes.PACKAGE_VALIDATION,
                DisplayGeneralMessages = true,
                IncludeIgnoredControls = true,
                ShowErrorWindow = ShowErrorWindow.ALWAYS,
                ValidateWindowParams = new ValidateWindowParams()
                {
                    ContinueButtonVisibility = false,
                    IgnoredControlsVisibility = true,
                    ContinueButtonText = string.Empty,
                    AllowToContinueInPresenceOfErrors = true
                }

            };


            return globalConfig;
        }

        public static ValidationConfig GetForPrinting()
        {
            // ONLY_WHEN_ERRORS_AND_USER_DECISION is paired with a QuestionWhenErrors text. A
            // visible continue button, together with AllowToContinueInPresenceOfErrors set to
            // true, lets printing proceed despite errors, and ignored controls still count toward
            // the success condition.
            ValidationConfig globalConfig = new ValidationConfig()
            {
                ValidationType = ValidationTypes.PACKAGE_VALIDATION,
                DisplayGeneralMessages = false,
                IncludeIgnoredControls = true,
                ShowErrorWindow = ShowErrorWindow.ONLY_WHEN_ERRORS_AND_USER_DECISION,
                QuestionWhenErrors = DrukProject.Teksty.Walidacja.Bledy.QuestionFoundValidationErrorsStopPrinting,
                ValidateWindowParams = new ValidateWindowParams() { ContinueButtonVisibility = true, IgnoredControlsVisibility = true, ContinueButtonText = BraneTor.ContextValidation.Texts.ContextValidationTexts.ContinuePrinting, AllowToContinueInPresenceOfErrors = true }
            };
            return globalConfig;
        }            
         
        public static ValidationConfig GetForDeclarations(BazaKontrahentowProject.Enums.DeclarationType declarationType, bool checkVatStatusBeforeSendingDocument)
        {
            // Ignored controls are left out of the success condition, and continuing with errors
            // is not allowed. CantIgnoreMessage supplies the text for that case and
            // QuestionWhenErrors stays null. Both declarationType and
            // checkVatStatusBeforeSendingDocument are copied onto the result unchanged.
            ValidationConfig globalConfig = new ValidationConfig()
            {
                ValidationType = ValidationTypes.PACKAGE_VALIDATION,
                DeclarationType = declarationType,
                DisplayGeneralMessages = false,
                IncludeIgnoredControls = false,
                ShowErrorWindow = ShowErrorWindow.ONLY_WHEN_ERRORS,
                CantIgnoreMessage = BraneTor.ContextValidation.Texts.ContextValidationTexts.DisabledIgnoringErrorsEDeklaracje,
                CheckVatStatusBeforeSendingDocument = checkVatStatusBeforeSendingDocument,
                ValidateWindowParams = new ValidateWindowParams()
                {
                    ContinueButtonVisibility = true,
                    IgnoredControlsVisibility = true,
                    ContinueButtonText = "Eksportuj",
                    AllowToContinueInPresenceOfErrors = false
                }
            };

            return globalConfig;
        }


        public static ValidationConfig GetForElectronicFinancialStatements(bool onlyValidating, BazaKontrahentowProject.Enums.DeclarationType declarationType)
        {
            // onlyValidating selects one of two modes. When it is true, the window mode is
            // ONLY_WHEN_ERRORS and the continue button is hidden; when it is false, the mode is
            // ONLY_WHEN_ERRORS_AND_USER_DECISION and the button is shown. Continuing with errors
            // is not allowed in either mode, and unlike GetForDeclarations, no CantIgnoreMessage
            // is set.
            ValidationConfig globalConfig = new ValidationConfig()
            {
                ValidationType = ValidationTypes.PACKAGE_VALIDATION,
                DeclarationType = declarationType,
                IncludeIgnoredControls = false,
                DisplayGeneralMessages = false,
                ShowErrorWindow = onlyValidating ? ShowErrorWindow.ONLY_WHEN_ERRORS : ShowErrorWindow.ONLY_WHEN_ERRORS_AND_USER_DECISION, //different messanges in window depends onlyValidating
                ValidateWindowParams = new ValidateWindowParams()
                {
                    ContinueButtonVisibility = !onlyValidating,
                    IgnoredControlsVisibility = true,
                    ContinueButtonText = "Eksportuj",
                    AllowToContinueInPresenceOfErrors = false
                }
            };

            return globalConfig;
        }

        public static ValidationConfig GetForCheckingVatStatus(bool onlyValidating)
        {
            // This is the only preset that uses VAT_STATUS_VALIDATION and the only one that hides
            // ignored controls. onlyValidating switches the window mode and button visibility in
            // the same way as GetForElectronicFinancialStatements, and DeclarationType keeps its
            // default value.
            ValidationConfig globalConfig = new ValidationConfig()
            {
                ValidationType = ValidationTypes.VAT_STATUS_VALIDATION,
                DisplayGeneralMessages = false,
                IncludeIgnoredControls = false,
                ShowErrorWindow = onlyValidating ? ShowErrorWindow.ONLY_WHEN_ERRORS : ShowErrorWindow.ONLY_WHEN_ERRORS_AND_USER_DECISION, //different messanges in window depends onlyValidating

                ValidateWindowParams = new ValidateWindowParams()
                {
                    ContinueButtonVisibility = !onlyValidating,
                    IgnoredControlsVisibility = false,
                    ContinueButtonText = "Eksportuj",
                    AllowToContinueInPresenceOfErrors = false
                }
            };

            return globalConfig;
        }

        public static ValidationConfig GetForBeforeImportingToDatabase()
        {
            // This preset sets both QuestionWhenErrors and CantIgnoreMessage under
            // ONLY_WHEN_ERRORS_AND_USER_DECISION, while AllowToContinueInPresenceOfErrors is false
            // and ignored controls are excluded from the success condition.
            ValidationConfig globalConfig = new ValidationConfig()
            {
                ValidationType = ValidationTypes.PACKAGE_VALIDATION,
                DisplayGeneralMessages = false,
                IncludeIgnoredControls = false,
                QuestionWhenErrors = DrukProject.Teksty.Walidacja.Bledy.QuestionFoundValidationErrorsStopImportIncomeDocument,
                CantIgnoreMessage = ContextValidation.Texts.ContextValidationTexts.DisabledIgnoringErrorsImportDocument,
                ShowErrorWindow = ShowErrorWindow.ONLY_WHEN_ERRORS_AND_USER_DECISION,
                ValidateWindowParams = new ValidateWindowParams()
                {
                    ContinueButtonVisibility = true,
                    IgnoredControlsVisibility = true,
                    ContinueButtonText = BraneTor.ContextValidation.Texts.ContextValidationTexts.ContinueImportIncomeDocument,
                    AllowToContinueInPresenceOfErrors = false //tu false, zeby tylko poinformowac o bledzie, a ilosc centow i tak ustawic na wartosci domyslne
                }
            };
            return globalConfig;
        }

        #endregion
    }
}
