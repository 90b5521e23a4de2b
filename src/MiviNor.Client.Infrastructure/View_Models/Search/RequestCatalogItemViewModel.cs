/*
 * Catalog item whose RequestCommand runs an action supplied by the caller, ignoring the command
 * parameter; selecting the item itself does nothing.
 */
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Services;
using System;
using System.Windows.Input;

namespace MiviNor.Client.Infrastructure.View_Models.Search
{
    public class RequestCatalogItemViewModel : CatalogItemViewModel
    {
        private ICommand _requestCommand;

        public ICommand RequestCommand
        {
            get { return _requestCommand; }
        }
        public RequestCatalogItemViewModel(IImageCacheService cacheService, string title, string image, bool isAvailable, Action commandHandler = null) : base(cacheService, title, image, null, isAvailable)
        {
            // Without a handler RequestCommand stays null, so anything bound to it has nothing to
            // execute.
            if (commandHandler != null)
            {
                _requestCommand = new SimpleCommand(new Action<object>((param) => { commandHandler(); }), new Predicate<object>((param) => { return true; }));
            }
        }

        protected override void HandleItemSelected(object obj)
        {
        }
    }
}
