using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace DrukProject.Property
{
    public class CheckBoxLikeRadioButtonExtensions : DependencyObject
    {
        /// <summary>
        /// Maps every registered box to its group key. It is static, so it is shared by all windows
        /// and holds each box until it is removed or WyczyscWszystko runs.
        /// </summary>
        static Dictionary<ToggleButton, string> checkBoxes;

        #region Rejestracja właściwości

        /// <summary>
        /// Przekazania ciągu znakóww składającego się z nazwa grupy + nazwa podgrupy.
        /// </summary>
        public static readonly DependencyProperty GroupNameProperty =
            DependencyProperty.RegisterAttached(
                "GroupName",
                typeof(string),
                typeof(CheckBoxLikeRadioButtonExtensions),
                 new PropertyMetadata("", GrupNamePropertyChanged));

        public static void SetGroupName(
            ToggleButton element, string nazwaGrupy, string nazwaPodgrupy)
        {
            // The two parts are simply joined, so "A" + "1" and "A1" + "" give the same key "A1"
            // and land in one group.
            element.SetValue(GroupNameProperty, nazwaGrupy + nazwaPodgrupy);
        }
        #endregion
        #region Getter Dekoracji

        public static string GetGroupName(ToggleButton element)
        {
            // The default value is an empty string, so a box with no group still returns a string
            // here.
            return element.GetValue(GroupNameProperty).ToString();
        }
        #endregion
        #region Obsługa zmian wartości przekazywanej do właiwości
        static private void GrupNamePropertyChanged(
            DependencyObject e, DependencyPropertyChangedEventArgs g)
        {
            //Tylko dla przycisków
            ToggleButton checkBox = e as ToggleButton;
            

            if (checkBox != null)
            {
                string oldValue = g.NewValue.ToString();
                string newValue = g.OldValue.ToString();

                // Jeżeli wartość pozostała nie zmieniona
                // to nie ma sensu poniższy kod zaimplementować
                // Ułatwia to również uniknięcie wielokrotnego subskrybowania
                // zdarzenia Check.
                if (newValue != oldValue)
                {
                    // Removing first keeps the handlers from being attached twice and stops
                    // Dictionary.Add from throwing on a box that is already registered.
                    RemoveCheckboxFromGrouping(checkBox);
                    checkBoxes.Add(checkBox, g.NewValue.ToString());
                    checkBox.Checked += OnCheckBoxChecked;
                    checkBox.Unchecked += OnCheckBoxToggle;
                }
            }
        }
        #endregion


        #region Helpers
        public static void RemoveCheckboxFromGrouping(ToggleButton checkBox)
        {
            checkBoxes.Remove(checkBox);
            checkBox.Checked -= OnCheckBoxChecked;
            checkBox.Unchecked -= OnCheckBoxToggle;
        }

        /// <summary>
        /// Dodane coby dało się wyczyścić wszystkie obiekty i tym samym wszystkie grupy.
        /// </summary>
        public static void WyczyscWszystko()
        {
            var keys = checkBoxes.Keys;
            if (keys.Any())
            {
                // ToList copies the keys first, because RemoveCheckboxFromGrouping removes entries
                // from the dictionary and changing it while enumerating its live Keys collection
                // would throw.
                keys.ToList().ForEach(x => RemoveCheckboxFromGrouping(x));
            }
        }
        #endregion
        static void OnCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            var checkBox = e.OriginalSource as ToggleButton;
            string groupName = GetGroupName(checkBox);

            foreach (var group in checkBoxes)
            {
                // Boxes are told apart here by reference, not by Name.
                if (group.Key != checkBox)
                {
                    if (group.Value == groupName)
                    {
                        // Clearing a box raises its Unchecked event, so OnCheckBoxToggle runs for
                        // it from inside this loop.
                        group.Key.IsChecked = false;
                    }
                }
            }
        }

        static void OnCheckBoxToggle(object sender, RoutedEventArgs e)
        {
            var checkBoxesInSameGroup =
                checkBoxes
                .Where(x => x.Value == GetGroupName(e.OriginalSource as ToggleButton))
                .Select(x => x.Key);

            bool anyChecked = false;
            if (checkBoxesInSameGroup.Any())
            {
                foreach (var grpCheckBox in checkBoxesInSameGroup)
                {
                    if (grpCheckBox.IsChecked == true)
                    {
                        anyChecked = true;
                        break;
                    }
                }
            }

            // if none of the checkboxes in the group are checked, checked this
            // checkbox - should avoid accidentally unchecking
            if (!anyChecked)
            {
                var checkBox = e.OriginalSource as ToggleButton;
                // Setting the box back to checked raises Checked again, so OnCheckBoxChecked runs
                // for it. This is how the last ticked box in a group cannot be cleared.
                checkBox.IsChecked = true;
                return;
            }

            // Rozpoczęcie przeszukiwania wszystkich zarejestrowanych checkboxów
            // oraz przypisanych im grup. Jeżeli grupa w zmiennej statycznej
            // jest taka sama jak grupa właściwości danego checkboxa to wówczas
            // dany checkbox nie zostanie odznaczony. Cała reszta zostanie odznaczona.
            foreach (var group in checkBoxes)
            {
                if (group.Key.Name != ((FrameworkElement)e.OriginalSource).Name)
                {
                    if (group.Value == GetGroupName(e.OriginalSource as ToggleButton))
                    {
                        group.Key.IsChecked = false;
                    }
                }
            }
        }
        /// <summary>
        /// The dictionary is created before any GroupName change can reach GrupNamePropertyChanged.
        /// </summary>
        static CheckBoxLikeRadioButtonExtensions()
        {
            checkBoxes = new Dictionary<ToggleButton, string>();
        }
    }
}
