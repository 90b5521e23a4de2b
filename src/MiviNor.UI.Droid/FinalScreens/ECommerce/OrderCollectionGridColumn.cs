namespace MiviNor.UI.Droid.FinalScreens.ECommerce
{
	/// <summary>
	/// Columns of the orders grid whose width OrdersCollectionFragment caps, by column index.
	/// </summary>
	public enum OrderCollectionGridColumn
	{
		CustomerName,
		DistributorName,
		ShipToName
	}
}
