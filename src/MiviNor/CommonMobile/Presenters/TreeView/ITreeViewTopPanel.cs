namespace MiviNor.CommonMobile.Presenters.TreeView
{
    /// <summary>
    /// Panel shown at the top of a tree view screen; the view casts it to the concrete panel it shows.
    /// </summary>
    public interface ITreeViewTopPanel
    {
    }
}
