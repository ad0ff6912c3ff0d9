/*
 * Four attached WPF properties, each declared in its own DependencyObject subclass. Each is
 * registered under a name taken from a lambda that selects a member of PoleDeklaracji or
 * Kontrolka, and has a default value. Each class pairs an instance wrapper over GetValue/SetValue
 * with static setters (and getters for three) that read or write the same property on a given
 * element.
 */
using System.Windows;
using System.Windows.Controls;

namespace DrukProject.Property
{
    public class FormatWartosciExtension : DependencyObject
    {
        #region FormatWartosci (string)
        /// <summary>
        /// The default of string.Empty means an element on which nothing was set reads back as ""
        /// rather than null.
        /// </summary>
        public static readonly DependencyProperty FormatWartosciProperty = DependencyProperty.RegisterAttached(
           ClassExtensionProject.MembersOf<PoleDeklaracji>.GetName(x => x.FormatWartosci), typeof(string), typeof(FormatWartosciExtension),
           new PropertyMetadata(string.Empty));

        public string FormatWartosci
        {
            get
            {
                var result = GetValue(FormatWartosciProperty);
                // A null stored through the setter comes back as an empty string here.
                return result != null ? result.ToString() : string.Empty;
            }
            set { SetValue(FormatWartosciProperty, value); }
        }

        public static void SetFormatWartosci(Control element, string value)
        {
            element.SetValue(FormatWartosciProperty, value);
        }

        public static string GetFormatWartosci(Control element)
        {
            var result = element.GetValue(FormatWartosciProperty);
            return result != null ? result.ToString() : string.Empty;
        }

        #endregion
    }

    public class DisplayAsReadOnlyExtension : DependencyObject
    {
        #region DisplayAsReadOnly (bool)

        /// <summary>
        /// The default is false, so unset elements count as not read-only.
        /// </summary>
        public static readonly DependencyProperty DisplayAsReadOnlyProperty =
            DependencyProperty.RegisterAttached(ClassExtensionProject.MembersOf<PoleDeklaracji>.GetName(x => x.DisplayAsReadOnly),
            typeof(bool), typeof(DisplayAsReadOnlyExtension), new PropertyMetadata(false));

        public bool DisplayAsReadOnly
        {
            get
            {
                var result = GetValue(DisplayAsReadOnlyProperty);
                // The stored bool turns into the text "True" or "False", which bool.Parse accepts;
                // null or empty text gives false without parsing.
                return result != null && !string.IsNullOrEmpty(result.ToString()) ? bool.Parse(result.ToString()) : false;
            }
            set { SetValue(DisplayAsReadOnlyProperty, value); }
        }

        public static void SetDisplayAsReadOnly(Control element, bool value)
        {
            // A null element is ignored without error.
            if (element != null)
            {
                element.SetValue(DisplayAsReadOnlyProperty, value);
            }
        }

        public static bool GetDisplayAsReadOnly(Control element)
        {
            // A null element reads as false; otherwise the stored bool goes through its text form
            // and back, so true stays true.
            return element != null && bool.Parse(element.GetValue(DisplayAsReadOnlyProperty).ToString());
        }
        #endregion
    }

    public class PoleDeklaracjiExtension : DependencyObject
    {
        #region PoleDeklaracji (string)
        /// <summary>
        /// The name comes from a member of Kontrolka, while the other three properties take theirs
        /// from PoleDeklaracji; the default is an empty string.
        /// </summary>
        public static readonly DependencyProperty PoleDeklaracjiProperty = DependencyProperty.RegisterAttached(
            ClassExtensionProject.MembersOf<Kontrolka>.GetName(x => x.PoleDeklaracji),
            typeof(string),
            typeof(PoleDeklaracjiExtension),
           new PropertyMetadata(string.Empty));

        public string PoleDeklaracji
        {
            get { return GetValue(PoleDeklaracjiProperty).ToString(); }
            set { SetValue(PoleDeklaracjiProperty, value); }
        }

        /// <summary>
        /// Takes any UIElement, which is broader than the Control parameter of the other static
        /// setters.
        /// </summary>
        public static void SetPoleDeklaracji(UIElement element, string value)
        {
            element.SetValue(PoleDeklaracjiProperty, value);
        }
        #endregion
    }

    public class PromptTextExtension : DependencyObject
    {
        #region PromptText (string)
        public static readonly DependencyProperty PromptTextProperty = DependencyProperty.RegisterAttached(
           ClassExtensionProject.MembersOf<PoleDeklaracji>.GetName(x => x.PromptText), typeof(string), typeof(PromptTextExtension),
           new PropertyMetadata(string.Empty));

        public string PromptText
        {
            get
            {
                var result = GetValue(PromptTextProperty);
                // Both null and empty values come back as string.Empty.
                return result != null && !string.IsNullOrEmpty(result.ToString()) ? result.ToString() : string.Empty;
            }
            set { SetValue(PromptTextProperty, value); }
        }

        public static void SetPromptText(Control element, string value)
        {
            element.SetValue(PromptTextProperty, value);
        }

        public static string GetPromptText(Control element)
        {
            // An element with no value set returns the registered default, an empty string.
            return element.GetValue(PromptTextProperty).ToString();
        }
        #endregion
    }
}
