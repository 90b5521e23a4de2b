/*
 * An assembly node that can carry a long object id, set only by the second constructor and
 * otherwise left at zero.
 */
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Assemblies
{
	public class CatalogToolItemViewModel : AssemblyNodeViewModel
	{
		public CatalogToolItemViewModel(ItemOriginType targetType) : base(targetType)
		{
		}

		public CatalogToolItemViewModel(long objectId, ItemOriginType targetType) : base(targetType)
		{
			ObjectId = objectId;
		}

		public long ObjectId
		{
			get;
			private set;
		}
	}
}
