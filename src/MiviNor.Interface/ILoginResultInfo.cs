namespace MiviNor.Interface
{
    /// <summary>
    /// Login outcome; the covariant T lets a result for a derived type be used where a base type is
    /// expected.
    /// </summary>
    public interface ILoginResultInfo<out T> where T : class
    {
        /// <summary>
        /// Gets a value indicating whether this instance is success.
        /// </summary>
        bool Success { get; }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        string Message { get; set; }

        /// <summary>
        /// Read LoginInfo only when Success is true; otherwise check Message.
        /// </summary>
        T LoginInfo { get; }
    }
}
