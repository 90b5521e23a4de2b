/*
 * Picks the data template for a user action message: error messages get the error template,
 * expired messages the expired template, other messages the active template, and items that are
 * not user action messages get no template.
 */
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.View_Models.User;

namespace MiviNor.Client.UI.Helpers
{
    public class ActionMessageTemplateSelector : DataTemplateSelector
    {
        #region Data Templates

        public DataTemplate ActiveActionMessageTemplate { get; set; }
        public DataTemplate ExpiredActionMessageTemplate { get; set; }
        public DataTemplate ErrorActionMessageTemplate { get; set; }

        #endregion

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            #region Method Data

            var vm = item as UserActionMessageViewModel;
            // The active template is the fallback, so a message that is neither an error nor
            // expired keeps it.
            var returnValue = ActiveActionMessageTemplate;

            #endregion

            switch (vm)
            {
                // The error case is tested before expiry, so an expired error message still gets
                // the error template.
                case ActionMessageErrorViewModel _:
                    returnValue = ErrorActionMessageTemplate;
                    break;

                default:
                    if (vm != null)
                    {
                        if (vm.IsExpired)
                        {
                            returnValue = ExpiredActionMessageTemplate;
                        }
                    }
                    else
                    {
                        // A null vm means the item was null or not a user action message, so no
                        // template is chosen.
                        returnValue = null;
                    }
                    break;
            }

            return returnValue;
        }
    }
}
