/*
 * Expandable object converter that returns the base property list sorted with the collection's
 * default sort, so expanded properties appear in that order.
 */
using System.ComponentModel;
using System;

namespace KonwerteryProject
{
    public class MyExpandableObjectConverter : ExpandableObjectConverter
    {            
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object value, Attribute[] attributes)
        {
            return base.GetProperties(context, value, attributes).Sort();
        }
    }
}
