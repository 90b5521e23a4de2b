namespace MiviNor.Interface
{
    /// <summary>
    /// Stock quantity of an item at one location.
    /// </summary>
    public interface IAvailabilityInfo
    {
        /// <summary>
        /// The availability quantity of the item.
        /// </summary>
        int Quantity { get; }

        /// <summary>
        /// The location of the item.
        /// </summary>
        string Location { get; }
    }
}
