using System.Windows;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WPFMessages.Helpers;
using WPFMessages.Windows;

namespace WPFMessages
{
    /// <summary>
    /// Shows a message of the given type and waits for the answer.
    /// </summary>
    internal static class MessageDialog
    {
        internal static Response Show(WindowType windowType, string message, string details, Window owner,
            bool showCloseButton = false, string noButtonText = null)
        {
            var parameters = new MessageParameters
            {
                WindowType = windowType,
                OwnerWindow = owner,
                MessageContent = MessageCore.GenerateTextBlock(message),
                MessageDetails = string.IsNullOrEmpty(details) ? null : MessageCore.GenerateTextBlock(details, true),
                ShowCloseButton = showCloseButton,
                NoButtonCustomText = noButtonText,
                WindowWidth = 450
            };
            var window = new MessageWindow(parameters);
            window.ShowDialog();
            return window.Response;
        }
    }

    public static class Error
    {
        public static Response Show(string message, Window owner = null)
        {
            return MessageDialog.Show(WindowType.Error, message, null, owner);
        }

        public static Response Show(string message, string details, Window owner = null)
        {
            return MessageDialog.Show(WindowType.Error, message, details, owner);
        }
    }

    public static class Information
    {
        public static Response Show(string message, Window owner = null)
        {
            return MessageDialog.Show(WindowType.Information, message, null, owner);
        }

        public static Response Show(string message, string details, Window owner = null)
        {
            return MessageDialog.Show(WindowType.Information, message, details, owner);
        }
    }

    public static class Warning
    {
        public static Response Show(string message, Window owner = null)
        {
            return MessageDialog.Show(WindowType.Warning, message, null, owner);
        }

        public static Response Show(string message, string details, Window owner = null)
        {
            return MessageDialog.Show(WindowType.Warning, message, details, owner);
        }
    }

    public static class Question
    {
        public static Response Show(string question, Window owner = null)
        {
            return Show(question, false, null, owner);
        }

        public static Response Show(string question, bool withCancel, Window owner = null)
        {
            return Show(question, withCancel, null, owner);
        }

        /// <param name="noButtonText">Caption of the No button; empty for the default.</param>
        public static Response Show(string question, bool withCancel, string noButtonText, Window owner)
        {
            return MessageDialog.Show(MessageButtons.QuestionType(withCancel), question, null, owner, false, noButtonText);
        }
    }
}
