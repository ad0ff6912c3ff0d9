// Stand-in for the WPF PropertyGrid (WPG) library, not served by any registry: only the members the parts call.
using System;
using System.Windows;
using System.Windows.Controls;

namespace System.Windows.Controls.WpfPropertyGrid
{
    /// <summary>Order of a property in the grid.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class PropertyOrderAttribute : Attribute
    {
        public PropertyOrderAttribute(int order)
        {
            Order = order;
        }

        public int Order { get; }
    }

    /// <summary>Editor used by the grid for a property.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = false)]
    public sealed class PropertyEditorAttribute : Attribute
    {
        public PropertyEditorAttribute(Type editorType)
        {
            EditorType = editorType;
        }

        public Type EditorType { get; }
    }

    /// <summary>A property shown by the grid.</summary>
    public class PropertyItem
    {
        public PropertyItem(bool isReadOnly)
        {
            IsReadOnly = isReadOnly;
        }

        public bool IsReadOnly { get; }
    }

    /// <summary>The value of a property shown by the grid.</summary>
    public class PropertyItemValue
    {
        public PropertyItemValue(PropertyItem parentProperty, object value)
        {
            ParentProperty = parentProperty;
            Value = value;
        }

        public PropertyItem ParentProperty { get; }

        public object Value { get; set; }

        public string StringValue
        {
            get { return Value == null ? string.Empty : Value.ToString(); }
            set { Value = value; }
        }
    }

    /// <summary>Base of the grid's property editors.</summary>
    public abstract class PropertyEditor
    {
        public object InlineTemplate { get; set; }

        public virtual void ShowDialog(PropertyItemValue propertyValue, IInputElement commandSource)
        {
        }
    }

    /// <summary>The grid control.</summary>
    public class PropertyGrid : Control
    {
        public object SelectedObjects { get; set; }
    }
}
