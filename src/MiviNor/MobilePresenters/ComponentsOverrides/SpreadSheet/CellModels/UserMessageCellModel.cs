/*
 * Cell model for a user message row with optional remove and accept/decline buttons. The three
 * static factories are the way to create one. Each sets the button flags together and stores the
 * callbacks the row may run, and Remove and Accept just invoke those callbacks when present.
 * StringValueForFilter and ListTextToFormat are set from outside. When ListTextToFormat is set, it
 * replaces the constructor's message in ToString.
 */
using System;
using System.Collections.Generic;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Interface;
using System.Linq;

namespace MiviNor.MobilePresenters.ComponentsOverrides.SpreadSheet.CellModels
{
    public class UserMessageCellModel : StringCellModel, ISpreadSheetCellModelWithValueForFilter
    {
        // remove action assigned for every line
        private readonly Action _removeAction;

        // accept action assigned only to "multiaction" lines
        private Action<bool> _acceptAction;

        public string StringValueForFilter { get; set; }

        public string ButtonHint { get; set; }
        public List<ITextFormat> ListTextToFormat { get; set; }

        /// <summary>
        /// Protected, so rows come from the factories below, which keep the button flags consistent
        /// with the actions supplied.
        /// </summary>
        protected UserMessageCellModel(string message, Action removeAction) : base(message)
        {
            _removeAction = removeAction;
        }

        /// <summary>
        /// Empty text, no callbacks and no buttons, so Remove and Accept do nothing on this row.
        /// </summary>
        public static UserMessageCellModel ForDownloadLink()
        {
            return new UserMessageCellModel("", null)
            {
                ShowRemoveButton = false,
                ShowAcceptDeclineButtons = false
            };
        }

        public static UserMessageCellModel ForInformationMessage(string message, Action removeAction)
        {
            return new UserMessageCellModel(message, removeAction)
            {
                ShowRemoveButton = true,
                ShowAcceptDeclineButtons = false
            };
        }

        /// <summary>
        /// An expired request can only be removed and carries the localized Expired hint. A live
        /// one shows accept/decline with an empty hint. The accept callback is stored either way.
        /// </summary>
        public static UserMessageCellModel ForRequestMessage(string message, bool isExpired, Action<bool> acceptAction, Action removeAction)
        {
            return new UserMessageCellModel(message, removeAction)
            {
                // NOTE: Currently removing TeamWork invitations and requests if they are expired
                ShowRemoveButton = isExpired,

                ShowAcceptDeclineButtons = !isExpired,
                ButtonHint = isExpired ? LocalizableResources.Expired : "",

                _acceptAction = acceptAction
            };
        }


        public bool ShowRemoveButton { get; protected set; }

        public bool ShowAcceptDeclineButtons { get; private set; }

        /// <summary>
        /// Does nothing when the row was built without a remove action.
        /// </summary>
        public void Remove()
        {
            if (_removeAction != null)
            {
                _removeAction();
            }
        }

        /// <summary>
        /// Forwards the flag unchanged to the accept callback. Only request rows have one, so other
        /// rows ignore the call.
        /// </summary>
        public void Accept(bool accept)
        {
            if (_acceptAction != null)
            {
                _acceptAction(accept);
            }
        }

        public override string ToString()
        {
            if (ListTextToFormat != null)
            {
                // Joins the Text of every part with no separator, ignoring the message given to
                // the constructor.
                return string.Concat( ListTextToFormat.ConvertAll(x => x.Text) );
            }

            return base.ToString();
        }
    }
}
