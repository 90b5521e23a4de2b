/*
 * Fetches an image for an item from the rule builder client and hands the resulting MemoryStream
 * to a callback.
 */
using System;
using System.IO;
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Serializable.Types;
using MiviNor.Enumerations.Constants;
using MiviNor.Client.Services.Proxy;
using MiviNor.Enumerations.Enum;
using MiviNor.Client.ServicesInterface.Settings;

namespace MiviNor.Client.Services.Tasks
{
    public class TaskRuleBuilderGetImage : TaskRuleBuilder
    {
        private Action<MemoryStream> _foundItemHandler;

        public TaskRuleBuilderGetImage(IRuleBuilderClient ruleClient, Action<MemoryStream> foundItemHandler, Action completedHandler = null, Action<Exception> exceptionHandler = null, IApplicationSettings applicationSettings = null)
            : base(ruleClient, completedHandler, exceptionHandler, applicationSettings)
        {
            _foundItemHandler = foundItemHandler;
        }

        /// <summary>
        /// When no imageType is given, the icon is requested. The lookup always uses Brand.None.
        /// </summary>
        public void Run(ItemBase item, ImageType imageType = ImageType.Icon)
        {
            Execute(() => {
                var image = RuleClient.FindImage(item, imageType, AppSettings, Brand.None);
                // The handler is invoked without a null check, so it must be supplied.
                // CompletedHandler is then invoked from inside the action itself, after the
                // handler.
                _foundItemHandler(image);
                CompletedHandler?.Invoke();
            });
        }
    }
}
