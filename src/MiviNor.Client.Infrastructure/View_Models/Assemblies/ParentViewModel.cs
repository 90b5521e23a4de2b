/*
 * An assembly node whose depth comes from its optional parent folder: 0 with no folder, otherwise
 * the folder's level plus one, so a folder at level 2 gives 3.
 */
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Assemblies
{
	public class ParentViewModel : AssemblyNodeViewModel
	{
		public ParentViewModel(ItemOriginType targetType) : base(targetType)
		{
		}

		public AssemblyFolderViewModel ParentFolder { get; set; }

		public override int Level
		{
			get
			{
				return ParentFolder != null ? ParentFolder.Level + 1 : 0;
			}
		}
	}
}
