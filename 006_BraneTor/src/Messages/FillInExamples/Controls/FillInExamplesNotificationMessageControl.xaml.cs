/*
 * Code-behind for a dismissible notification. The XAML buttons call the two private handlers,
 * which raise ShowFillInExamples or CloseButtonClick with this control as sender. Closing also
 * collapses the control.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace BraneTor.Messages.FillInExamples.Controls
{
    public partial class FillInExamplesNotificationMessageControl : UserControl
    {
        public event EventHandler ShowFillInExamples;
        public event EventHandler CloseButtonClick;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FillInExamplesNotificationMessageControl()
        {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            // The handler list is copied to a local before the null check, so an unsubscribe in
            // between cannot cause a null call.
            var closeButtonClickInvocationList = this.CloseButtonClick;
            // The control hides itself first, even when nobody has subscribed to CloseButtonClick.
            this.Visibility = Visibility.Collapsed;
            if (closeButtonClickInvocationList != null)
            {
                closeButtonClickInvocationList(this, EventArgs.Empty);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnShowFillInExamplesClick(object sender, RoutedEventArgs e)
        {
            // Unlike closing, this leaves the notification visible.
            var showFillInExamplesInvocationList = this.ShowFillInExamples;
            if (showFillInExamplesInvocationList != null)
            {
                showFillInExamplesInvocationList(this, EventArgs.Empty);
            }
        }
    }
}
