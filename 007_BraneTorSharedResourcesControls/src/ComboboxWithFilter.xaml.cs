/*
 * A ComboBox whose drop-down template holds a filter text box ("DropDownFilterTextBox"), a scroll
 * viewer and a text block ("textBlockSavedValue") that shows the chosen item. Loaded attaches a
 * TextChanged handler to the filter box, and each text change installs a predicate on Items that
 * keeps only DictionaryValue rows matching the typed text. Closing the drop-down empties the
 * filter box and the selectedValue field. SelectionChanged copies the selected item's user value
 * or value into the text block, or, for a selection that is not a DictionaryValue, marks the event
 * handled and writes selectedValue back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BraneTorSharedResources.Controls
{
    public partial class ComboBoxWithFilter : ComboBox
    {
        /// <summary>
        /// Written back to SelectedValue when a selection is not a DictionaryValue; closing the
        /// drop-down resets it to null.
        /// </summary>
        object selectedValue;
        /// <summary>
        /// When true, the filter also matches the search text against each item's Key.
        /// </summary>
        public bool FilterSearchInKey { get; set; }

        public ComboBoxWithFilter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Scrolls the list back to the top on opening, but only while nothing is selected.
        /// </summary>
        protected void ComboBox_DropDownOpened(object sender, EventArgs e)
        {
            if (sender != null && this.SelectedItem == null && sender is ComboBox)
            {
                ComboBox comboBox = (ComboBox)sender;
                // Applying the template first lets FindName locate the template part even before
                // the control has been rendered.
                comboBox.ApplyTemplate();
                ScrollViewer scrollViwer = comboBox.Template.FindName("DropDownScrollViewer", comboBox) as ScrollViewer;
                if (scrollViwer != null)
                {
                    scrollViwer.ScrollToHome();
                }
            }
        }

        protected void ComboBox_DropDownClosed(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            if (comboBox != null)
            {
                TextBox textBox = comboBox.Template.FindName("DropDownFilterTextBox", comboBox) as TextBox;
                if (textBox != null)
                {
                    // Setting the text to empty raises TextChanged, so the filter runs again with
                    // an empty search and every DictionaryValue row shows.
                    textBox.Text = string.Empty;
                    selectedValue = null;
                }
            }
        }

        /// <summary>
        /// By Loaded the template has been applied, so the filter box inside it can be found and
        /// hooked.
        /// </summary>
        protected void ComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboBoxWydziel = (ComboBox)sender;
            if (comboBoxWydziel != null)
            {
                TextBox textBox = comboBoxWydziel.Template.FindName("DropDownFilterTextBox", comboBoxWydziel) as TextBox;
                if (textBox != null)
                {
                    textBox.TextChanged += DropDownFilterTextBox_TextChanged;
                }        
            }        
        }

        /// <summary>
        /// The predicate reads searchTextBox.Text each time it runs, not when it is created, so it
        /// always filters by the current text. Rows that are not DictionaryValue are hidden.
        /// </summary>
        protected void DropDownFilterTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox searchTextBox = (TextBox)sender;
            if (searchTextBox != null)
            {
                ComboBox comboBoxWydziel = ((TextBox)sender).TemplatedParent as ComboBox;
                if (comboBoxWydziel != null)
                {
                    ItemCollection coll = comboBoxWydziel.Items;
                    coll.Filter += delegate(object row)
                    {
                        BazaKontrahentowProject.Entities.DictionaryValue dicVal = row as BazaKontrahentowProject.Entities.DictionaryValue;
                        if (dicVal != null)
                        {
                            if (dicVal.Value == null)
                            {
                                // Rows with a null Value show only while the search text is blank
                                // or whitespace.
                                if (searchTextBox.Text.Trim() == string.Empty)
                                    return true;
                                else
                                    return false;
                            }
                            else
                            {
                                // Lowercasing both sides makes the match case-insensitive: the
                                // search "ab" keeps a row whose Value is "Abc".
                                string wartoscFiltrowana = searchTextBox.Text.ToLower();
                                // A row is kept if the text occurs in Value, in UserValue when
                                // that is set, or in Key when FilterSearchInKey is true.
                                if (dicVal.Value.ToString().ToLower().Contains(wartoscFiltrowana) || (dicVal.UserValue != null && dicVal.UserValue.ToString().ToLower().Contains(wartoscFiltrowana)) || (FilterSearchInKey == true && dicVal.Key.ToLower().Contains(wartoscFiltrowana)))
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        return false;
                    };
                }
            }
        }

        /// <summary>
        /// While the pointer is not over the list and the filter is empty, a key press moves
        /// keyboard focus to the filter box.
        /// </summary>
        void ComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            ComboBox comboBoxWydziel = (ComboBox)sender;
            if (comboBoxWydziel != null)
            {
                ScrollViewer dropDownScrollViewer = comboBoxWydziel.Template.FindName("DropDownScrollViewer", comboBoxWydziel) as ScrollViewer;
                if (dropDownScrollViewer != null)
                {
                    if (!dropDownScrollViewer.IsMouseOver)
                    {
                        TextBox dropDownFilterTextBox = comboBoxWydziel.Template.FindName("DropDownFilterTextBox", comboBoxWydziel) as TextBox;
                        if (dropDownFilterTextBox != null)
                        {
                            if (dropDownFilterTextBox.Text == string.Empty)
                            {
                                dropDownFilterTextBox.Focus();
                            }
                        }
                    }
                }
            }
        }

        private void DropDownFilterTextBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Marking the event handled stops it routing up from the filter box to the ComboBox's
            // own handlers.
            e.Handled = true;
        }

        private void DropDownFilterTextBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void DropDownFilterTextBox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        //Zmiana zaznaczenia z poziomu kodu - bez przy wywolaniu comboValue_SelectionChanged
        public void SetSelectedText(string text)
        {
            // Writes the text straight into the template's text block without touching
            // SelectedItem, so no selection handler runs.
            ComboBox comboBox = this;
            comboBox.ApplyTemplate();
            TextBlock textBlockCombo = comboBox.Template.FindName("textBlockSavedValue", comboBox) as TextBlock;
            if (textBlockCombo != null)
            {
                textBlockCombo.Text = text;
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            if (comboBox != null)
            {
                TextBlock textBlockCombo = comboBox.Template.FindName("textBlockSavedValue", comboBox) as TextBlock;
                if (textBlockCombo != null)
                {                 
                    BazaKontrahentowProject.Entities.DictionaryValue dicVal = comboBox.SelectedValue as BazaKontrahentowProject.Entities.DictionaryValue;
                    if (dicVal != null)
                    {
                        // UserValue wins over Value, and the shown text stays empty if both are
                        // empty. For example, UserValue "" and Value "X" shows "X".
                        string tempValue = string.Empty;

                        if (!string.IsNullOrEmpty(dicVal.UserValue))
                        {
                            tempValue = dicVal.UserValue;
                        }
                        else if(!string.IsNullOrEmpty(dicVal.Value))
                        {
                            tempValue = dicVal.Value;
                        }

                        textBlockCombo.Text = tempValue;
                    }
                    else
                    {
                        // Covers a null selection or a non-DictionaryValue item: the selection is
                        // set back to the stored selectedValue.
                        e.Handled = true;
                        comboBox.SelectedValue = selectedValue;
                    }                
                }
                else
                {
                    e.Handled = true;
                }            
            }                
        }
    }
}
