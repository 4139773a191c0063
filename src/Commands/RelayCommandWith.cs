using System;
using System.Windows.Input;

namespace ControlLib.Commands;

/// <summary>
/// Command that runs an action with the command parameter; it can always execute.
/// </summary>
public class RelayCommandWith : ICommand
{
    private readonly Action<object> _execute;

    public RelayCommandWith(Action<object> execute)
    {
        _execute = execute;
    }

    /// <summary>
    /// Never raised: CanExecute does not change.
    /// </summary>
    public event EventHandler CanExecuteChanged { add { } remove { } }

    public bool CanExecute(object parameter) => true;

    public void Execute(object parameter) => _execute(parameter);
} // class RelayCommandWith
