using System;

namespace BraneTor.ContextValidation.Config
{
    using ContextValidation.Enums;
    using DrukProject;
    /// <summary>
    /// zachowanie konkretnego walidatora
    /// </summary>
    public class ValidationConfig
    {

        public BazaKontrahentowProject.Enums.DeclarationType DeclarationType { get; set; }
        /// <summary>
        /// Default false: ignored controls do not count against success unless a preset turns this
        /// on.
        /// </summary>
        private bool includeIgnoredControls = false;

        /// <summary>
        /// Jeśli true, kontrolki ignorowane również są wliczane do warunku
        ///     powodzenia walidacji (np. walidacja używana przez e-deklaracje chce zakazywać drukowanie z błędami)
        /// Jak false, to kontrolki ignorowane nie są wliczane do warunku powodzenia walidacji (walidacja pakietu)
        /// </summary>
        public bool IncludeIgnoredControls
        {
            get { return includeIgnoredControls; }
            set { includeIgnoredControls = value; }
        }

        private bool displayGeneralMessages = false;

        /// <summary>
        /// Obsługa ogólnie określonych komunikatów DrukProject ContextValidator
        /// </summary>
        public bool DisplayGeneralMessages
        {
            get { return displayGeneralMessages; }
            set { displayGeneralMessages = value; }
        }

        private ValidateWindowParams validateWindowParams;

        public ValidateWindowParams ValidateWindowParams
        {
            get { return validateWindowParams; }
            set { validateWindowParams = value; }
        }

        private ShowErrorWindow showErrorWindow;

        public ShowErrorWindow ShowErrorWindow
        {
            get { return showErrorWindow; }
            set { showErrorWindow = value; }
        }


        /// <summary>
        /// Asked when errors are found and the window mode waits for a user decision; null in
        /// presets that never ask.
        /// </summary>
        private string questionWhenErrors;

        public string QuestionWhenErrors
        {
            get { return questionWhenErrors; }
            set { questionWhenErrors = value; }
        }

        /// <summary>
        /// Shown when errors cannot be ignored; only the declaration and import presets set it,
        /// elsewhere it stays null.
        /// </summary>
        private String cantIgnoreMessage;

        public String CantIgnoreMessage
        {
            get { return cantIgnoreMessage; }
            set { cantIgnoreMessage = value; }
        }

        /// <summary>
        /// Only for declarations(pit etc.)
        /// </summary>
        private bool checkVatStatusBeforeSendingDocument;

        /// <summary>
        /// Set only through GetForDeclarations; every other preset leaves it false.
        /// </summary>
        public bool CheckVatStatusBeforeSendingDocument
        {
            get { return checkVatStatusBeforeSendingDocument; }
            set { checkVatStatusBeforeSendingDocument = value; }
        }

        private ValidationTypes validationType;

        public ValidationTypes ValidationType
        {
            get { return validationType; }
            set { validationType = value; }
        }

        /// <summary>
        /// Defaults guarantee ValidateWindowParams is never null and the dialog shows always unless
        /// a preset overrides it.
        /// </summary>
        public ValidationConfig()
        {
            ValidateWindowParams = new ValidateWindowParams();
            // ALWAYS matches GetGeneral, so a bare config behaves like the general preset for
            // window display.
            ShowErrorWindow = ShowErrorWindow.ALWAYS;
        }
    }
}
