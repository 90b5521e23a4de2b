using MiviNor.Interface.IndustrySolution;

namespace MiviNor.Client.Infrastructure.Activities
{
  using MiviNor.Client.Infrastructure.ViewModels;
  using MiviNor.Interface;
  using MiviNor.Interface.ProductTree;

  /// <summary>
  /// Define actions applied to search
  /// </summary>
  public interface ISearchActions
  {
    /// <summary>
    /// Activate search
    /// </summary>
    void Start();

    /// <summary>
    /// Activate tool advisor
    /// </summary>
    /// <param name="feature">Selected feature, null if none selected</param>
    void StartToolAdvisor(IFeature feature = null);

    /// <summary>
    /// Update filters using scoreboard data
    /// </summary>
    void UpdateFilters();

    /// <summary>
    /// Search with quick search mode
    /// </summary>
    void StartQuickSearch();

    /// <summary>
    /// Search with industry solution
    /// </summary>
    void StartIndustrySolution();

    /// <summary>
    /// Search with custom tool
    /// </summary>
    void StartCustomTool();

    /// <summary>
    /// Select the product in the artwork view
    /// </summary>
    /// <param name="productObjectId">Product Id</param>
    /// <returns>True is the product is selected</returns>
    bool SelectProductInArtworkView(long productObjectId);

    /// <summary>
    /// Get the filter selection view-model
    /// </summary>
    /// <returns>The filter selection view-model</returns>
    FilterSelectionViewModel GetFilterSelectionViewModel();

    /// <summary>
    /// Display item details in html browser
    /// </summary>
    /// <param name="childId">Child branded node id - can be ToolItem or ClassificationNode</param>
    /// <param name="parentNodeId">Used to determine whether the tool belongs to the application else it belongs to the material.</param>
    /// <param name="isForCustomTool">Whether the tool is a custom tool or not.</param>
    /// <param name="msObjectId">Manufacturing solution object ID containing the toolItem.</param>
    /// <param name="toolItem">Tool item to display. To be used only if the tool can be browsed online.</param>
    void DisplayToolItemDetails(IBrandedNodeId childId, IBrandedNodeId parentNodeId, bool isForCustomTool = false, long? msObjectId = null, IToolItem toolItem = null);

    /// <summary>
    /// Display item details in HTML browser using order ID
    /// </summary>
    /// <param name="childId">Child order id</param>
    /// <param name="childOrderId">Child order gid</param>
    void DisplayToolItemDetailsUsingOrderId(long childId, long childOrderId);

    /// <summary>
    /// Build the parameters defining the current industry solution 
    /// </summary>
    /// <returns>the parameters defining an industry solution</returns>
    IIndustrySolutionHandle GetIndustrySolutionHandle();

    /// <summary>
    /// Resets the rank properties tab
    /// </summary>
    void ResetRankingPropertiesViewModel();
  }
}
