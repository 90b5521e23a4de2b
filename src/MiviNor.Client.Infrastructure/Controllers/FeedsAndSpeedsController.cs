/*
 * Controller that exposes a command for showing feeds and speeds. The constructor stores the
 * composition container and takes the command from the static Commands holder. Initialize does
 * nothing.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using MiviNor.Client.Infrastructure.Commands;



namespace MiviNor.Client.Infrastructure.Controllers
{
    public class FeedsAndSpeedsController : ControllerBase
    {
        private CompositionContainer _container;


        private readonly SimpleCommand _showFeedsAndSpeedsCommand;
        public SimpleCommand ShowFeedsAndSpeedsCommand
        {
            get { return _showFeedsAndSpeedsCommand; }
        }

        public FeedsAndSpeedsController(CompositionContainer container)
        {
            _container = container;
            // The command is read once here into a readonly field, so ShowFeedsAndSpeedsCommand
            // returns that same instance for the controller's whole life.
            _showFeedsAndSpeedsCommand = Commands.Commands.FeedsAndSpeedsCommands.ShowFeedsAndSpeedsCommands;
        }

        public override void Initialize(Action<Exception> exceptionHandler)
        {
        }
    }
}
