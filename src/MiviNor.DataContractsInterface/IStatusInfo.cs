namespace MiviNor.DataContractsInterface
{
    /// <summary>
    /// The property is nullable, so null means the state is unknown.
    /// </summary>
    public interface IStatusInfo
    {
        /// <summary>
        /// Indicates wether the entity to wich the info belongs was recently added.
        /// </summary>
        bool? IsActive { get; }
    }
}
