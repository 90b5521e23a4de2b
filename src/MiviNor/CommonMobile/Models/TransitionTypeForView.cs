namespace MiviNor.CommonMobile.Models
{
    /// <summary>
    /// Transition animation for a view. DeepInTree is used for moving to a tree child and back.
    /// </summary>
    public enum TransitionTypeForView
    {
        /// <summary>
        /// Normal navigation in view.
        /// </summary>
        Normal,

        /// <summary>
        /// Navigation going back.
        /// </summary>
        Back,

        /// <summary>
        /// Navigation going forward.
        /// </summary>
        Forward,

        /// <summary>
        /// Navigation to child in tree and back.
        /// </summary>
        DeepInTree,
    }
}
