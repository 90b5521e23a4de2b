/*
 * Builds cells for a Telerik tree list whose rows are ExpandoObjects. When a row holds a non-null
 * value under the key named by the column's binding path, the cell is a Button styled from the
 * view's resources, with a MaterialNumberViewModel built from BrandingItem and that value's text.
 * Otherwise, or if anything throws, the default cell is used.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Artwork;
using MiviNor.Common;
using MiviNor.Common.Core;
using MiviNor.WPFControls.Converters;
using Telerik.Windows.Controls.GridView;

namespace MiviNor.WPFControls.Helpers
{
    public class MaterialNumberDataColumn : Telerik.Windows.Controls.GridViewDataColumn
    {
        public ClientBrandingItem BrandingItem { get; set; }

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            try
            {
                var view = Parent as Telerik.Windows.Controls.RadTreeListView;
                if (view != null)
                {
                    var expandoItem = dataItem as ExpandoObject;
                    var materialNumber = expandoItem != null ? (expandoItem as IDictionary<string, object>).GetValueOrDefault(this.DataMemberBinding.Path.Path) : null;
                    if (materialNumber != null)
                    {
                        var materialNumberViewModel = new MaterialNumberViewModel(this.BrandingItem, materialNumber.ToString());
                        // Example: binding path Number with a row value of 1234 passes "1234" to
                        // the view model. A missing style key makes FindResource throw, and the
                        // catch then returns the default cell.
                        return new Button {DataContext = materialNumberViewModel, Style = view.FindResource("MaterilaNumberStyle") as Style};
                    }
                }
                return base.CreateCellElement(cell, dataItem);
            }
            catch (Exception)
            {
                return base.CreateCellElement(cell, dataItem);
            }
        }
    }
}
