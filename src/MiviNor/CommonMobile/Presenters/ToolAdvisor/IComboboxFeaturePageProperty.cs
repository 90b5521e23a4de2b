/*
 * A feature page property chosen from a list of machining feature enum items, with an image.
 */
using System.Collections.Generic;
using MiviNor.Interface;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
	public interface IComboboxFeaturePageProperty : IFeaturePagePropertyBase
	{
		IMachiningFeatureEnumItem SelectedValue{ get; set; }
		IList<IMachiningFeatureEnumItem> SelectableValues{ get; }
		string Image { get; }
	}
}
