namespace BraneTor.ContextValidation.Config
{
    using ContextValidation.Enums;

    /// <summary>
    /// Window settings for the validation dialog; a new instance has every flag false and no button
    /// text, so callers set what they need.
    /// </summary>
    public class ValidateWindowParams
    {
        /// <summary>
        // True - show visible continue button (L1)
        // False - don  't show continue button (L2)
        // false and quettion - show continue button, 
        //                      and when errors found display "can't ignore" message and dont display button continue (L3) (only for e-deklaracje)
        public bool ContinueButtonVisibility { get; set; }

        /// <summary>
        /// if text is null, text is obtained automatically
        /// </summary>
        public string ContinueButtonText { get; set; }

        /// <summary>
        /// When false, errors found block continuing even if the continue button is shown.
        /// </summary>
        public bool AllowToContinueInPresenceOfErrors { get; set; }

        /// <summary>
        /// Controls whether ignored controls are listed in the dialog; it does not affect whether
        /// validation passes.
        /// </summary>
        public bool IgnoredControlsVisibility { get; set; }

        public ValidateWindowParams()
        {
        }
    }
}
