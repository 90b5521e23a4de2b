using System.Collections.Generic;
using System.Linq;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    /// <summary>
    /// Class MaterialCellModel.
    /// </summary>
    public class MaterialCellModel : CellModelBase
    {
        /// <summary>
        /// Gets or sets the grades.
        /// </summary>
        /// <value>The grades.</value>
        public List<MaterialItem> Materials { get; set; }

        public MaterialCellModel(List<MaterialItem> grades)
        {
            // This copies the list, so later changes to the caller's list do not affect the cell.
            // A null argument throws.
            Materials = grades.ToList();
        }

        public override string ToString()
        {
            // Letters are joined with no separator. Active letters are upper case and inactive
            // ones lower case, for example P active and m inactive gives "Pm".
            return string.Join("", Materials.Select(x => x.ToString()));
        }
    }
}
