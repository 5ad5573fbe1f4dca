/*
 * Ties an ICommand to a View. Create subscribes to the view's Click and the command's
 * CanExecuteChanged, and enables or disables the view at once. A click runs the command with the
 * parameter fixed at creation, and every CanExecuteChanged reads Enabled again. Dispose removes
 * both handlers; until then the command's event keeps this object and the view reachable.
 */
using System;
using System.Windows.Input;
using Android.Views;

namespace SyroRex.Droid.Util
{
    /// <summary>
    /// Binds a command to the click of a view: the view runs the command and is enabled while the command can execute.
    /// </summary>
    public sealed class CommandRegister : IDisposable
    {
        private readonly ICommand _command;
        private readonly View _view;
        private readonly object _parameter;

        private CommandRegister(ICommand command, View view, object parameter)
        {
            _command = command;
            _view = view;
            _parameter = parameter;

            _view.Click += ViewClicked;
            _command.CanExecuteChanged += CommandCanExecuteChanged;
            // Sets the state now because the command may not raise CanExecuteChanged before the
            // first click.
            _view.Enabled = _command.CanExecute(_parameter);
        }

        public static CommandRegister Create(ICommand command, View view, object parameter = null)
        {
            return new CommandRegister(command, view, parameter);
        }

        private void ViewClicked(object sender, EventArgs e)
        {
            // Checks again on click, so a click that comes in after CanExecute turned false does
            // nothing.
            if (_command.CanExecute(_parameter))
            {
                _command.Execute(_parameter);
            }
        }

        private void CommandCanExecuteChanged(object sender, EventArgs e)
        {
            _view.Enabled = _command.CanExecute(_parameter);
        }

        public void Dispose()
        {
            _view.Click -= ViewClicked;
            _command.CanExecuteChanged -= CommandCanExecuteChanged;
        }
    }
}
