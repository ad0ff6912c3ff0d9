/*
 * Code-behind that forwards a routed event from the XAML view to subscribers of
 * ViewMessageDetailsButtonClick, passing the original sender but replacing the arguments with
 * EventArgs.Empty.
 */
using System;

namespace BraneTor.Messages.FormsUpToDateOrNonExistent.Views
{
    public partial class FormsUpToDateOrNonExistentMessageView 
    {
        public event EventHandler ViewMessageDetailsButtonClick = delegate { };

        public FormsUpToDateOrNonExistentMessageView()
        {
            InitializeComponent();
        }

        private void OpenMessageDetails(object sender, System.Windows.RoutedEventArgs e)
        {
            // Copying to a local keeps the null check and the call on the same delegate, even if
            // handlers are added or removed between them.
            var eventHandler = ViewMessageDetailsButtonClick;

            if (eventHandler == null) return;

            eventHandler(sender, EventArgs.Empty);
        }
    }
}
