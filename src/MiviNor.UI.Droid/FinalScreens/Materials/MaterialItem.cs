using System;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.DataContractsInterface;
using MiviNor.UI.Droid.FinalScreens.Jobs.Materials;

namespace MiviNor.UI.Droid.FinalScreens.Materials
{
	/// <summary>
	/// Material cell item for common usage.
	/// Contains all the necessary logic.
	/// </summary>
	public class MaterialItem
	{
		/// <summary>
		/// Gets or sets the material group.
		/// </summary>
		/// <value>The group.</value>
		public string Group { get; set; }

		/// <summary>
		/// Gets or sets the combined text which is ready to be presented.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the native color.
		/// </summary>
		/// <value>The color.</value>
		public Android.Graphics.Color Color { get; set; }

		/// <summary>
		/// Gets or sets the action that should be fired on selecting the material.
		/// </summary>
		public Action SelectMaterial { get; set; }

		/// <summary>
		/// The indexer throws if MajorMaterialGroup has no color entry; the label provider checks
		/// first, this method does not.
		/// </summary>
		public static MaterialItem FromMaterialDescription(IMaterialDescription description)
		{
			var color = MaterialColorHelper.Colors[description.MajorMaterialGroup];

			var item = new MaterialItem
			{
				Group = description.MaterialGroup,
				Description = description.Description,
				Color = color.ToAndroidColor()
			};

			return item;
		}
	}
}
