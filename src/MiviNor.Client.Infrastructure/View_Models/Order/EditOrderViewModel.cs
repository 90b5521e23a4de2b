namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    /// <summary>
    /// The ViewModel that represents an order to be edited.
    /// </summary>
    /// <seealso cref="MiviNor.Client.Infrastructure.Managers.NotifyObject" />
    using MiviNor.Client.Infrastructure.Managers;

    /// <summary>
    /// Carries no state of its own. Only its type distinguishes it from the other order view
    /// models.
    /// </summary>
    public class EditOrderViewModel : NotifyObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditOrderViewModel" /> class.
        /// </summary>
        public EditOrderViewModel()
        {
        }
    }
}
