// Stand-in for MvvmCross 3 (Cirrious.MvvmCross.ViewModels.MvxCommand): own code written from the callers in 005.
using System;
using System.Windows.Input;

namespace Cirrious.MvvmCross.ViewModels
{
    /// <summary>A command that can always run unless canExecute says otherwise.</summary>
    public class MvxCommand : ICommand
    {
        readonly Action _execute;
        readonly Func<bool> _canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// This stub never raises CanExecuteChanged and has no RaiseCanExecuteChanged, unlike
        /// MvvmCross, whose commands raise it on request so bound controls re-read CanExecute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                _execute();
            }
        }
    }

    /// <summary>The command parameter is cast to T (null gives T's default).</summary>
    public class MvxCommand<T> : ICommand
    {
        readonly Action<T> _execute;
        readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(ToT(parameter));
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                _execute(ToT(parameter));
            }
        }

        static T ToT(object parameter)
        {
            return parameter == null ? default(T) : (T)parameter;
        }
    }
}
