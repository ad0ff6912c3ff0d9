using System;
using System.Windows;
using System.Windows.Controls;

namespace BraneTorSumator.Views
{
    /// <summary>
    /// The narrow button the main window places beside a form's amount field: a click opens the summation tool for
    /// that field (SumatorShow with the form's id and the field).
    /// </summary>
    public class SumatorOpenerControl : UserControl
    {
        public SumatorOpenerControl()
        {
            var button = new Button { Content = "Σ", Padding = new Thickness(0), Focusable = false };
            button.Click += (s, e) => SumatorShow?.Invoke(FormId, ObiektParent);
            Content = button;
        }

        public Guid FormId { get; set; }

        public double Zoom { get; set; }

        public Control ObiektParent { get; set; }

        public Action<Guid, Control> SumatorShow { get; set; }
    }
}
