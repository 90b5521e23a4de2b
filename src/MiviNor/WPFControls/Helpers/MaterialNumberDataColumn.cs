/*
 * A Telerik GridViewDataColumn that also holds a branding item and a string map from material
 * number to hyperlink.
 */
namespace MiviNor.WPFControls.Helpers
{
    using MiviNor.Client.Infrastructure.Managers;
    using System.Collections.Generic;
    using Telerik.Windows.Controls;

    public class MaterialNumberDataColumn : GridViewDataColumn
    {
        public ClientBrandingItem BrandingItem { get; set; }

        public Dictionary<string, string> MaterialNumberToHyperlink { get; set; }
    }
}
