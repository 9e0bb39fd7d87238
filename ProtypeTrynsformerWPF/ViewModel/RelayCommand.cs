using System;
using System.Windows.Input;

namespace ProtypeTrynsformerWPF.ViewModel
{
    /// <summary>
    /// Command built from two delegates. WPF asks CanExecute again whenever CommandManager
    /// suggests it, so a button turns on as soon as its condition holds.
    /// </summary>
    class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
