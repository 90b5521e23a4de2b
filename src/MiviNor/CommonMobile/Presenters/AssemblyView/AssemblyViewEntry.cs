/*
 * Plain data holder for one assembly entry, with its catalog number, grade, order number, image,
 * spare parts and tool item; it has no logic of its own.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    public class AssemblyViewEntry
    {
        public string CatalogNumber { get; set; }

        public string Grade { get; set; }

        public string OrderNumber { get; set; }

        public string Image { get; set; }

        public IList<IToolProductSparePart> SpareParts { get; set; }

        public IToolItem ToolItem { get; set; }
    }
}
