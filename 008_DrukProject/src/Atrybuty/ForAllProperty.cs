/*
 * Attribute carrying one read-only flag, set through its constructor and true when no argument is
 * given.
 */
using System;

namespace DrukProject.Atrybuty
{
    public class ForAllProperty : Attribute
    {
        private readonly bool _isForAll;

        public bool IsForAll
        {
            get { return _isForAll; }
        }

        public ForAllProperty(bool isForAll = true)
        {
            _isForAll = isForAll;
        }
    }
}
