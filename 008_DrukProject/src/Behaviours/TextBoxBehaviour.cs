/*
 * Registers an attached boolean SelectAll whose change callback selects all the text of the text
 * box it is set on.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DrukProject.Behaviours
{
    public abstract class TextBoxBehaviour
    {
        public static readonly DependencyProperty SelectAllAttachedProperty =
            DependencyProperty.RegisterAttached("SelectAll", typeof (bool), typeof (TextBoxBehaviour),
                new UIPropertyMetadata(false, OnSelectAllChanged));

        public static bool GetSelectAll(TextBoxBase target)
        {
            return (bool) target.GetValue(SelectAllAttachedProperty);
        }

        public static void SetSelectAll(TextBoxBase target, bool value)
        {
            target.SetValue(SelectAllAttachedProperty, value);
        }

        /// <summary>
        /// Runs only when the value changes, in either direction, so setting the same value again
        /// selects nothing.
        /// </summary>
        private static void OnSelectAllChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TextBoxBase)d).SelectAll();
        }
    }
}
