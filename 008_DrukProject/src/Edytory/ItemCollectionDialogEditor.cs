/*
 * Property grid editor for lists of MyItemStringDecimal. It opens ItemCollectionDialog on the
 * property's current value. Only if the dialog is confirmed does it give the resulting Kolekcja to
 * every selected ComboBox or ListBox control in the grid.
 */
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls.WpfPropertyGrid;

namespace DrukProject.Edytory
{
    public class ItemCollectionDialogEditor : PropertyEditor
    {
        public ItemCollectionDialogEditor()
        {
            // Sets the inline cell template to the resource found under the shared key from
            // EditorKeys.
            this.InlineTemplate = EditorKeys.ItemCollectionEditorKey;
        }
        public override void ShowDialog(PropertyItemValue propertyValue, IInputElement commandSource)
        {
            // Null values and read-only properties get no dialog at all.
            if (propertyValue != null && !propertyValue.ParentProperty.IsReadOnly)
            {
                // A value that is not this list type reaches the dialog as null through the as
                // cast.
                ItemCollectionDialog collectionDialog = new ItemCollectionDialog(propertyValue.Value as List<DrukProject.Kontrolki.MyItemStringDecimal>);
                bool? result = collectionDialog.ShowDialog();
                // A dialog that is cancelled or closed gives false or null here, so nothing is
                // assigned.
                if (result == true)
                {
                    PropertyGrid grid = commandSource as PropertyGrid;
                    if (grid != null)
                    {
                        // Every selected control of a matching kind receives the same Kolekcja
                        // object; controls of other kinds are left unchanged.
                        object[] kontrolkas = (object[])grid.SelectedObjects;
                        for (int i = 0; i < kontrolkas.Length; i++)
                        {
                            Kontrolka kontrolka = kontrolkas[i] as Kontrolka;
                            if (kontrolka.Rodzaj == DrukProject.Enums.RodzajKontrolki.ComboBox || kontrolka.Rodzaj == DrukProject.Enums.RodzajKontrolki.ListBox)
                            {
                                kontrolka.ItemsSource = collectionDialog.Kolekcja;
                                continue;
                            }                            
                        }
                    }
                }
            }
        }
    }
}
