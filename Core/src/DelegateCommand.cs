using System;
using System.Windows.Input;

namespace Syncfusion.UI.Xaml.Core
{
    /// <summary>
    /// An <see cref="ICommand"/> that calls the delegates it is given.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        #region Fields

        private readonly Action<object> execute;

        private readonly Func<object, bool> canExecute;

        private bool lastCanExecute = true;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegateCommand"/> class.
        /// </summary>
        /// <param name="execute">The action to run.</param>
        /// <param name="canExecute">Tells whether the action can run; null means always.</param>
        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the result of <see cref="CanExecute"/> changes.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Tells whether the command can run, and raises <see cref="CanExecuteChanged"/> when the answer differs from the last one.
        /// </summary>
        /// <param name="parameter">The command parameter.</param>
        /// <returns>True when the command can run.</returns>
        public bool CanExecute(object parameter)
        {
            bool result = this.canExecute == null || this.canExecute(parameter);
            if (result != this.lastCanExecute)
            {
                this.lastCanExecute = result;
                this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }

            return result;
        }

        /// <summary>
        /// Runs the command.
        /// </summary>
        /// <param name="parameter">The command parameter.</param>
        public void Execute(object parameter)
        {
            this.execute?.Invoke(parameter);
        }

        #endregion
    }
}
