namespace MiviNor.Mobile.CommonPCL
{
    /// <summary>
    /// What the data layer asks of the platform for a downloaded file.
    /// </summary>
    public interface IDalRequiredWorkflowAggregator
    {
        void OpenDownloadedFile(string file);

        void ShareDownloadedFile(string file);
    }
}
