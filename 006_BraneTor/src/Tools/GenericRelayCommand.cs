/*
 * A WPF ICommand that wraps a typed execute delegate and an optional typed enable check.
 */
namespace BraneTor.Tools;

using System;
using System.Windows.Input;

public class GenericRelayCommand<T> : ICommand
{
    public event EventHandler CanExecuteChanged
    {
        // The handler is attached to WPF's static RequerySuggested event, so the CanExecute check
        // reruns whenever WPF re-queries commands.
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
        // Without a check, the command is always enabled. An argument that cannot be cast to T
        // throws here.
        return _canExecute?.Invoke((T)parameter) ?? true;
    }

    public void Execute(object parameter)
    {
        _execute((T)parameter);
    }

    private readonly Action<T> _execute;
    private readonly Func<T, bool> _canExecute;
}
