/*
 * Exposes the localized strings for the context validation UI as read-only static properties,
 * grouped by where they appear: errors, continue actions, tooltips and context menu, tab headers,
 * grid headers and disabled-ignoring messages. Most values pass straight through to ControlText,
 * while the error and warning captions come from the WPFMessages default window titles. Nothing is
 * cached, so every getter reads its source on each access.
 */
using NordazoLanguage.Translates.ExceptionMessagesResources;

namespace BraneTor.ContextValidation.Texts
{
    public static class ContextValidationTexts
    {
        // Errors
        public static string NoValidationError               { get { return ControlText.NoValidationError; } }
        /// <summary>
        /// Reuses the message library's default caption for an error window, so this caption
        /// matches the other dialogs built from the same helper.
        /// </summary>
        public static string ErrorInfo                       { get { return WPFMessages.Helpers.MessageButtons.DefaultTitle(WPFMessages.Enums.WindowType.Error); } }
        public static string WarningInfo                     { get { return WPFMessages.Helpers.MessageButtons.DefaultTitle(WPFMessages.Enums.WindowType.Warning); } }
        public static string NoValidationIgnoredFields       { get { return ControlText.NoValidationIgnoredFields; } }

        // Actions
        public static string ContinuePrinting                { get { return ControlText.ContinuePrinting; } }
        public static string ContinueSending                 { get { return ControlText.ContinueSending; } }
        public static string ContinueImportIncomeDocument    { get { return ControlText.ContinueImportIncomeDocument; } }

        // ToolTips and MenuContext
        public static string ToolTip_GoToTheField            { get { return ControlText.ToolTip_GoToTheField; } }
        public static string ToolTip_IgnoreField             { get { return ControlText.ToolTip_IgnoreField; } }
        public static string ContextMenu_GoToTheField        { get { return ControlText.ContextMenu_GoToTheField; } }

        //Tab pages headers
        public static string TabPage_Heaer_Errors            { get { return ControlText.TabPage_Heaer_Errors; } }
        public static string TabPage_Header_Ignored          { get { return ControlText.TabPage_Header_Ignored; } }

        //Data Grid Headers
        public static string DataGrid_Header_NameOfTheField  { get { return ControlText.DataGrid_Header_NameOfTheField; } }
        public static string DataGrid_Header_Error           { get { return ControlText.DataGrid_Header_Error; } }
        public static string DataGrid_Header_PageNumber      { get { return ControlText.DataGrid_Header_PageNumber; } }

        //DisabledIgnoringErrors 
        public static string DisabledIgnoringErrorsEDeklaracje { get { return ControlText.DisabledIgnoringErrorsEDeklaracje; } }
        public static string DisabledIgnoringErrorsImportDocument { get { return ControlText.DisabledIgnoringErrorsImportDocument; } }
        public static string DisabledIgnoringErrors            { get { return ControlText.DisabledIgnoringErrors; } }
    }
}
