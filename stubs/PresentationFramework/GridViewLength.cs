// Stands in for Telerik's Telerik.Windows.Controls.GridViewLength and GridViewLengthUnitType (Telerik UI for WPF)
// in the mobile flavour, where grid helpers size columns that are only read as data; no served package gives
// them to a net10.0 library.
namespace Telerik.Windows.Controls
{
    public enum GridViewLengthUnitType
    {
        Auto,
        Pixel,
        SizeToCells,
        SizeToHeader,
        Star
    }

    public struct GridViewLength
    {
        public GridViewLength(double value, GridViewLengthUnitType unitType)
        {
            Value = value;
            UnitType = unitType;
        }

        public double Value { get; }

        public GridViewLengthUnitType UnitType { get; }
    }
}
