namespace MiviNor.Interface
{
    /// <summary>
    /// Wraps a reference to the underlying object needed to access an import collection like the items in 
    /// a selected tree node.
    /// </summary>
    public interface IDataPointer
    {
        /// <summary>
        /// Untyped, so each consumer must know the actual type to cast to.
        /// </summary>
        object Pointer { get; }
    }
}
