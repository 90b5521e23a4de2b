/*
 * Material drop-down adapter for string display items that shows each item's ObjectData.Value as
 * its text, with no material code and no count.
 */
using MiviNor.Interface;

namespace MiviNor.UI.Droid.Infrastructure
{
    class DropDownListMaterialStandardsAdapter : DropDownListMaterialAdapterBase<IObjectDisplayInfo<string>>
	{
        protected override string GetItemText(ISelectableObject<IObjectDisplayInfo<string>> item)
		{
		    return item.ObjectData.Value;
		}

		protected override string GetItemMaterialCode(ISelectableObject<IObjectDisplayInfo<string>> item)
		{
			return null;
		}

		protected override string GetItemCount(ISelectableObject<IObjectDisplayInfo<string>> item)
		{
			return null;
		}
	}
}
