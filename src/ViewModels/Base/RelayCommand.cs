/*
 * Wraps a typed delegate as a WPF ICommand. Execute casts the untyped parameter to T before
 * calling it, CanExecute defers to an optional predicate, and change notification is forwarded to
 * CommandManager.RequerySuggested.
 */
using System;
using System.Windows.Input;

namespace torteRio.ViewModels.Base
{
	public class RelayCommand<T> : ICommand
    {
        private Action<T> action;
        private Func<object, bool> canAction;       
           
        public RelayCommand(Action<T> action) : this(action, null)
        {

        }
        public RelayCommand(Action<T> action, Func<object, bool> canAction)
        {
            this.action = action;
            this.canAction = canAction;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter)
        {
            // With no predicate, every parameter is allowed.
            return canAction?.Invoke(parameter) ?? true;
        }
        public void Execute(object parameter)
        {
            // A parameter that is not a T makes the cast throw.
            action((T)parameter);
        }      
    }
}
