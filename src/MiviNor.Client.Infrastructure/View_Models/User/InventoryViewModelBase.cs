using System;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.User
{
    /// <summary>
    /// Editable view of one of the user's inventory accounts; the stored info is kept to tell
    /// whether anything was edited.
    /// </summary>
    public abstract class InventoryViewModelBase : NotifyObject
    {
        protected readonly IInventoryInfo _inventoryInfo;
        protected readonly IContext _context;

        private string _inventoryName;
        private int? _priority;
        private bool _displayItemsInWorkshop;
        private bool _isConnected;
        private string _validationStatus;
        private SimpleCommand _deleteCommand;

        /// <summary>Raised when IsPrimary changes.</summary>
        public event EventHandler PrimaryInventoryChanged;

        /// <summary>Raised to ask the owner to delete this inventory.</summary>
        public event Action<InventoryViewModelBase> DeleteNotification;

        /// <summary>Called to check the access data of this inventory.</summary>
        public Func<bool> ValidateAccess { get; set; }

        protected InventoryViewModelBase(IInventoryInfo inventory, IContext context)
        {
            _inventoryInfo = inventory;
            _context = context;
            if (inventory != null)
            {
                UserInventoryId = inventory.UserInventoryId;
                _inventoryName = inventory.InventoryName;
                _priority = inventory.Priority;
                _displayItemsInWorkshop = inventory.DisplayItemsInWorkshop ?? false;
                IsDeletable = inventory.IsDeletable;
            }
        }

        public IInventoryInfo InventoryInfo => _inventoryInfo;

        public int UserInventoryId { get; set; }

        public bool IsDeletable { get; protected set; }

        public bool CanDeleteMobile => IsDeletable;

        /// <summary>Asks the owner to delete this inventory (DeleteNotification), off the UI thread: the owner asks the user first.</summary>
        public SimpleCommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new SimpleCommand(o => Task.Run(() => DeleteNotification?.Invoke(this))));

        public string InventoryName
        {
            get { return _inventoryName; }
            set { SetProperty(ref _inventoryName, value, nameof(InventoryName)); }
        }

        /// <summary>1 marks the primary inventory.</summary>
        public int? Priority
        {
            get { return _priority; }
            set { SetProperty(ref _priority, value, nameof(Priority)); }
        }

        public bool IsPrimary
        {
            get { return Priority == 1; }
            set
            {
                if (IsPrimary == value) return;
                Priority = value ? 1 : 0;
                RaisePropertyChanged(nameof(IsPrimary));
                PrimaryInventoryChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool DisplayItemsInWorkshop
        {
            get { return _displayItemsInWorkshop; }
            set { SetProperty(ref _displayItemsInWorkshop, value, nameof(DisplayItemsInWorkshop)); }
        }

        public bool IsConnected
        {
            get { return _isConnected; }
            set { SetProperty(ref _isConnected, value, nameof(IsConnected)); }
        }

        public string ValidationStatus
        {
            get { return _validationStatus; }
            set { SetProperty(ref _validationStatus, value, nameof(ValidationStatus)); }
        }

        public virtual string UserName { get; set; }

        public virtual string UserToken { get; set; }

        public virtual SimpleCommand ValidateAccessCommand => null;

        /// <summary>Whether the view differs from the stored inventory.</summary>
        public abstract bool IsModified { get; }
    }
}
