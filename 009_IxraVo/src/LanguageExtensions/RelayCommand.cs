/*
 * Implements ICommand by forwarding Execute and CanExecute to delegates given at construction.
 * CanExecuteChanged subscribes to CommandManager.RequerySuggested, so WPF re-queries CanExecute
 * whenever the command manager suggests it.
 */
using System;
using System.Windows.Input;
using ClassExtensionProject;

namespace IxraVo.LanguageExtensions
{
	internal class RelayCommand : ICommand
	{
		private readonly Action<object> execute;
		private readonly Predicate<object> canExecute;
		public event EventHandler CanExecuteChanged
		{
			add
			{
				CommandManager.RequerySuggested += value;
			}
			remove
			{
				CommandManager.RequerySuggested -= value;
			}
		}
		public RelayCommand(Action<object> c)
			: this(c, null)
		{
		}
		public RelayCommand(Action<object> c, Predicate<object> d)
		{
			// A null action is rejected, and the exception's parameter name is taken from the
			// execute field through MembersOf.
			if (c == null)
			{
				throw new ArgumentNullException(MembersOf<RelayCommand>.GetName((RelayCommand q) => q.execute));
			}
			execute = c;
			canExecute = d;
		}
		public bool CanExecute(object c)
		{
			// Without a predicate, the command can always execute.
			if (canExecute != null)
			{
				return canExecute(c);
			}
			return true;
		}
		public void Execute(object c)
		{
			execute(c);
		}
	}
}
