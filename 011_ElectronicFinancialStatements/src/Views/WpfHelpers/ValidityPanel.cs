using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ElectronicFinancialStatements.Views.WpfHelpers
{
    /// <summary>
    /// The frame around an item of a step that the user can work with: shows its content as given.
    /// </summary>
    public class AvailablePanelContent : ContentControl
    {
    }

    /// <summary>
    /// One line for a file of a step: a mark telling whether the file is valid, and its path on a
    /// button that runs ButtonCommand (opening the file).
    /// </summary>
    public class ValidityPanel : StackPanel
    {
        public static readonly DependencyProperty PathTextWithAdditionalIconProperty =
            DependencyProperty.Register(nameof(PathTextWithAdditionalIcon), typeof(string), typeof(ValidityPanel), new PropertyMetadata(null, Update));

        public static readonly DependencyProperty IsValidProperty =
            DependencyProperty.Register(nameof(IsValid), typeof(bool), typeof(ValidityPanel), new PropertyMetadata(false, Update));

        public static readonly DependencyProperty ButtonCommandProperty =
            DependencyProperty.Register(nameof(ButtonCommand), typeof(ICommand), typeof(ValidityPanel), new PropertyMetadata(null, Update));

        private readonly TextBlock _mark = new TextBlock { Margin = new Thickness(0, 0, 8, 0), VerticalAlignment = VerticalAlignment.Center };
        private readonly Button _button = new Button();

        public ValidityPanel()
        {
            Orientation = Orientation.Horizontal;
            Children.Add(_mark);
            Children.Add(_button);
            Update(this, default(DependencyPropertyChangedEventArgs));
        }

        public string PathTextWithAdditionalIcon
        {
            get { return (string)GetValue(PathTextWithAdditionalIconProperty); }
            set { SetValue(PathTextWithAdditionalIconProperty, value); }
        }

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        public ICommand ButtonCommand
        {
            get { return (ICommand)GetValue(ButtonCommandProperty); }
            set { SetValue(ButtonCommandProperty, value); }
        }

        private static void Update(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var panel = (ValidityPanel)sender;
            panel._mark.Text = panel.IsValid ? "\u2714" : "\u2718";
            panel._button.Content = panel.PathTextWithAdditionalIcon;
            panel._button.Command = panel.ButtonCommand;
        }
    }
}
