/*
 * View model for an inventory that connects with a user name and token. Editing either credential
 * resets the connection state and re-queries the validate command. ToolBossId shows both
 * credentials as a single "name:token" string and splits such a string back on input. IsModified
 * and RequireItemsRefresh compare the current values with the stored inventory info, to decide
 * whether there is anything to save and whether items must be reloaded. IsBusy writes through
 * IsBusy_, and also refreshes the status icon and the command.
 */
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Interface;
using System;

namespace MiviNor.Client.Infrastructure.ViewModels.User
{
    public class ToolBossViewModel : InventoryViewModelBase
    {
        private SimpleCommand _validateAccessCommand;

        /// <summary>
        /// Credentials as they were when the view model was built.
        /// </summary>
        private readonly string _origUserName;
        private readonly string _origUserToken;

        private bool _isBusy;
        private string _userName;
        private string _userToken;
        private bool _canOnlyChangeDisplayItemsFlag;

        /// <summary>
        /// IsBusy_ notifies IsBusy and IsNotBusy only on a real change. This setter additionally
        /// refreshes ConnectedImage and the command's CanExecute every time it is set.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return IsBusy_;
            }

            private set
            {
                IsBusy_ = value;
                RaisePropertyChanged(() => this.ConnectedImage);
                ValidateAccessCommand.RaiseCanExecuteChanged();
            }
        }
        public string ConnectedImage
        {
            get
            {
                if (IsBusy)
                {
                    // No icon is shown while busy.
                    return null;
                }

                if (IsConnected)
                {
                    return "/Icons/FromDesktop/greenlight.png";
                }

                return "/Icons/FromDesktop/redlight.png";
            }
        }
        public string ToolBossId
        {
            get
            {
                // For example, name "ann" and token "x1" give "ann:x1". A null name gives ":x1",
                // because String.Format renders null as empty.
                return String.Format("{0}:{1}", UserName, UserToken);

            }

            set
            {
                if (ToolBossId != value)
                {
                    // Splits at the first colon, so "bob:ab:cd" gives name "bob" and token
                    // "ab:cd". Text without a colon only replaces the token and leaves the name as
                    // it was.
                    var colon = value.IndexOf(':');
                    if (colon < 0)
                    {
                        UserToken = value;
                        RaisePropertyChanged(() => UserToken);
                    }

                    else
                    {
                        UserName = value.Substring(0, colon);
                        UserToken = value.Substring(colon + 1);
                        RaisePropertyChanged(() => UserName);
                        RaisePropertyChanged(() => UserToken);
                    }
                }
            }
        }
        public bool CanOnlyChangeDisplayItemsFlag
        {
            get
            {
                return _canOnlyChangeDisplayItemsFlag;
            }

            set
            {
                // While true, CanValidateAccess keeps validation disabled.
                SetProperty(ref _canOnlyChangeDisplayItemsFlag, value, () => CanOnlyChangeDisplayItemsFlag);
            }
        }
        public override string UserName
        {
            get
            {
                return _userName;
            }

            set
            {
                // A new credential invalidates any earlier connection result.
                if (_userName != value)
                {
                    _userName = value;
                    IsConnected = false;
                    ValidationStatus = Resource.NotConnected;
                    RaisePropertyChanged(() => UserName);
                    ValidateAccessCommand.RaiseCanExecuteChanged();
                }
            }
        }
        public override string UserToken
        {
            get
            {
                return _userToken;
            }

            set
            {
                if (_userToken != value)
                {
                    _userToken = value;
                    IsConnected = false;
                    ValidationStatus = Resource.NotConnected;
                    RaisePropertyChanged(() => UserToken);
                    ValidateAccessCommand.RaiseCanExecuteChanged();
                }
            }
        }
        public override SimpleCommand ValidateAccessCommand
        {
            get { return _validateAccessCommand ?? (_validateAccessCommand = new SimpleCommand(OnValidateAction, CanValidateAccess)); }
        }

        /// <summary>
        /// Backing property for IsBusy, readable from outside but set only here.
        /// </summary>
        public bool IsBusy_
        {
            get
            {
                return _isBusy;
            }

            private set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    RaisePropertyChanged(() => IsBusy);
                    RaisePropertyChanged(() => IsNotBusy);
                }
            }
        }
        public bool IsNotBusy
        {
            get { return !IsBusy; }
        }

        public override bool IsModified
        {
            get
            {
                if (_inventoryInfo == null)
                {
                    // No stored inventory info means nothing to compare against, so the view model
                    // reports unmodified.
                    return false;
                }

                // Unmodified only when name, token, inventory name, workshop display flag and
                // priority all match the stored values.
                if (string.CompareOrdinal(UserName, _inventoryInfo.UserName) == 0 && string.CompareOrdinal(UserToken, _inventoryInfo.UserToken) == 0
                    && string.CompareOrdinal(InventoryName, _inventoryInfo.InventoryName) == 0 && DisplayItemsInWorkshop == _inventoryInfo.DisplayItemsInWorkshop
                    && Priority == _inventoryInfo.Priority)
                {
                    return false;
                }

                return true;
            }
        }

        public bool RequireItemsRefresh
        {
            get
            {
                if (_inventoryInfo == null)
                {
                    return false;
                }

                // Items need reloading only while they are shown in the workshop. If the
                // credentials are unchanged, a refresh is needed only when the flag was previously
                // false, that is, when display was just turned on.
                if (DisplayItemsInWorkshop)
                {
                    if (string.CompareOrdinal(UserName, _inventoryInfo.UserName) == 0 && string.CompareOrdinal(UserToken, _inventoryInfo.UserToken) == 0)
                    {
                        return DisplayItemsInWorkshop != _inventoryInfo.DisplayItemsInWorkshop;
                    }

                    // The credentials changed while display is on, so the items come from a
                    // different account.
                    return true;
                }
                return false;
            }
        }

        public ToolBossViewModel(IInventoryInfo inventory, IContext context)
            : base(inventory, context)
        {
            if (inventory != null)
            {
                // The setters below reset IsConnected to false. That is why IsConnected is
                // restored from IsValid only after both assignments; a null IsValid counts as not
                // connected.
                UserName = _origUserName = inventory.UserName;
                UserToken = _origUserToken = inventory.UserToken;
                IsConnected = inventory.IsValid ?? false;
            }

            // Uses the final IsConnected, after the credential setters have run.
            ValidationStatus = IsConnected ? Resource.Connected : Resource.NotConnected;
        }

        public override int GetHashCode()
        {
            // XOR of the name and token hashes, with null treated as an empty string. Because XOR
            // is symmetric, name "a" with token "b" hashes the same as name "b" with token "a".
            return (UserName != null ? UserName.GetHashCode() : "".GetHashCode()) ^ (UserToken != null ? UserToken.GetHashCode() : "".GetHashCode());
        }

        private bool CanValidateAccess(object parameter)
        {
            // Requires both credentials non-blank, no current connection, and no display-only
            // restriction.
            return !string.IsNullOrWhiteSpace(UserName) && !string.IsNullOrWhiteSpace(UserToken) && !IsConnected && !CanOnlyChangeDisplayItemsFlag;
        }

        private void OnValidateAction(object obj)
        {
            // Does nothing if no ValidateAccess callback has been assigned.
            ValidateAccess?.Invoke();
        }
    }
}
