using MiviNor.Enumerations.Enum;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// An item the user adds by its material number, outside the catalogue.
    /// </summary>
    public class FreeFormToolItemInfo : IFreeFormToolItemInfo
    {
        public string MaterialNumber { get; set; }

        public Brand Brand { get; set; }

        public string OtherBrandText { get; set; }

        public int Quantity { get; set; }
    }
}
