namespace MiviNor.Interface.eCommerce
{
	/// <summary>
	/// Orders Notification Interface.
	/// </summary>
	public interface IOrderNotification : IDataChangeNotification
	{
		/// <summary>
		/// Orders the pointer changed notification.
		/// </summary>
		/// <param name="pointer">The pointer.</param>
		void OrderPointerChangedNotification(object pointer);
	}
}
