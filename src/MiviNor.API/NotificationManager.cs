/*
 * Bridges property-change events on the session's current user, and on objects reached from that
 * user, to six typed notification services. The constructor stores the services and attaches
 * handlers once; if no session or user exists at that moment, nothing is attached. Most handlers
 * check the sender type and the property name, then forward a pointer, object or old/new pair to
 * the matching service. When the user's current job or the job's current tool assembly is
 * replaced, the handlers move from the old object to the new one, so the user, job and assembly
 * chain keeps tracking whatever is current.
 */
using System.ComponentModel;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.Data.eCommerce;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;

namespace MiviNor.API
{
    /// <summary>
    /// Subscribes to and publishes notifications - check this class
    /// to see when notifications are raised or listened for.
    /// </summary>
    public class NotificationManager
        : INotificationManager
    {
        /// <summary>
        /// Notification services that receive the forwarded events; each is assigned once in the
        /// constructor and never replaced.
        /// </summary>
        readonly IUserNotification _userNotification;
        readonly IJobNotification _jobNotification;
        readonly IAssemblyNotification _assemblyNotification;
        readonly INcMachineNotification _ncMachineNotification;
        readonly IOrderNotification _orderNotification;
        readonly IMyShopNotification _myShopNotification;

        /// <summary>
        /// Calls the provider on every read instead of caching the result, so each null check below
        /// sees whatever session the provider hands back at that moment.
        /// </summary>
        static ISession Session
        {
            get { return ApplicationObjectsProvider.Instance.Get<ISession>(); }
        }

        /// <summary>
        /// Constructor that subscribes to notification publication.
        /// </summary>
        public NotificationManager(IUserNotification userNotification, IJobNotification jobNotification, IMyShopNotification myShopNotification,
            IAssemblyNotification assemblyNotification, INcMachineNotification machineNotification, IOrderNotification orderNotification)
        {
            _userNotification = userNotification;
            _jobNotification = jobNotification;
            _myShopNotification = myShopNotification;
            _assemblyNotification = assemblyNotification;
            _ncMachineNotification = machineNotification;
            _orderNotification = orderNotification;

            // Subscribing to the user also attaches the current job and its tool assembly, through
            // SubscribeToJobPropertyChanges.
            SubscribeToUserPropertyChanges();

            SubscribeToMachineNotifications();
        }

        void SubscribeToUserPropertyChanges()
        {
            // This method is only called from the constructor, so a user who appears after
            // construction gets no handlers from this class.
            if (Session == null || Session.Info.User == null)
                return;

            // we want to get a notification every time the current user is assigned a different job

            Session.Info.User.PropertyChanged += UserPropertyChanged;
            // Each pointer object raises its own PropertyChanged, and each gets a separate handler
            // that reacts only to its own sender type.
            Session.Info.User.MachineCollectionPointer.PropertyChanged +=MachineCollectionPointerPropertyChanged;
            Session.Info.User.JobCollectionPointer.PropertyChanged += JobCollectionPointerPropertyChanged;
            Session.Info.User.MyShopPointer.PropertyChanged += MyShopPointerPropertyChanged;
            Session.Info.User.UserECommerce.PropertyChanged += UserECommercePropertyChanged;
            // Runs last because it reads CurrentJob from the same user, and it returns early when
            // there is no current job.
            SubscribeToJobPropertyChanges();
        }

        void MyShopPointerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events whose sender is not an IMyShop, or whose property is not the pointer
            // property, are ignored.
            var pointerUpdated = sender as IMyShop;
            if (pointerUpdated != null && e.PropertyName == NavigationPointer.PointerPropertyName)
                _myShopNotification.MyShopPointerChangedNotification(pointerUpdated.Pointer);
        }

        void UserECommercePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Same filter as the shop handler: only the pointer property of an IUserECommerce
            // sender reaches the order service.
            var pointerUpdated = sender as IUserECommerce;
            if (pointerUpdated != null && e.PropertyName == NavigationPointer.PointerPropertyName)
                _orderNotification.OrderPointerChangedNotification(pointerUpdated.Pointer);
        }

        void JobCollectionPointerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a pointer change on an IJobCollection sender is forwarded, as the new pointer
            // value.
            var pointerUpdated = sender as IJobCollection;
            if (pointerUpdated != null && e.PropertyName == NavigationPointer.PointerPropertyName)
                _jobNotification.JobCollectionPointerChangeNotification(pointerUpdated.Pointer);
        }

        void MachineCollectionPointerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var machineCollectionPointerUpdated = sender as Interface.NcMachine.INcMachineCollection;
            // Three cases: a pointer change forwards the new pointer, a current-machine change
            // re-runs the machine subscription and forwards the active machine, and an
            // EditingMachines change forwards the collection object itself.
            if (e.PropertyName == NavigationPointer.PointerPropertyName)
            {
                if (machineCollectionPointerUpdated != null)
                    _ncMachineNotification.MachinePointerChangedNotification(machineCollectionPointerUpdated.Pointer);
            }
            else if (e.PropertyName == Data.NcMachine.NcMachineCollection.CurrentMachineName)
            {
                SubscribeToMachineNotifications();
                if (machineCollectionPointerUpdated != null)
                    _ncMachineNotification.CurrentMachineChangedNotification(machineCollectionPointerUpdated.ActiveMachine);
            }
            else if (e.PropertyName == User.EditingMachines)
            {
                _ncMachineNotification.MachinePointerChangedNotification(machineCollectionPointerUpdated);
            }
        }    
    
        
        void SubscribeToJobPropertyChanges()
        {
            // Each link of the chain is checked in order, so a missing session, user or job ends
            // the call before anything is attached.
            if (Session == null || Session.Info.User == null || Session.Info.User.CurrentJob == null)
                return;

            Session.Info.User.CurrentJob.PropertyChanged += JobPropertyChanged;

            // The assembly is reached through the job, so it is attached only after the job.
            SubscribeToAssemblyPropertyChanges();
        }

        void SubscribeToAssemblyPropertyChanges()
        {
            // Repeats the whole chain check, because this method is also called directly when the
            // job's tool assembly changes.
            if (Session == null || Session.Info.User == null || Session.Info.User.CurrentJob == null || Session.Info.User.CurrentJob.CurrentToolAssembly == null)
                return;

            Session.Info.User.CurrentJob.CurrentToolAssembly.PropertyChanged += AssemblyPropertyChanged;
        }

        void UnsubscribeFromJobPropertyChanges(IJob job)
        {
            if (job == null)
                return;

            // The assembly is detached before the job, while job.CurrentToolAssembly still names
            // the assembly the handler was attached to.
            UnsubscribeFromAssemblyPropertyChanges(job.CurrentToolAssembly);

            job.PropertyChanged -= JobPropertyChanged;
        }

        /// <summary>
        /// Takes INotifyPropertyChanged, so callers can pass an old value cast with "as"; a failed
        /// cast arrives as null and is skipped.
        /// </summary>
        void UnsubscribeFromAssemblyPropertyChanges(INotifyPropertyChanged toolAssembly)
        {
            if (toolAssembly == null)
                return;

            toolAssembly.PropertyChanged -= AssemblyPropertyChanged;
        }

        /// <summary>
        /// Listen for property changes in the current user and look out for the current job
        /// property changing, or the current job pointer changing.
        /// </summary>
        void UserPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            var user = sender as IUser;
            if (user == null)
                return;

            // A pointer change ends handling here, so it never reaches the current-job branch.
            if (eventArgs.PropertyName == NavigationPointer.PointerPropertyName)
            {
                _userNotification.UserPointerChangedNotification(user);
                return;
            }

            if (eventArgs.PropertyName == User.CurrentJobName)
            {
                // The old job is only available from PropertyChangedExtEventArgs; with plain event
                // args nothing is detached, and null is passed as the old job.
                var extendedEventArgs = eventArgs as PropertyChangedExtEventArgs;
                if (extendedEventArgs != null)
                    if (extendedEventArgs.OldValue != null)
                        UnsubscribeFromJobPropertyChanges(extendedEventArgs.OldValue as IJob);

                // Attaches to the user's new current job and its assembly; if the new job is null,
                // nothing is attached.
                SubscribeToJobPropertyChanges();

                // Example: switching from job A to job B detaches A and A's assembly, attaches B
                // and B's assembly, then sends (A, B).
                _userNotification.CurrentJobChangedNotification(extendedEventArgs?.OldValue as IJob , user.CurrentJob);
            }
        }

        /// <summary>
        /// Listen for property changes in the current job and look out for pointer changes
        /// and for changes to the current tool assembly.
        /// </summary>
        void JobPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            // The cast targets the concrete Data.Job class, so a sender that implements IJob in
            // some other way is ignored.
            IJob job = sender as Data.Job;
            if (job == null)
                return;

            if (eventArgs.PropertyName == NavigationPointer.PointerPropertyName)
            {
                _jobNotification.JobPointerChangedNotification(job.Pointer);
                return;
            }

            if (eventArgs.PropertyName == Data.Job.CurrentToolAssemblyName)
            {
                // Mirrors the user handler one level down: the old assembly from the extended args
                // is detached, and the new one is attached through the full session chain.
                var extendedEventArgs = eventArgs as PropertyChangedExtEventArgs;
                if (extendedEventArgs != null)
                    if (extendedEventArgs.OldValue != null)
                        UnsubscribeFromAssemblyPropertyChanges(extendedEventArgs.OldValue as IToolAssembly);

                SubscribeToAssemblyPropertyChanges();

                // Sends the job's new assembly, which may be null when the job's assembly was
                // cleared.
                _jobNotification.CurrentAssemblyChangedNotification(job.CurrentToolAssembly);
            }
        }

        /// <summary>
        /// Listen for pointer changes in assemblies.
        /// </summary>
        void AssemblyPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            var assembly = sender as IToolAssembly;
            if (assembly == null)
                return;

            // Only pointer changes are forwarded, and the whole assembly object is passed rather
            // than its pointer.
            if (eventArgs.PropertyName == NavigationPointer.PointerPropertyName)
            {
                _assemblyNotification.AssemblyPointerChangedNotification(assembly);
            }
        }

        void SubscribeToMachineNotifications()
        {
        }
    }
}
