namespace MiviNor.Data
{
    using MiviNor.DataContractsInterface;
    using MiviNor.Interface;

    /// <summary>
    /// Miscellaneous material that will be deducted from jobs.
    /// </summary>
    public class MiscItem : IMiscItem
    {
        /// <summary>
        /// Gets the value stored.
        /// </summary>
        public IMiscItemInfo Info { get; private set; }

        /// <summary>
        /// Initializes a new instance of the MiscItem class.
        /// </summary>
        /// <param name="miscItemInfo">
        /// The MiscItemInfo.
        /// </param>
        public MiscItem(IMiscItemInfo miscItemInfo)
        {
            // The info is shared by reference, not copied.
            Info = miscItemInfo;
        }
    }
}
