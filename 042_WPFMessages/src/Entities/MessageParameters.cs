using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using WPFMessages.Enums;

namespace WPFMessages.Entities
{
    /// <summary>
    /// Everything a MessageWindow shows and does. The window reads AllowToClose at the moment
    /// it is asked to close, so an action may change it while the window is open.
    /// </summary>
    public class MessageParameters
    {
        public Window OwnerWindow { get; set; }

        public string Title { get; set; }

        public WindowType WindowType { get; set; }

        public UIElement MessageContent { get; set; }

        /// <summary>Shown folded, below the content.</summary>
        public UIElement MessageDetails { get; set; }

        /// <summary>Shown below the content, above the buttons (e.g. the question itself).</summary>
        public UIElement AdditionalMessage { get; set; }

        /// <summary>Run once when the window has been shown.</summary>
        public Action ActionToPerform { get; set; }

        public bool AllowToClose { get; set; } = true;

        public bool AutoScrollMessageField { get; set; }

        public bool AutoScrollMessageDetails { get; set; }

        public bool ShowCloseButton { get; set; } = true;

        public bool ShowButtonsPanel { get; set; } = true;

        /// <summary>Width of the window; 0 sizes it to its content.</summary>
        public double WindowWidth { get; set; }

        /// <summary>Height above which the content scrolls; 0 for no limit.</summary>
        public double MaxMessageHeight { get; set; }

        public string YesButtonCustomText { get; set; }

        public string NoButtonCustomText { get; set; }

        public string CloseButtonCustomText { get; set; }

        public WindowStartupLocation MessageStartupLocation { get; set; } = WindowStartupLocation.CenterOwner;

        /// <summary>The window can be moved by dragging its content.</summary>
        public bool IsDraggable { get; set; }

        public UIElement WindowHeaderLeftAdditionalContent { get; set; }

        public UIElement WindowFooterAdditionalContent { get; set; }

        public bool ShowRemindMeLater { get; set; }

        public bool CheckRemindMeLater { get; set; }

        /// <summary>Buttons of the caller, shown before the answer buttons.</summary>
        public List<Button> AdditionalButtons { get; } = new List<Button>();

        public void AddButton(Button button)
        {
            AdditionalButtons.Add(button);
        }
    }
}
