namespace MiviNor.Interface
{
    /// <summary>
    /// Represents the information record about a machine.
    /// </summary>
    public interface IMachineInfo
    {
        #region Properties

        /// <summary>
        /// Gets the unique identifier of the machine.
        /// </summary>
        /// <value>
        /// The unique identifier of the machine.
        /// </value>
        long Id { get; }

        #endregion Properties
    }
}
