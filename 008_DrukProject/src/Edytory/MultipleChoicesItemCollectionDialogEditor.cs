/*
 * Property grid editor for lists of MyItemMultipleChoice. It opens
 * MultipleChoicesItemCollectionDialog on the property's value. After the dialog is confirmed, it
 * assigns the dialog's Collection to every selected TextBox control. Unlike
 * ItemCollectionDialogEditor, it sets no inline template.
 */
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls.WpfPropertyGrid;

namespace DrukProject.Edytory
{
    public class MultipleChoicesItemCollectionDialogEditor : PropertyEditor
    {
        public override void ShowDialog(PropertyItemValue propertyValue, IInputElement commandSource)
        {
            if (propertyValue != null && !propertyValue.ParentProperty.IsReadOnly)
            {
                // A value of any other type becomes null, and the dialog then starts from an empty
                // list.
                MultipleChoicesItemCollectionDialog collectionDialog = new MultipleChoicesItemCollectionDialog(propertyValue.Value as List<DrukProject.Kontrolki.MyItemMultipleChoice>);
                bool? result = collectionDialog.ShowDialog();
                // True only after a successful save in the dialog.
                if (result == true)
                {
                    PropertyGrid grid = commandSource as PropertyGrid;
                    if (grid != null)
                    {
                        object[] kontrolkas = (object[])grid.SelectedObjects;
                        for (int i = 0; i < kontrolkas.Length; i++)
                        {
                            Kontrolka kontrolka = kontrolkas[i] as Kontrolka;
                            // Only TextBox controls take multiple-choice items; any other selected
                            // control is left unchanged.
                            if (kontrolka.Rodzaj == DrukProject.Enums.RodzajKontrolki.TextBox)
                            {
                                kontrolka.MultipleChoiceItemsSource = collectionDialog.Collection;
                                continue;
                            }                            
                        }
                    }
                }
            }
        }
    }
}
