/*
 * A WPF ICommand that wraps an object-typed execute delegate and an optional enable check.
 */
namespace BraneTor.Tools;

using System;
using System.Windows.Input;

public class RelayCommand : ICommand
{
    public event EventHandler CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        // Handlers go straight to WPF's static RequerySuggested event, so removal must pass the
        // same delegate.
        remove => CommandManager.RequerySuggested -= value;
    }

    public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
    {
        _execute = execute;
        _canExecute = canExecute;
    }

    public bool CanExecute(object parameter)
    {
        // With no check supplied, the command is always enabled. Otherwise the parameter is passed
        // to the check unchanged.
        return _canExecute?.Invoke(parameter) ?? true;
    }

    public void Execute(object parameter)
    {
        _execute(parameter);
    }

    private readonly Action<object> _execute;
    private readonly Func<object, bool> _canExecute;
}
