using System;
using System.Windows;
using System.Windows.Controls;

namespace BraneTor.Kontrolki
{
    /// <summary>
    /// A whole-number field (port, timeout, margins, copies): the text is read as Value, kept within
    /// Minimum and Maximum; an empty field gives no value.
    /// </summary>
    public class IntegerUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(int?), typeof(IntegerUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(int), typeof(IntegerUpDown), new PropertyMetadata(int.MinValue));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(int), typeof(IntegerUpDown), new PropertyMetadata(int.MaxValue));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(nameof(ValueChanged), RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<object>), typeof(IntegerUpDown));

        public int? Value
        {
            get { return (int?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public int Minimum
        {
            get { return (int)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public int Maximum
        {
            get { return (int)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            int liczba;
            // Empty or non-numeric text gives null. A number outside the range is clamped: "500"
            // with Maximum 100 gives 100.
            int? nowa = int.TryParse(Text, out liczba) ? Math.Max(Minimum, Math.Min(Maximum, liczba)) : (int?)null;
            // Value is set only when it differs, which stops OnValueChanged from writing the text
            // back while the user types. If Value is already 100, typing "500" leaves the text as
            // "500".
            if (nowa != Value)
                Value = nowa;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var pole = (IntegerUpDown)d;
            string tekst = e.NewValue == null ? string.Empty : e.NewValue.ToString();
            // Text that equals the value apart from surrounding spaces is left as typed. A null
            // value clears the field.
            if (pole.Text != tekst && !(e.NewValue != null && pole.Text.Trim() == tekst))
                pole.Text = tekst;
            // Raised on every Value change, whether it came from typing or from a binding.
            pole.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }
    }
}
