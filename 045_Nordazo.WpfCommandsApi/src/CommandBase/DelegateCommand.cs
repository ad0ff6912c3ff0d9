using System;

namespace Nordazo.WpfCommandsApi.CommandBase
{
    /// <summary>
    /// Command built in a view model's constructor and kept in a property.
    /// </summary>
    public class DelegateCommand : GenericRelayCommand<object>
    {
        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute = null)
            : base(execute, canExecute)
        {
        }
    }

    public class DelegateCommand<T> : GenericRelayCommand<T>
    {
        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
            : base(execute, canExecute)
        {
        }
    }
}
