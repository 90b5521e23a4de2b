using System.ComponentModel.Composition;

using MiviNor.Client.Infrastructure.Services;

namespace MiviNor.Client.UI.Services
{
  [Export(typeof(IDistributorService))]
  public class DistributorService : IDistributorService
  {
    /// <summary>
    /// Process.Start hands the URL to the shell, which opens the default browser. It returns
    /// without waiting for the page.
    /// </summary>
    public void FindDistributor(string distributorUrl)
    {
      // Launch browser. If distributor's website does not load, cannot do anything
      // about it.
      System.Diagnostics.Process.Start(distributorUrl);
    }
  }
}
