/*
 * Marks classes, structs or properties, possibly several times on one target, with a Readonly flag
 * that defaults to false.
 */
using System;


namespace DrukProject.Atrybuty
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public partial class BaseProperty : Attribute
    {
        public bool Readonly { get; set; }

        public BaseProperty(bool IsReadonly = false)
        {
            this.Readonly = IsReadonly;
        }
    }
}
