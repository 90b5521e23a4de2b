namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates functionality for accessing the user's machine.
    /// </summary>
    public interface IMachine
    {
        #region Properties
        /// <summary>
        /// Gets information about a Machine.
        /// </summary>
        IMachineInfoExtended Info { get; }
        #endregion Properties
    }
}
