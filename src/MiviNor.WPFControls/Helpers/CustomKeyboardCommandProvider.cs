/*
 * Overrides a Telerik grid's keyboard handling: for any key the supplied provider lists, that
 * provider's single command replaces the grid's default commands, and all other keys keep the
 * defaults.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Views;
using Telerik.Windows.Controls.GridView;

namespace MiviNor.WPFControls.Helpers
{
    public class CustomKeyboardCommandProvider : DefaultKeyboardCommandProvider
    {
        private readonly IKeyboardCommandsProvider _provider;

        public CustomKeyboardCommandProvider(IKeyboardCommandsProvider provider, GridViewDataControl grid) : base(grid)
        {
            _provider = provider;
        }

        public override IEnumerable<ICommand> ProvideCommandsForKey(Key key)
        {
            // The defaults are computed even when the branch below discards them.
            var list = base.ProvideCommandsForKey(key).ToList();
            if (_provider.SupportedKeys.Contains(key))
            {
                return new List<ICommand> { _provider.GetCommand(key) };
            }
            return list;
        }
    }
}
