/*
 * Read-only flag on an attribute, backed by a field fixed at construction.
 */
using System;

namespace DrukProject.Atrybuty
{
    public partial class BaseProperty : Attribute
    {
        private readonly bool _isBase;

        public bool IsBase
        {
            get { return _isBase; }
        }
    }
}
