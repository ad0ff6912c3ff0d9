using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Nordazo.WpfCommandsApi
{
    /// <summary>
    /// A command running a task: it cannot be executed again while its task runs.
    /// </summary>
    public class AsyncCommand<T> : ICommand
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;
        /// <summary>
        /// This is true for the whole run, so CanExecute stays false until the task ends or fails.
        /// </summary>
        private bool _isExecuting;

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public AsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            // A null parameter throws when T is a value type, and a parameter of another type
            // throws InvalidCastException.
            return !_isExecuting && (_canExecute?.Invoke((T)parameter) ?? true);
        }

        /// <summary>
        /// An exception from the task is not returned. It is raised on the caller's synchronization
        /// context.
        /// </summary>
        public async void Execute(object parameter)
        {
            await ExecuteAsync((T)parameter);
        }

        public async Task ExecuteAsync(T parameter)
        {
            // ExecuteAsync does not ask CanExecute, so direct calls can run while another run is
            // under way.
            _isExecuting = true;
            try
            {
                await _execute(parameter);
            }
            finally
            {
                _isExecuting = false;
                // Controls bound to the command are asked again, so they are enabled once the run
                // is over.
                CommandManager.InvalidateRequerySuggested();
            }
        }
    }

    /// <summary>
    /// Makes the asynchronous commands of the view models.
    /// </summary>
    public static class AsyncCommandCreator
    {
        public static ICommand Create(Func<Task> execute, Func<bool> canExecute = null)
        {
            // The command parameter is ignored.
            return new AsyncCommand<object>(_ => execute(), canExecute == null ? (Func<object, bool>)null : _ => canExecute());
        }
    }
}
