using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Linq;

namespace DrukProject.Property
{
    /// <summary>
    /// Groups toggle buttons by a string name so that checking one unchecks every other registered
    /// button whose group name matches.
    /// </summary>
    public class ToggleExtension : DependencyObject
    {
        /// <summary>
        /// Static registry shared by all windows; a button stays referenced here until it is
        /// removed or the whole registry is cleared.
        /// </summary>
        private static Dictionary<ToggleButton, string> _addedCheckBoxes = new Dictionary<ToggleButton, string>();

        // Using a DependencyProperty as the backing store for GroupName.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty GroupNameProperty =
            DependencyProperty.RegisterAttached("GroupName", typeof(string), typeof(ToggleExtension),
            new UIPropertyMetadata(null, (sender, e) =>
            {
                var checkBox = sender as ToggleButton;
                // Removing first keeps each button in the registry at most once, so reassigning
                // the group cannot make the Add below throw on a duplicate key.
                RemoveCheckboxFromGrouping(checkBox);

                var groupName = e.NewValue as string;
                if (groupName != null)
                {
                    _addedCheckBoxes.Add(checkBox, groupName);
                    checkBox.Checked += WszystkieDT;
                }
            }));

        /// <summary>
        /// The stored group name is the two parts joined, e.g. "A" and "1" give "A1", so buttons
        /// match only when both parts match.
        /// </summary>
        public static void SetGroupName(ToggleButton element, string nazwaGrupy, string nazwaPodgrupy)
        {
            element.SetValue(GroupNameProperty, nazwaGrupy + nazwaPodgrupy);
        }


        public static string GetGroupName(ToggleButton element)
        {
            return element.GetValue(GroupNameProperty).ToString();
        }

        // This is the handler for the Checked event.
        // First we find the toggle button that has been 'checked'.
        // Then we look up by checkbox / grouping combination to find
        // other checkboxes that have been put in the same
        // group. Each checkBox we find gets unchecked.
        private static void WszystkieDT(object sender, RoutedEventArgs e)
        {
            var source = e.OriginalSource as ToggleButton;

            foreach (KeyValuePair<ToggleButton, string> keyValuePair in _addedCheckBoxes)
            {
                // The group is read from the source's attached value, not from the registry, so
                // both sides compare the same joined string.
                if (keyValuePair.Value == GetGroupName(source))
                {
                    // Buttons are told apart by reference, so only the checked button itself
                    // is skipped.
                    if (ReferenceEquals(keyValuePair.Key, source)) continue;
                    
                    keyValuePair.Key.IsChecked = false;
                }
            }
        }

        public static void WyczyscWszystko()
        {
            var wszystkieToggle = _addedCheckBoxes.Keys;
            if (wszystkieToggle.Any())
                wszystkieToggle.ToList().ForEach(t=> RemoveCheckboxFromGrouping(t));
        }

        public static void RemoveCheckboxFromGrouping(ToggleButton checkBox)
        {
            _addedCheckBoxes.Remove(checkBox);
            checkBox.Checked -= WszystkieDT;
        }
    }
}
