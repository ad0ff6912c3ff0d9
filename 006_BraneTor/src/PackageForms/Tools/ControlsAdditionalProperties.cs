/*
 * Registers an attached bool property, IsInRenamingMode, that any WPF UIElement can carry, with a
 * default of false. The static GetIsInRenamingMode and SetIsInRenamingMode methods follow the WPF
 * attached-property naming pattern, which lets XAML and bindings reach the value.
 */
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Controls;

namespace BraneTor.PackageForms.Tools
{
    public abstract class ControlsAdditionalProperties
    {
        public static readonly DependencyProperty IsInRenamingModeProperty = DependencyProperty.RegisterAttached("IsInRenamingMode", typeof(bool), typeof(ControlsAdditionalProperties), new PropertyMetadata(false));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetIsInRenamingMode(UIElement control, bool value)
        {
            control.SetValue(IsInRenamingModeProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetIsInRenamingMode(UIElement control)
        {
            // The stored value is always a bool, because the property is registered as bool.
            // ToString therefore yields "True" or "False", which bool.Parse accepts. A null
            // control throws here, just as it does in the setter.
            return bool.Parse(control.GetValue(IsInRenamingModeProperty).ToString());
        }
    }
}
