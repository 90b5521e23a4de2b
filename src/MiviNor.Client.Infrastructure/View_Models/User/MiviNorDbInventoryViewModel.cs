using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.User
{
    /// <summary>
    /// A class that represents the mivinor db inventory view model.
    /// Inherited from <see cref="InventoryViewModelBase"/>
    /// </summary>
    public class MiviNorDbInventoryViewModel : InventoryViewModelBase
    {
        #region Overridden properties

        /// <summary>
        /// Gets a value indicating whether value of a view model has modified.
        /// </summary>
        public override bool IsModified
        {
            get
            {
                // An inventory with no backing info is never reported as modified.
                if (_inventoryInfo == null) return false;

                // The name is compared ordinally, so a difference in case alone counts as an edit.
                // For example, "Tools" versus "tools" makes this return true.
                return (string.CompareOrdinal(InventoryName, _inventoryInfo.InventoryName) != 0 || Priority != _inventoryInfo.Priority);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="MiviNorDbInventoryViewModel"/> class.
        /// </summary>
        /// <param name="inventory">The inventory.</param>
        /// <param name="context">The application context.</param>
        public MiviNorDbInventoryViewModel(IInventoryInfo inventory, IContext context)
            : base(inventory, context)
        {
            // This inventory kind is always treated as connected, regardless of what the base
            // constructor set.
            IsConnected = true;
        }

        #endregion
    }
}
