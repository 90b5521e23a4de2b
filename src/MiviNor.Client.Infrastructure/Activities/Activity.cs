
/*
 * Holds a set of interface references in one object that implements IActivity, so code handed an
 * activity can reach each of them through it. The class has no constructor or logic of its own, so
 * its properties are filled from outside.
 */
namespace MiviNor.Client.Infrastructure.Activities
{
    public class Activity : IActivity
    {
        #region Actions



        /// <summary>
        /// Every property here is a public auto-property with no initializer, so it stays null
        /// until assigned and can be replaced at any time.
        /// </summary>
        public IApplicationActions ApplicationActions { get; set; }


        public IMessageActions MessageActions { get; set; }


        public ITitleActions TitleActions { get; set; }

        public IControllerView ControllerView { get; set; }

        public IAssemblyActions AssemblyActions { get; set; }

        public ISearchActions SearchActions { get; set; }

        public ITaskMenuBar TaskMenuBar { get; set; }

        public IJobActions JobActions { get; set; }

        public IMyShopActions MyShopActions { get; set; }

        public IUiState UiState { get; set; }

        public IUserAccountActions UserAccountActions { get; set; }

        public IWelcomeActions WelcomeActions { get; set; }

        public IUserManagementActions UserManagementActions { get; set; }


        public IOrderActions OrderActions { get; set; }


        public IInventorySystemActions InventorySystemActions { get; set; }

        public IMachineActions MachineActions { get; set; }

        public IWorkGroupActions WorkGroupActions { get; set; }

        public IUserNotificationMessageActions UserNotificationMessageActions { get; set; }

        /// <summary>
        /// The class never checks whether any property is set, so callers must handle null.
        /// </summary>
        public ITaskManagerActions TaskManagerActions { get; set; }



        #endregion Actions
    }
}
