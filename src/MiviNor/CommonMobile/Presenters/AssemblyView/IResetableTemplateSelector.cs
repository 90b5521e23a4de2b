namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    /// <summary>
    /// The ResetableTemplateSelector interface.
    /// </summary>
    public interface IResetableTemplateSelector
    {
        /// <summary>
        /// The reset.
        /// </summary>
        void Reset();
    }
}
