using System;
using System.Windows.Input;

namespace Nordazo.WpfCommandsApi
{
    /// <summary>
    /// A command whose parameter is cast to T before the delegates get it.
    /// </summary>
    public class GenericRelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        /// <summary>
        /// Controls learn of a change only when WPF requeries or InvalidateRequerySuggested is
        /// called. RequerySuggested holds its handlers weakly.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public GenericRelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            // The cast throws for a parameter of another type, and for null when T is a value
            // type.
            return _canExecute?.Invoke((T)parameter) ?? true;
        }

        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }
    }
}
