using System.Collections.Generic;
using WPFMessages.Enums;

namespace WPFMessages.Helpers
{
    /// <summary>
    /// The answer logic of the message windows, free of WPF types: which buttons a window
    /// shows, and which answer it gives when it is closed without one.
    /// </summary>
    public static class MessageButtons
    {
        /// <summary>
        /// Buttons in the order they are shown; each button answers with its own value.
        /// The close button answers Cancel.
        /// </summary>
        public static List<ResponseEnum> Buttons(WindowType windowType, bool showCloseButton)
        {
            var buttons = new List<ResponseEnum>();
            switch (windowType)
            {
                case WindowType.Information:
                case WindowType.Warning:
                case WindowType.Error:
                case WindowType.Ok:
                    buttons.Add(ResponseEnum.OK);
                    break;
                case WindowType.YesNo:
                    buttons.Add(ResponseEnum.Yes);
                    buttons.Add(ResponseEnum.No);
                    break;
                case WindowType.YesNoCancel:
                    buttons.Add(ResponseEnum.Yes);
                    buttons.Add(ResponseEnum.No);
                    buttons.Add(ResponseEnum.Cancel);
                    break;
            }
            if (showCloseButton && !buttons.Contains(ResponseEnum.Cancel))
                buttons.Add(ResponseEnum.Cancel);
            return buttons;
        }

        /// <summary>
        /// Answer of a window closed by its title bar: Cancel where the window offers Cancel,
        /// else None, so that closing never counts as consent.
        /// </summary>
        public static ResponseEnum ResponseOnClose(WindowType windowType, bool showCloseButton)
        {
            return Buttons(windowType, showCloseButton).Contains(ResponseEnum.Cancel) ? ResponseEnum.Cancel : ResponseEnum.None;
        }

        /// <summary>
        /// Window type of a question: Yes/No, with Cancel when asked for.
        /// </summary>
        public static WindowType QuestionType(bool withCancel)
        {
            return withCancel ? WindowType.YesNoCancel : WindowType.YesNo;
        }

        /// <summary>
        /// Caption of a button: the custom text where one is given, else the default.
        /// </summary>
        public static string Caption(ResponseEnum button, string yesText, string noText, string closeText)
        {
            switch (button)
            {
                case ResponseEnum.Yes: return string.IsNullOrEmpty(yesText) ? "Tak" : yesText;
                case ResponseEnum.No: return string.IsNullOrEmpty(noText) ? "Nie" : noText;
                case ResponseEnum.Cancel: return string.IsNullOrEmpty(closeText) ? "Anuluj" : closeText;
                default: return "OK";
            }
        }

        /// <summary>
        /// Title of a window whose caller gave none.
        /// </summary>
        public static string DefaultTitle(WindowType windowType)
        {
            switch (windowType)
            {
                case WindowType.Error: return "Błąd";
                case WindowType.Warning: return "Ostrzeżenie";
                case WindowType.YesNo:
                case WindowType.YesNoCancel: return "Pytanie";
                default: return "Informacja";
            }
        }
    }
}
