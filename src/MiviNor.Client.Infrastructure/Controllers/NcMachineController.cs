/*
 * Routes machine actions from the UI: viewing the list, creating, editing, opening, sending and
 * navigating between machines. Opening a machine shows a wait indicator and refreshes the user's
 * workgroup. For a workgroup member it then asks the workgroup provider to lock the machine, and
 * only a successful or absent lock result lets the editor open. A failed lock shows a
 * collaboration notification and returns to the machine list. Sending opens a window whose
 * callback is the four-argument SendMachine, which sorts per-recipient results into success, error
 * and user-not-found lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using MiviNor.Interface;
using MiviNor.Interface.NcMachine;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Generic;
using MiviNor.Client.Infrastructure.View_Models.Machine;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.ImageResources;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data;
using MiviNor.Data.NcMachine;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.DataContracts;
using MiviNor.DataContracts.NcMachine;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.NcMachine;
using MiviNor.Interface.Provider;
using System.ComponentModel;

namespace MiviNor.Client.Infrastructure.Controllers
{
    public class NcMachineController : ControllerBase, IMachineActions, INcMachineNotification, IDataChangeNotification
    {
        private readonly IActivity _activity;
        private readonly IApplicationContext _context;

        public NcMachineController(IApplicationContext context) 
        {
            _activity = context.GetControllerActivity();
            _context = context;
        }

        public override void Initialize(Action<Exception> exceptionHandler)
        {
        }

        public void ShowMachines()
        {
            _context.GetUser().StartMachines();
        }

        /// <summary>
        /// A fresh, empty wrapper goes through the same EditMachine gate as an existing machine.
        /// </summary>
        public void AddMachine()
        {
            var machineExt = new NcMachineExt();
            EditMachine(machineExt);
        }

        public void EditMachine(INcMachineExt machineExt)
        {
            // The version check runs only when the wrapper holds a machine that is not shared; a
            // null IsShared counts as not shared. If the check returns false, no edition is
            // started. Shared machines skip the check entirely.
            if (
                machineExt.Machine != null &&
                machineExt.Machine.IsShared != true &&
                !_activity.ApplicationActions.CheckIfVersionCompatibleAndInstallNewVersion(Resource.MachineOpenNewVersionNeeded,machineExt.Machine.CompatibilityVersion)
                )
            {
                return;
            }
            _context.GetUser().StartMachineEdition(machineExt);
        }

        public void SendMachine(INcMachineExt machine)
        {
            // The window is built and shown on the dispatcher thread; a machine has no job thread
            // to include.
            _context.Get<IDispatcherContext>().Invoke(() =>
            {
                var view = _context.Get<CompositionContainer>().GetExportedValue<ISendEntityView>();
                // SendMachine here is the method group of the four-argument overload below, which
                // the view model calls with the addresses and message the user enters.
                var viewModel = new SendEntityViewModel(_context, view, SendMachine,
                    machine, Resource.SendMachineTo, false);
                viewModel.ShowWindow();
            });
        }

        public void OnOpenMachine(INcMachineExt machineExt)
        {
            var dispatcher = _context.Get<IDispatcherContext>();
            // The wait indicator is queued asynchronously while the rest of this method, including
            // the lock request, continues on the calling thread.
            dispatcher.BeginInvoke(()=> 
                _activity.ApplicationActions.ShowWait(Resource.LoadingMachines));
            var activity = _context.Get<IActivity>();
            // This runs before WorkgroupId is read below, so the lock decision uses whatever this
            // call leaves on the user.
            activity.UserAccountActions.GetUserWorkGroup();

            // The result stays null for a user with no workgroup, and a null result is treated as
            // success, so such users open the machine without any lock.
            ICollaborationServiceResult result = null;
            if (_context.GetUser().WorkgroupId != null)
                result = _context.GetProvider<IWorkgroupDataProvider>(Brand.CurrentBrand).LockUserNcMachine(machineExt.Machine.Id);

            if (result == null || result.CollaborationOperationResult == CollaborationOperationResult.OK)
            {
                // On success the editor is started and the wait indicator hidden, both inside the
                // dispatched action rather than on the calling thread.
                dispatcher.BeginInvoke(false,
                    () =>
                    {
                        EditMachine(machineExt);
                        _activity.ApplicationActions.HideWait();
                    });
                return;
            }
            // On a refused lock the error is shown, the machine list is reopened, and only then is
            // the wait indicator hidden.
            dispatcher.BeginInvoke(false, 
                () =>
                {
                    ShowWorkgroupResultError(result);
                    _activity.MyShopActions.StartMyMachines();
                    _activity.ApplicationActions.HideWait();
                });
        }

        /// <summary>
        /// Maps a collaboration result code to a localized message and shows it as a notification.
        /// A null result returns without showing anything. For the two lock codes the holder's
        /// display name is included when LockInfo is present. JobIsNotShared falls back to the
        /// unknown-error text. The special-condition failure shares the not-shared text.
        /// </summary>
        public void ShowWorkgroupResultError(ICollaborationServiceResult result)
        {
            if (result == null)
                return;
            string message;
            switch (result.CollaborationOperationResult)
            {
                case CollaborationOperationResult.Error:
                case CollaborationOperationResult.JobIsNotShared:
                    message = Resource.UnknownError;
                    break;
                case CollaborationOperationResult.NotAuthorized:
                    message = Resource.NotAuthorized;
                    break;
                case CollaborationOperationResult.UserNotPartOfWorkgroup:
                    message = Resource.UserNotInWorkgroup;
                    break;
                case CollaborationOperationResult.JobLockedBySomeOtherUserOrSession:
                    message = result.LockInfo != null
                        ? string.Format(
                            Resource.MachineIsLockedBySomeOtherUserSession, result.LockInfo.LockedBy.DisplayName)
                        : Resource.MachineIsLockedBySomeOtherUserSessionNoName;
                    break;
                case CollaborationOperationResult.JobLockedWhileDeletingJob:
                    message = result.LockInfo != null ? string.Format(Resource.JobLockedWhileDeletingMachineUserName,
                                                                      result.LockInfo.LockedBy.DisplayName)
                                                          : Resource.JobLockedWhileDeletingMachine;
                    break;
                case CollaborationOperationResult.OperationSetToFailBySpecialConditionFail:
                case CollaborationOperationResult.NcMachineIsNotShared:
                    message = Resource.MachineIsNotShared;
                    break;
                default:
                    message = Resource.UnknownError;
                    break;
            }

            MessageHelper.ShowNotification(Resource.Collaboration, message, StaticImageResource.MyGroupIcon);
        }

        public INcMachineService GetNcMachineService()
        {
            // Each call builds a new service around the machines data provider; no instance is
            // cached.
            return new NcMachineService(_context.GetProvider<IMachinesDataProvider>());
        }

        public void CurrentMachineChangedNotification(INcMachineExt machine)
        {
            // A null machine clears the navigation history display.
            _activity.ControllerView.UpdateNavigation(machine == null ? null : machine.CurrentNavigationHistory);
        }

        /// <summary>
        /// Dispatches on the pointer's runtime type. Null clears navigation. A collection hides
        /// navigation and shows the machine list. A single machine opens the editor directly
        /// through EditMachineCore, without the version check or lock used by OnOpenMachine. Any
        /// other type is ignored.
        /// </summary>
        public void MachinePointerChangedNotification(Object pointer)
        {
            if (pointer == null)
            {
                _activity.ControllerView.UpdateNavigation(null);
                return;
            }

            if (pointer is INcMachineCollection)
            {
                _activity.ApplicationActions.SetNavigationVisibility(false);
                _activity.MyShopActions.StartMyMachines();
                return;
            }

            if (pointer is INcMachineExt)
            {
                EditMachineCore(pointer as INcMachineExt);
            }
        }

        public void LockActiveMachine()
        {
            // Does nothing unless the active view model is the machine editor.
            var machineViewModel = PresentationController.ActiveViewModel as AddOrEditMachineViewModel;
            if (machineViewModel != null)
                machineViewModel.LockMyMachine();
        }

        public ISendOperationResults SendMachine(List<string> emailAddressesList, string emailMessage, bool includeJobThread, object entityToSend)
        {
            var machine = (INcMachineExt) entityToSend;
            try
            {
                // The service is obtained through the activity's machine actions rather than this
                // controller's own GetNcMachineService.
                var sendJobResult = _activity.MachineActions.GetNcMachineService().SendMachineTo(machine.Machine, emailAddressesList, emailMessage).ToList();
                return ConvertToOperationResults(sendJobResult);
            }
            catch (Exception ex)
            {
                UserNcMachineSendResult result;
                // The exception message is parsed as a result name. For example, a message of
                // "UserNotFound" yields UserNotFound, and any unparsable text yields Error.
                if (!Enum.TryParse(ex.Message, out result))
                    result = UserNcMachineSendResult.Error;

                var dummyResult = new SendUserNcMachineResult
                {
                    NcMachineSendResult = result
                };
                return ConvertToOperationResults(new List<ISendUserNcMachineResult>{ dummyResult });
            }
        }

        /// <summary>
        /// Each result lands in exactly one bucket. For example, a UserNotFound result goes to the
        /// not-found list. A non-OK result becomes "address: error text" in the error list. An OK
        /// result adds its address to the contact list and "address: sent text" to the success
        /// list.
        /// </summary>
        private static ISendOperationResults ConvertToOperationResults(List<ISendUserNcMachineResult> results)
        {
            ISendOperationResults ret = new SendOperationResult();
            results.ForEach(result =>
            {
                if (result.NcMachineSendResult == UserNcMachineSendResult.UserNotFound)
                {
                    ret.UserNotFoundEmailList.Add(
                        new UserNotFoundInfoViewModel(result.SendNcMachineToEmailAddress));
                    return;
                }

                if (result.NcMachineSendResult != UserNcMachineSendResult.OK)
                {
                    var error = DataHelper.GetSendMachineOperationError(result.NcMachineSendResult);
                    var text = result.SendNcMachineToEmailAddress + @": " + error;
                    ret.SendErrorList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Error, text));
                    return;
                }

                var successText = result.SendNcMachineToEmailAddress + @": " + Resource.MachineSentSuccessful;
                ret.EmailAddressesToAddToContactList.Add(result.SendNcMachineToEmailAddress);
                ret.SuccessfulSendList.Add(new RequestResultMessageViewModel(RequestResultMessageType.OK, successText));
            });
            return ret;
        }

        /// <summary>
        /// Builds a new editor view model with a fresh service and the image cache, marks the My
        /// Shop menu active and swaps the activity area. Navigation is updated only when the user's
        /// pointer has an active machine.
        /// </summary>
        private void EditMachineCore(INcMachineExt machineExt)
        {
            var cacheService = _context.Get<IImageCacheService>();
            var machineService = GetNcMachineService();
            var machineViewModel = new AddOrEditMachineViewModel(_context, machineExt, machineService, cacheService);
            _activity.TaskMenuBar.SetMyShopMenuActive();
            _activity.ApplicationActions.ChangeActivityAreaViewModel(machineViewModel);
            if (_context.GetUser().MachineCollectionPointer.ActiveMachine != null)
            {
                _activity.ControllerView.UpdateNavigation(
                    _context.GetUser().MachineCollectionPointer.CurrentNavigationHistory);
            }
        }
    }
}
