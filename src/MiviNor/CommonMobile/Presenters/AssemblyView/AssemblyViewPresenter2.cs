/*
 * Builds the mobile model for a tool assembly screen. CreateModelAsync awaits the assembly and
 * then runs CreateModel through TaskHelper. CreateModel first makes the assembly the job's current
 * one and wraps it in a ToolAssemblyPageViewModel, which is initialized, entered and registered
 * with the workflow aggregator. The second overload then turns that page into an
 * AssemblyViewPresenterModel. It waits on the page's pending work and, if that fails, returns
 * early with a retry error; otherwise it attaches the spreadsheet, double-tap handling, messages
 * and the feeds-and-speeds action. ConvertToTableView flattens the page's items into table rows,
 * placing spare parts directly after their tool.
 */
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.CommonMobile.Presenters.AssemblyView.MenuItems;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Client.Infrastructure.View_Models;
using System.Collections.ObjectModel;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.MobilePresenters.Models;
using static MiviNor.CommonMobile.Presenters.AssemblyView.CatalogGradeOrderTableViewEntry;
using MiviNor.CommonMobile.Presenters.AssemblyView;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    /// <summary>
    /// Keeps only the collaborators passed to the constructor; per-assembly state lives in the
    /// models it builds and in the user's current job.
    /// </summary>
    public class AssemblyViewPresenter2
    {
        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly Activity _activity;
        private readonly DownloadModelDropDownGenerator _downloadModelDropDownGenerator;
        private readonly IUser _user;
        /// <summary>
        /// Supplies the navigation bar set on every model built by the ToolAssemblyPageViewModel
        /// overload of CreateModel.
        /// </summary>
        INavigationBarModelProducer2 _navigationBarModelProducer2;

        #region Constructor
        public AssemblyViewPresenter2(IWorkflowAggregator workflowAggregator, Activity activity, INavigationBarModelProducer2 navigationBarModelProducer2,  DownloadModelDropDownGenerator downloadModelDropDownGenerator, IUser user)
        {
            _user = user;
            _workflowAggregator = workflowAggregator;
            _activity = activity;
            _downloadModelDropDownGenerator = downloadModelDropDownGenerator;
            _navigationBarModelProducer2 = navigationBarModelProducer2;
        }
        #endregion
        /// <summary>
        /// Any exception, whether thrown by the awaited assembly task or by model creation, goes to
        /// Bootstrapper.HandleException, and the caller then receives null instead of a model, so
        /// callers must check for null.
        /// </summary>
        public async Task<AssemblyViewPresenterModel> CreateModelAsync(Task<IToolAssembly> toolAssemblyTask)
        {
            IToolAssembly toolAssembly = null;
            try
            {
                toolAssembly = await toolAssemblyTask;
                return await TaskHelper.StartNewFromCreateModel<AssemblyViewPresenterModel>(() => CreateModel(toolAssembly));
            }
            catch (Exception ex)
            {
                Bootstrapper.HandleException(ex);
                return null;
            }
        }



        /// <summary>
        /// Defines the status column. It is visible by default and filterable only when asked,
        /// since filterable defaults to false.
        /// </summary>
        public static SpreadsheetColumnDefinition CreateStatusCellColumnTemplateSelector(bool filterable = false)
        {
            return new SpreadsheetColumnDefinition(nameof(AssemblyNodeViewModel.ItemStatusMessage))
            {
                Header = Common.ClientLocalizableResources.Resource.Status,
                IsVisible = true,
                IsFilterable = filterable,
                CellTemplateSelector = new GenericCellTemplateSelector((model, columnValue) =>
                {
                    AssemblyNodeViewModel view = model as AssemblyNodeViewModel;
                    // Rows that are not AssemblyNodeViewModel, or whose status is hidden, get an
                    // empty cell with its drop-down hidden rather than a missing cell.
                    if (view == null || !view.IsStatusVisible)
                        return new FirstCellModel("", DropDownState.Hidden);

                    // Visible statuses show the message text plus the status image, converted to a
                    // mobile image path.
                    var result = new FirstCellModel(view.ItemStatusMessage, DropDownState.Hidden)
                    {
                        Image = view.StatusImageSource.UriToMobileImagePath(),
                    };

                    return result;
                })
                {
                    IsDeepLevelAware = false
                }
            };
        }

        /// <summary>
        /// Order matters here: forward navigation actions are cleared and the assembly is set as
        /// the job's current assembly before the page view model is created. The page is then
        /// initialized, entered and registered as the active view model for data access, and only
        /// then passed to the overload that builds the model.
        /// </summary>
        public AssemblyViewPresenterModel CreateModel(IToolAssembly toolAssembly)
        {
            Logger.Log.Info("AssemblyViewPresenter Create Model: Id-{0}", toolAssembly.Info.Id);
            NavigationBarModel.ClearForwardActions();
            toolAssembly.SetPointerToSelf();
            _user.CurrentJob.CurrentToolAssembly = toolAssembly;

            var toolAssemblyPage = new ToolAssemblyPageViewModel(_workflowAggregator.ApplicationContext, _activity);
            toolAssemblyPage.Initialize(toolAssembly);
            toolAssemblyPage.Enter();
            _workflowAggregator.SetActiveViewModelForDal(toolAssemblyPage);

            return CreateModel(toolAssemblyPage);
        }

        /// <summary>
        /// The navigation bar is generated before anything can fail, so the error path below can
        /// still attach a retry to it.
        /// </summary>
        public AssemblyViewPresenterModel CreateModel(ToolAssemblyPageViewModel toolAssemblyPage)
        {
            var toolAssembly = toolAssemblyPage.GetCurrentAssembly();
            Logger.Log.Info("AssemblyViewPresenter Create Model: Id-{0}", toolAssembly.Info.Id);
            var model = new AssemblyViewPresenterModel(_workflowAggregator, toolAssembly, _downloadModelDropDownGenerator, toolAssemblyPage)
            {
                NavigationBarModel = _navigationBarModelProducer2.GenerateNavigation(toolAssembly)
            };
         
            try
            {
                // Wait blocks the calling thread until the page's async work has finished; a
                // failure surfaces here as an exception.
                toolAssemblyPage.ExecuteAsyncTask.Wait();
            }
            catch (Exception ex)
            {
                // On failure the model is returned early, carrying only the retry-enabled error.
                // It has no spreadsheet, messages, double-tap or feeds-and-speeds action.
                var exceptionModel = Bootstrapper.CreateErrorViewModel(ex);
                var modelWithRetry = model.AddRetryToExceptionModel(exceptionModel, model.NavigationBarModel);
                model.ExceptionMessage = modelWithRetry;
                return model;
            }
            
            // A null message collection is treated as empty, so ErrorsAndWarnings is always a
            // list, possibly with zero items.
            var resultMessages = (toolAssemblyPage.ErrorAndWarningMessages ?? new ObservableCollection<ResultMessageViewModel>())
                .Select(x => MessageItemViewModel.FromDesktop(x)).ToList();

            model.Initialize();

            model.SpreadsheetCreator = new SpreadsheetFromDalModelCreator(null, new List<SpreadsheetColumnDefinition<KeyValueModel>>());
            model.RegenerateSpreadsheet();
            // Double tap prefers editing over details: edit runs if its button exists and is
            // enabled, otherwise details under the same test, and if neither qualifies nothing
            // happens.
            model.SpreadSheet.DoubleTapAction = () =>
            {
                if(model.EditButton != null && model.EditButton.Enabled)
                {
                    model.EditButton.Action();
                    return;
                }
                if (model.DetailsButton != null && model.DetailsButton.Enabled)
                {
                    model.DetailsButton.Action();
                    return;
                }
            };

            model.ErrorsAndWarnings = resultMessages;

            model.ShowFeedsAndSpeeds = () =>
            {
                // When the assembly reports no feeds-and-speeds data, the action returns silently
                // instead of opening the screen.
                if (toolAssembly.IsFeedsAndSpeedsDataAvailable == false)
                    return;

                _workflowAggregator.ShowFeedsAndSpeeds(toolAssembly);
            };

            model.ShowNoRelatedItems = false;
            Logger.Log.Debug("AssemblyViewPresenter Create Model End: Id-{0}", toolAssembly.Info.Id);
            return model;
        }

        /// <summary>
        /// Returns an empty list when the page or its items are null. Each item becomes an
        /// add-related row or a tool row, and any other item type is skipped. For example, a tool
        /// with two spare parts yields three rows: the tool, then both spares.
        /// </summary>
        private BindingList<CatalogGradeOrderTableViewEntry> ConvertToTableView(ToolAssemblyPageViewModel toolAssemblyPage, IToolAssembly currentToolAssembly)
        {
            var solidEditViewEntries = new BindingList<CatalogGradeOrderTableViewEntry>();
            if (toolAssemblyPage == null || toolAssemblyPage.AssemblyToolItems == null)
                return solidEditViewEntries; //emptylist

            foreach (var assemblyViewEntry in toolAssemblyPage.AssemblyToolItems)
            {
                var relatedItemEntry = assemblyViewEntry as AddRelatedItemViewModel;
                var assemblyItemEntry = assemblyViewEntry as AssemblyToolItemViewModel;

                if (relatedItemEntry != null)
                {
                    // The image falls back to the default client brand when the item has no brand.
                    // Grade and order number are blank for this kind of row.
                    var addRelatedItemEntry = new AddRelatedItemTableViewEntry()
                    {
                        DalModel = relatedItemEntry,
                        Image = ImagePathProvider.Instance.GetImagePath(relatedItemEntry.ImageName, relatedItemEntry.Brand ?? ClientBranding.Instance.DefaultBrand),
                        Grade = "",
                        OrderNumber = "",
                        CatalogNumber = relatedItemEntry.CatalogNumber,
                        Add = () =>
                        {
                            // The item's press command runs first, and only then is the screen for
                            // the assembly's cursor shown.
                            relatedItemEntry.PressedCommand.Execute(null);
                            _workflowAggregator.ShowScreenFromToolAssemblyCursor(currentToolAssembly);
                            return TaskHelper.CompletedTask;
                        }

                    };

                    solidEditViewEntries.Add(addRelatedItemEntry);
                }
                else if (assemblyItemEntry != null)
                {
                    // The selection is set before the entry is built, so the delete and edit
                    // CanExecute checks below are evaluated while this item is selected.
                    toolAssemblyPage.SelectedNode = assemblyItemEntry;

                    var toolEntry = new AssemblyViewTableEntry(assemblyItemEntry.ToolItem.Info.ObjectId,0, currentToolAssembly)
                    {
                        DalModel = assemblyItemEntry,
                        CatalogNumber = assemblyItemEntry.CatalogNumber,
                        OrderNumber = assemblyItemEntry.OrderNumber,
                        Grade = assemblyItemEntry.Grade ?? "",
                        Image = assemblyItemEntry.ItemImage.UriToMobileImagePath(),
                        ProductDescription = assemblyItemEntry.Name,
                        IsSubItem = false,
                        IsCollapsed = true, // expand and collapse of a lists is default collapse.
                        IsDetailsEnabled = true,
                        Details = () =>
                        {
                            // The selection is set again because the loop leaves it on the last
                            // tool item processed.
                            toolAssemblyPage.SelectedNode = assemblyItemEntry;
                            toolAssemblyPage.DetailsToolItemPublic();
                            return TaskHelper.CompletedTask;
                        },
                        IsDownloadEnabled = true,                    
                        IsDeleteEnabled = toolAssemblyPage.DeleteToolCommand.CanExecute(null),
                        IsEditEnabled = toolAssemblyPage.EditToolCommand.CanExecute(null)                 
                    };
                    // Only SparePartViewModel children become sub-rows; other child types are
                    // ignored.
                    foreach (var item in assemblyItemEntry.Items)
                    {
                        var spare = item as SparePartViewModel;
                        if (spare != null)
                        {
                            // Passes 0 and 1 where the tool row passes its object id and 0. Spare
                            // rows start hidden with every action disabled, and a missing order
                            // number shows as " - ".
                            var spareEntry = new AssemblyViewTableEntry(0, 1, currentToolAssembly)
                            {
                                CatalogNumber = spare.CatalogNumber,
                                OrderNumber = spare.OrderNumber ?? " - ",
                                ProductDescription = spare.Name,
                                Grade = spare.Grade ?? "",
                                Image = spare.ItemImage.UriToMobileImagePath(),
                                IsSubItem = true,
                                IsVisible = false,
                                IsDetailsEnabled = false,
                                IsDeleteEnabled = false,
                                IsEditEnabled = false,
                                IsDownloadEnabled = false,
                                Delete = null,
                                Edit = null

                            };
                            toolEntry.SubItems.Add(spareEntry);
                        }
                    }

                    solidEditViewEntries.Add(toolEntry);
                    // Sub-rows go into the same flat list straight after their parent, so the
                    // table order is each tool followed by its spares.
                    foreach (var subItems in toolEntry.SubItems)
                    {
                        solidEditViewEntries.Add(subItems);
                    }
                }
            }
            return solidEditViewEntries;
        }
    }
}
