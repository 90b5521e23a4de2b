/*
 * Maps keys to commands. SupportedKeys lists the keys that GetCommand is meant to be asked about.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace MiviNor.Client.Infrastructure.Views
{
    public interface IKeyboardCommandsProvider
    {
        List<Key> SupportedKeys { get; }
        ICommand GetCommand(Key key);
    }
}
