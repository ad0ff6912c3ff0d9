/*
 * Exposes two WPF resource keys, created once in the static constructor from the EditorKeys type
 * and each property's own name. XAML and editors can use them to find matching templates;
 * ItemCollectionDialogEditor uses ItemCollectionEditorKey as its inline template.
 */
using System.Runtime.CompilerServices;

namespace DrukProject.Edytory
{
    public abstract class EditorKeys
    {
        private static System.Windows.ComponentResourceKey textDialogEditorKey;
        private static System.Windows.ComponentResourceKey itemCollectionEditorKey;

        public static System.Windows.ComponentResourceKey TextDialogEditorKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return textDialogEditorKey;
            }
        }
        public static System.Windows.ComponentResourceKey ItemCollectionEditorKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return itemCollectionEditorKey;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static EditorKeys()
        {
            // A ComponentResourceKey compares by type and id, so a resource declared with
            // EditorKeys and the same name resolves to this key.
            textDialogEditorKey = new System.Windows.ComponentResourceKey(typeof(EditorKeys), nameof (TextDialogEditorKey));
            itemCollectionEditorKey = new System.Windows.ComponentResourceKey(typeof (EditorKeys), nameof (ItemCollectionEditorKey));
        }
    }
}
