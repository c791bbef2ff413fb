/*
 * Wraps a parameterless action as a WPF ICommand. An optional predicate decides whether it is
 * enabled, and it is always enabled when no predicate is given. WPF re-queries it whenever
 * CommandManager suggests a requery.
 */
using System;
using System.Windows.Input;

namespace Phase2.Model
{
    public class Command : ICommand
    {
        private readonly Action _execute;
        private readonly Predicate<object> _canExecute;

        public Command(Action execute, Predicate<object> canExecute = null)
        {
            _execute = execute ?? throw new NullReferenceException(nameof(execute));
            _canExecute = canExecute ?? (_ => true);
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter = null) => _canExecute(parameter);

        /// <summary>
        /// The parameter reaches only the predicate; the action itself takes none.
        /// </summary>
        public void Execute(object parameter) => _execute();


    }
}
