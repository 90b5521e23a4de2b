namespace MiviNor.CommonMobile.Models
{
    /// <summary>
    /// Transition type for navigation bar.
    /// </summary>
    public enum TransitionTypeForNavigationBar
    {
        /// <summary>
        /// Normal navigation in header.
        /// </summary>
        Normal,

        /// <summary>
        /// Navigation going back to child header.
        /// </summary>
        Back,

        /// <summary>
        /// Navigation going deep into child header.
        /// </summary>
        Forward,
    }
}
