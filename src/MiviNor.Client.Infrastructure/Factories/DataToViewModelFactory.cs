/*
 * Extension and static helpers that turn source-info data into client view models for tool trees,
 * hierarchical tool trees, features, industry solutions, machining sequences, quick-search
 * results, filters and notification or exception messages. The tree builders ask the
 * IToolItemsProvider from the context whether each node is new for the selected brand, and they
 * pass each parent callback on to the view models. Several methods return deferred LINQ queries,
 * some of them parallel, so the view models are built only when the caller enumerates the result.
 * The hierarchical builder links nodes by logical level and the parent's list of logical child
 * ids, recursing through PopulateChildren.
 */
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface.IndustrySolution;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.View_Models.Items;
using MiviNor.Client.Infrastructure.View_Models.IndustrySolution;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface.Provider;
using MiviNor.DataContractsInterface.Filters;

namespace MiviNor.Client.Infrastructure.Factories
{
	public static class DataToViewModelFactory
	{
		public static IEnumerable<ToolItemGroupViewModel> CreateToolItemGroupViewModels(this IList<IToolsSourceInfo> toolsSourceInfoList, IContext context, Action<long, long> actionForParent = default(Action<long, long>))
		{
			// The query is deferred, so every enumeration builds fresh view models and calls
			// IsTreeItemNew again for each node; callers that need stable instances should
			// materialize it.
			var toolTreeViewModels = toolsSourceInfoList.Select(toolsSourceInfoRaw =>
				new ToolItemGroupViewModel(context, toolsSourceInfoRaw, true,
					context.GetCurrentAssembly() ,
					context.GetProvider<IToolItemsProvider>(Brand.BrandDefault)
						.IsTreeItemNew(ClientBranding.Instance.SelectedBrand.Brand, toolsSourceInfoRaw.NodeId),
					actionForParent));
			return (toolTreeViewModels);

		}

		public static List<ToolItemHierarchicalGroupViewModel> CreateToolItemHierarchicalGroupViewModels(this IList<IToolsSourceInfo> toolsSourceInfoList, IContext context, Action<long, long> actionForParent = default(Action<long, long>))
		{
			// Every item must be a hierarchical node, or the result is empty. An empty input
			// passes this check (All is true on no items) and is then rejected by the level-1
			// lookup below.
			var doesNotMatchCondition = !toolsSourceInfoList.All(x => x is IHierarchicalTreeItemsNodeSourceInfo);
			if (doesNotMatchCondition)
			{
				return new List<ToolItemHierarchicalGroupViewModel>();
			}

			var actionNode = toolsSourceInfoList
				.OfType<IHierarchicalTreeItemsNodeSourceInfo>()
				.FirstOrDefault(x => x.LogicalLevel == 1);

			if (actionNode == null)
			{
				return new List<ToolItemHierarchicalGroupViewModel>();
			}

			var allItems = toolsSourceInfoList.OfType<IHierarchicalTreeItemsNodeSourceInfo>().ToList();
			var parent = new ToolItemHierarchicalGroupViewModel(context);

			// Only the first level-1 node becomes a root. Any further level-1 nodes are not added
			// to the result.
			var firstRootElement = allItems.FirstOrDefault(x => x.LogicalLevel == 1);
			if (firstRootElement != null)
			{
				var hierarchicalTreeItemsNodeSourceInfo = new ToolItemHierarchicalGroupViewModel(context, firstRootElement, true,
					context.GetCurrentAssembly(),
					context.GetProvider<IToolItemsProvider>(Brand.BrandDefault)
						.IsTreeItemNew(ClientBranding.Instance.SelectedBrand.Brand, firstRootElement.NodeId),
					actionForParent);

				// The children are filled in before the root is added to the holder, so the
				// returned list carries the complete subtree.
				PopulateChildren(hierarchicalTreeItemsNodeSourceInfo, allItems, context, actionForParent);
				parent.ChildNodes.Add(hierarchicalTreeItemsNodeSourceInfo);
			}

			// The throwaway parent only serves as a container, so the returned list holds at most
			// one root node.
			return parent.ChildNodes;
		}

		/// <summary>
		/// Appends to parent.ChildNodes every node that is one level deeper and is listed in the
		/// parent's LogicalChildren, then recurses into each. For example, a level-1 root with
		/// LogicalChildren {5, 7} gets node 5 only if node 5 is at level 2; node 7 at level 3 is
		/// skipped. Because every recursion step moves one level down, the depth is bounded by the
		/// deepest level present in the list.
		/// </summary>
		private static void PopulateChildren(ToolItemHierarchicalGroupViewModel parent,
			IList<IHierarchicalTreeItemsNodeSourceInfo> toolsSourceInfoList, IContext context,
			Action<long, long> actionForParent = default(Action<long, long>))
		{
			// The children are the nodes one level deeper that this parent lists as its logical children.
			var childNodes = toolsSourceInfoList
					.Where(x => x.LogicalLevel == parent.HierarchicalTreeItemsNodeSourceInfo.LogicalLevel + 1
						&& parent.HierarchicalTreeItemsNodeSourceInfo.LogicalChildren?.Contains(x.NodeId) == true)
					.ToList();
		
            if (childNodes.Any())
			{
				foreach (var child in childNodes)
				{
					var group = new ToolItemHierarchicalGroupViewModel(context, child, true,
						context.GetCurrentAssembly(),
						context.GetProvider<IToolItemsProvider>(Brand.BrandDefault)
							.IsTreeItemNew(ClientBranding.Instance.SelectedBrand.Brand,
								child.NodeId),
						actionForParent,
						parent);
					parent.ChildNodes.Add(group);
					// A child with a null LogicalChildren is a leaf. A non-null but empty list
					// still recurses, finds no matches and returns at once.
					if (child.LogicalChildren != null)
					{
						PopulateChildren(group, toolsSourceInfoList, context, actionForParent);
					}
				}
			}
		}
		/// <summary>
		/// Always returns a list with exactly one entry, the generic no-results notification.
		/// </summary>
		public static List<NotificationMessageViewModel> CreateNotificationMessageViewModelList()
		{
			var NotificationMessageViewModelList = new List<NotificationMessageViewModel>();
			NotificationMessageViewModelList.Add(CreateNoResultsNotificationMessageViewModel());
			return NotificationMessageViewModelList;
		}

		public static NotificationMessageViewModel CreateNoResultsNotificationMessageViewModel()
		{
			return new NotificationMessageViewModel(Resource.NotifyOfAvailableNotification, MessageBoxImage.Information, NotificationMessageViewModel.SupportTypeToShow.PublisherCatalog);
		}
	    /// <summary>
	    /// Builds the text from the rule evaluation errors when there are any. A null list, an
	    /// empty list, or errors that format to blank text all fall back to the standard
	    /// notification resource.
	    /// </summary>
	    public static NotificationMessageViewModel CreateNoResultsRuleEvaluationNotificationMessageViewModel(IList<IRuleEvaluationErrorGroup> errors)
	    {
	        var message = string.Empty;

	        if (errors != null && errors.Any())
	        {
                message = MachiningFeaturesHelper.ToStringMessage(errors);
	        }
            if (string.IsNullOrWhiteSpace(message))
	        {
	            message = Resource.NotifyOfAvailableNotification;
            }

            return new NotificationMessageViewModel(message, MessageBoxImage.Information, NotificationMessageViewModel.SupportTypeToShow.PublisherCatalog);
        }

        public static NotificationMessageViewModel CreateWarningNotificationMessageViewModel(string message)
        {
            // Warnings carry SupportTypeToShow.None, unlike the information messages here, which
            // offer the publisher catalog.
            return new NotificationMessageViewModel(message, MessageBoxImage.Warning, NotificationMessageViewModel.SupportTypeToShow.None);
        }

		public static NotificationMessageViewModel CreateNoResultsSolutionRequestViewModel()
		{
			return new NotificationMessageViewModel(Resource.RequestCustomSolution, MessageBoxImage.Information, NotificationMessageViewModel.SupportTypeToShow.PublisherCatalog);
		}
		public static List<ExceptionMessageViewModel> CreateExceptionMessageViewModelList()
		{
			var ExceptionMessageViewModelList = new List<ExceptionMessageViewModel>();
			ExceptionMessageViewModelList.Add(new ExceptionMessageViewModel());
			return ExceptionMessageViewModelList;
		}


		public static IEnumerable<FeatureGroupViewModel> CreateFeatureItemGroupViewModels(List<IFeatureSourceInfo> featuresSourceInfoList, IToolAssembly assembly, Action<long, long> actionForParent = default(Action<long, long>))
		{
			// AsOrdered keeps the input order even though the construction runs in parallel. It is
			// also deferred, so the constructors run on worker threads when the result is
			// enumerated.
			var FeatureGroupList = featuresSourceInfoList.AsParallel().AsOrdered().Select(
				p => new FeatureGroupViewModel(p, assembly, actionForParent));

			return FeatureGroupList;
		}

		public static IEnumerable<IndustrySolutionNodeViewModel> CreateIndustrySolutionNodeViewModels(IList<IIndustrySolutionSourceInfo> industrySolutionSourceInfos
			, IIndustrySolutionHandle industrySolutionHandle, IContext context = default(IContext), Action<long, long> actionForParent = null)
		{
			var IndustrySolutionNodeViewModelList =
				industrySolutionSourceInfos.AsParallel().AsOrdered().Select(
					p => new IndustrySolutionNodeViewModel(context, p, industrySolutionHandle, actionForParent));
			return IndustrySolutionNodeViewModelList;
		}

		public static IEnumerable<MachiningFeatureSequenceViewModel> CreateMachiningFeatureSequencesViewModels(IToolAssembly assembly,
			IList<IToolSelectorSequenceExt> sequencesList, long featureId, Dictionary<string, string> parameters, Units unit, long machineId,
			long machineComponentId)
		{
			// Regular sequences keep their input order and are materialized here. For example, [A,
			// Custom1, B, Custom2] yields [Custom1, A, B]: only the first custom sequence is used,
			// and it is placed at the front below.
			var sequences = sequencesList.AsParallel().AsOrdered().Where(x => !(x is CustomToolSelectorSequence)).Select(p => new MachiningFeatureSequenceViewModel(p, featureId, parameters, assembly, unit, machineId, machineComponentId))
				.ToList();

			var customSequenceToUp = sequencesList.FirstOrDefault(x => x is CustomToolSelectorSequence) as CustomToolSelectorSequence;
			if (customSequenceToUp != null)
			{
				// MachiningFeatureCustomToolSequenceViewModel can go into this list, so it is a
				// MachiningFeatureSequenceViewModel; the custom entry always takes index 0.
				sequences.Insert(0, new MachiningFeatureCustomToolSequenceViewModel(customSequenceToUp, featureId, parameters, assembly, unit, machineId, machineComponentId));
			}

			return sequences;
		}
		
		public static void CreateQuickSearchResultItemsViewModels(IToolAssembly assembly, IQuickSearchSourceInfo searchSourceInfo,
			out List<QuickSearchResultItemViewModel> activeResults, out List<QuickSearchResultItemViewModel> obsoleteResults)
		{
			// Both out lists are assigned before the null check, so callers always get non-null
			// lists, which are empty when there is no source.
			activeResults = new List<QuickSearchResultItemViewModel>();
			obsoleteResults = new List<QuickSearchResultItemViewModel>();
			if (searchSourceInfo == null) return;

			if (searchSourceInfo.NodeList != null)
			{
				// Nodes come first, sorted ascending by description. The OrderBy sets the final
				// order, since this parallel query is not AsOrdered.
				activeResults.AddRange(
					searchSourceInfo.NodeList.AsParallel().Select(n => new QuickSearchResultNodeViewModel(n, assembly))
						.OrderBy(n => n.NodeDescription));
			}

			if (searchSourceInfo.ProductList != null)
			{
				activeResults.AddRange(
					searchSourceInfo.ProductList.AsParallel().Where(product => product.IsActive).Select(p => new QuickSearchResultProductViewModel(p, assembly)).OrderByDescending(n => n.OrderNumber));
				// Only inactive products that have a replacement are listed as obsolete. Inactive
				// products without a replacement appear in neither list.
				obsoleteResults.AddRange(
					searchSourceInfo.ProductList.AsParallel().Where(product => !product.IsActive && product.HasReplacement).Select(p => new QuickSearchResultProductViewModel(p, assembly)).OrderByDescending(n => n.OrderNumber));
			}
		}

		public static IList<FiltersGroupViewModel> CreateGroupedFilterListsViewModel(IGroupedFilters groupedFilters)
	    {
	        // A null input gives null, not an empty list, so callers must check for it.
	        if (groupedFilters == null) return null;

	        // Hidden filters are dropped from each group. The group itself is kept even when all
	        // of its filters are hidden.
	        return groupedFilters.Select(filterGroup => 
	                new FiltersGroupViewModel(filterGroup, filterGroup.Filters.Where(r => !r.IsHidden).Select(CreateFilterInformationViewModel)))
	                .ToList();
	    }

	    static FilterInformationViewModel CreateFilterInformationViewModel(IFilterInformation<IFilterBase> filterInformation)
	    {
	        // Unit-based filters that FilterViewModelFactory cannot map (it returns null) are
	        // removed. The remaining flags and the operator are copied over unchanged.
	        return new FilterInformationViewModel(filterInformation.SelectType, filterInformation.SpecialType, 
                filterInformation.UnitsBasedFilters.Select(FilterViewModelFactory.CreateFilterViewModel).Where(filterViewmodel => filterViewmodel != null).ToList(), 
                filterInformation.IsActive, filterInformation.CurrentOperator, filterInformation.Persist, filterInformation.IsHidden, filterInformation.SingleValueMatchesAll);
	    }
	}
}
