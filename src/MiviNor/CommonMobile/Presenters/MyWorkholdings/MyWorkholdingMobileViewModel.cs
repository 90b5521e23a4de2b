/*
 * Supplies the mobile toolbar and spreadsheet layout for a list of assemblies and their items, on
 * top of ToolLibraryMobileViewModel. CreateButtons wraps commands of DalViewModel in button
 * models, pushing the slower ones onto the thread pool and handing their tasks to LoadingTask or
 * NonUiLoadingTask. UpdateButtonsState later reads the same commands' CanExecute to enable those
 * buttons, so it depends on CreateButtons having assigned the button properties first. Two column
 * builders describe the item grid and the assembly grid, and DownloadModel turns the selected node
 * into a download menu raised through OnShowDownloadMenu.
 */
namespace MiviNor.CommonMobile.Presenters.MyWorkholdings
{
  using System.Collections.Generic;
  using System.Threading.Tasks;
  using MiviNor.Client.Infrastructure;
  using MiviNor.Client.Infrastructure.Assemblies.ToolLibrary;
  using static MiviNor.CommonMobile.Logger;
  using MiviNor.MobilePresenters.ComponentsOverrides.SpreadSheet.SpreadsheetTemplates;
  using MiviNor.MobilePresenters.Helpers;
  using MiviNor.CommonMobile.Helpers;
  using MiviNor.CommonMobile.Interfaces;
  using MiviNor.CommonMobile.Presenters.AssemblyView;
  using MiviNor.CommonMobile.Presenters.AssemblyView.MenuItems;
  using MiviNor.CommonMobile.Presenters.Jobs;
  using MiviNor.CommonMobile.Presenters.MyTools;
  using MiviNor.CommonMobile.Presenters.TaskPanel;
  using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;

  public class MyWorkholdingMobileViewModel : ToolLibraryMobileViewModel
  {
    public MyWorkholdingMobileViewModel(IWorkflowAggregator workflowAggregator, DownloadModelDropDownGenerator downloadModelDropDownGenerator) : base(workflowAggregator, downloadModelDropDownGenerator)
    {
    }

    public override void Initialize(ToolLibraryViewModel viewModel)
    {
      base.Initialize(viewModel);
    }

    /// <summary>
    /// These button properties are assigned only inside CreateButtons and stay null until it has
    /// run.
    /// </summary>
    public ButtonWithImageModel CreateNewButton { get; set; }

    public ButtonWithImageModel NewFolderButton { get; set; }

    public ButtonWithImageModel DownloadModelButton { get; set; }

    public ButtonWithImageModel DeleteButton { get; set; }

    public ButtonWithImageModel DetailsButton { get; set; }

    public ButtonWithImageModel RenameButton { get; set; }

    public ButtonWithImageModel CopyToolButton { get; set; }

    public ButtonWithImageModel OpenButton { get; set; }

    protected override List<ButtonWithImageModel> CreateButtons()
    {
      CreateNewButton = new ButtonWithImageModel("/Icons/FromDesktop/assembly.png", ClientLocalizableResources.Resource.CreateNewAssembly,
        () =>
        {
          // Runs the command on a pool thread and returns whatever task it left in
          // ExecuteAsyncTask; Unwrap makes createTask finish only when that inner task does, not
          // when the command call returns.
          var createTask = Task.Factory.StartNew(() =>
          {
            DalViewModel.CreateAssemblyCloneCommand.Execute(null);
            // A null ExecuteAsyncTask becomes a completed task, so the unwrapped task still has a
            // task to follow.
            return DalViewModel.ExecuteAsyncTask ?? TaskHelper.CompletedTask;
          }).Unwrap();
          // LoadingTask covers the command and the task it reports once it has run; LoadingMessage
          // is read right after StartNew.
          LoadingMessage = DalViewModel.WaitMessage;
          LoadingTask = createTask;
          // The button's own task completes at once; progress is tracked through LoadingTask
          // instead.
          return TaskHelper.CompletedTask;
        }
      );

      NewFolderButton = new ButtonWithImageModel("/Icons/FromDesktop/newfolder.png", ClientLocalizableResources.Resource.NewFolder,
        () =>
        {
          DalViewModel.NewFolderCommand.Execute(null);
          return TaskHelper.CompletedTask;
        }
      );

      OpenButton = new ButtonWithImageModel("/Icons/FromDesktop/toolopen.png", ClientLocalizableResources.Resource.Open,
        () =>
        {
          // Same pattern as the create button, with the edit command: it runs off the UI thread,
          // the task it reports is unwrapped, and the result is handed to LoadingTask.
          var openTask = Task.Factory.StartNew(() =>
          {
            DalViewModel.EditAssemblyCommand.Execute(null);
            return DalViewModel.ExecuteAsyncTask ?? TaskHelper.CompletedTask;
          }).Unwrap();
          LoadingMessage = DalViewModel.WaitMessage;
          LoadingTask = openTask;
          return TaskHelper.CompletedTask;
        }
      );


      CopyToolButton = new ButtonWithImageModel("/Icons/FromDesktop/myworkholdingstojob.png", ClientLocalizableResources.Resource.CopyTo)
      {
        GetSubmenuItems = () =>
        {
          // The command runs synchronously each time the submenu is requested, so MenuItems is
          // read only after it has run.
          DalViewModel.CopyToolToCommand.Execute(null);

          return DalViewModel.MenuItems.ShowMenuItems(_workflowAggregator, true);
        }
      };

      RenameButton = new ButtonWithImageModel("/Icons/FromDesktop/rename.png", ClientLocalizableResources.Resource.Rename,
        () =>
        {
          // The started task is not kept, so no loading state covers the rename and the button's
          // action finishes immediately.
          Task.Factory.StartNew(() =>
          {
            DalViewModel.RenameAssemblyCommand.Execute(null);
          });

          return TaskHelper.CompletedTask;
        }
      );

      DetailsButton = new ButtonWithImageModel("/Icons/FromDesktop/details.png", ClientLocalizableResources.Resource.Details,
        () =>
        {
          // Executed on the calling thread, so WaitMessage and ExecuteAsyncTask are read after the
          // command has returned.
          DalViewModel.DetailsToolCommand.Execute(null);
          LoadingMessage = DalViewModel.WaitMessage;
          LoadingTask = DalViewModel.ExecuteAsyncTask;
          return TaskHelper.CompletedTask;
        }
      );

      DeleteButton = new ButtonWithImageModel("/Icons/FromDesktop/delete.png", ClientLocalizableResources.Resource.Delete,
        () =>
        {
          // Deletion runs on a pool thread and is tracked through NonUiLoadingTask rather than
          // LoadingTask.
          NonUiLoadingTask = Task.Factory.StartNew(() =>
          {
            DalViewModel.DeleteAssemblyCommand.Execute(null);
          });

          return TaskHelper.CompletedTask;
        }
      );

      DownloadModelButton = new ButtonWithImageModel("/Icons/FromDesktop/downloadmodel.png", ClientLocalizableResources.Resource.DownloadModel,
        () =>
        {
          return this.DownloadModel();
        });

      // Toolbar order follows this list of twelve buttons; the four produced by the
      // Create...Button calls are not held in the properties above.
      return new List<ButtonWithImageModel> 
      { 
        CreateNewButton, NewFolderButton, OpenButton, CopyToolButton, RenameButton, DetailsButton, DeleteButton, 
        CreateExportButton(), DownloadModelButton, CreateAddToCartButton(), CreateCheckAvailabilityButton(), CreateSendCopyToButton()
      };
    }

    public override void UpdateButtonsState()
    {
      // The refresh is queued onto the UI thread, so callers on any thread can request it, and it
      // runs after this method returns.
      TaskHelper.BeginInvokeOnUIThread(() =>
      {
        try
        {
          base.UpdateButtonsState();

          // anyItems holds IsToolsView: only the five buttons below are hidden outside the tools
          // view, while Open, Details and Download keep whatever visibility they already have.
          var anyItems = DalViewModel.IsToolsView;

          CreateNewButton.Visible = anyItems;
          NewFolderButton.Visible = anyItems;
          CopyToolButton.Visible = anyItems;
          RenameButton.Visible = anyItems;
          DeleteButton.Visible = anyItems;

          // Each CanExecute call passes null, the same parameter CreateButtons passes to Execute;
          // keep the two in step if either changes.
          CreateNewButton.Enabled = DalViewModel.CreateAssemblyCloneCommand.CanExecute(null);
          NewFolderButton.Enabled = DalViewModel.NewFolderCommand.CanExecute(null);
          OpenButton.Enabled = DalViewModel.EditAssemblyCommand.CanExecute(null);
          CopyToolButton.Enabled = DalViewModel.CopyToolToCommand.CanExecute(null);
          RenameButton.Enabled = DalViewModel.RenameAssemblyCommand.CanExecute(null);
          DetailsButton.Enabled = DalViewModel.DetailsToolCommand.CanExecute(null);
          DeleteButton.Enabled = DalViewModel.DeleteAssemblyCommand.CanExecute(null);

          // Download has no command, so it is gated by CanDownloadModel; DownloadModel itself does
          // not check this flag.
          DownloadModelButton.Enabled = DalViewModel.CanDownloadModel;
        }
        catch (System.Exception ex)
        {
          // Any failure, including a button property that is still null, is logged, and the
          // remaining state updates in this pass are skipped.
          Log.Error("Error refreshing button states in MyTools: {0}", ex);
        }
      });
    }

    /// <summary>
    /// Builds the flat item grid: there are no nested rows here, so the name cell's expand/collapse
    /// control is turned off.
    /// </summary>
    protected override List<SpreadsheetColumnDefinition> GetSpreadsheetColumnDefinitionsForItems()
    {
      // Lambda columns bind through a property expression, and nameof columns bind by the
      // KeyValueModel property name. Columns with HeaderSource take their header text from
      // DalViewModel properties, while the others use a fixed localized string. The Origin cell
      // casts its value with as, so a value that is not IEnumerable<string> reaches EnumCellModel
      // as null.
      return new List<SpreadsheetColumnDefinition>
      {
        CreateCheckboxColumnDefinitionForItems(),
        new SpreadsheetColumnDefinition(x => x.Name)
        {
          HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.DescriptionHeader),
          IsVisible = true,
          IsSortable = true,
          IsFilterable = true,
          CellTemplateSelector = new ToolListViewFirstCellTemplateSelector(_workflowAggregator)
          {
            ShowExpandCollapse = false
          }
        },
        new SpreadsheetColumnDefinition(x => x.CatalogNumber)
        {
          HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.CatalogNumberHeader),
          IsVisible = true,
          IsSortable = true,
          IsFilterable = true,
          CellTemplateSelector = new StringCellTemplateSelector()
        },
        new SpreadsheetColumnDefinition(x => x.OrderNumber)
        {
          HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.OrderNumberHeader),
          IsVisible = true,
          IsSortable = true,
          IsFilterable = true,
          CellTemplateSelector = new StringCellTemplateSelector()
        },
        new SpreadsheetColumnDefinition(nameof(MiviNor.Client.Infrastructure.Data.KeyValueModel.CustomerPartNumber))
        {
          Header = ClientLocalizableResources.Resource.CustomerPartNumber,
          IsVisible = true,
          IsSortable = true,
          IsFilterable = true,
          CellTemplateSelector = new CustomerPartNumberTemplateSelector(this)
        },
        new SpreadsheetColumnDefinition(nameof(MiviNor.Client.Infrastructure.Data.KeyValueModel.ItemOriginSourceCollection))
        {
          Header = ClientLocalizableResources.Resource.Origin,
          IsVisible = true,
          IsSortable = true,
          IsFilterable = true,
          CellTemplateSelector = new GenericCellTemplateSelector((model, columnValue) =>
            new MiviNor.CommonMobile.Presenters.ProductView.EnumCellModel(columnValue as IEnumerable<string>))
        },
        new SpreadsheetColumnDefinition(nameof(MiviNor.Client.Infrastructure.Data.KeyValueModel.Manufacturer))
        {
          Header = ClientLocalizableResources.Resource.Brand,
          IsVisible = true,
          IsFilterable = true,
          CellTemplateSelector = new AssemblyItemBrandCellTemplateSelector()
        }
      };
    }

    /// <summary>
    /// Builds the assembly grid, which, unlike the item grid, carries nested rows, audit columns
    /// and an optional Shared column.
    /// </summary>
    protected override List<SpreadsheetColumnDefinition> GetSpreadsheetColumnDefinitionsForAssemblies()
    {
      var list = new List<SpreadsheetColumnDefinition>
      {
        CreateCheckboxColumnDefinitionForAssemblies()
      };

      // IsSharedColumnVisible is read once, while the list is built, so the choice holds for this
      // set of definitions.
      if (DalViewModel.IsSharedColumnVisible)
      {
        // The column is bound to an empty property name, so its cell is built from the row model
        // itself. The image is the lock image URL only when the row is an AssemblyViewModel with
        // IsLocked == true, so a null IsLocked counts as unlocked. The tooltip is LockedByUserName
        // and is null for rows that are not assemblies.
        list.Add(new SpreadsheetColumnDefinition(string.Empty)
        {
          Header = ClientLocalizableResources.Resource.Shared,
          IsVisible = true,
          CellTemplateSelector = new GenericCellTemplateSelector(p => new MiviNor.CommonMobile.Presenters.ProductView.ImageCellModel(p.DalRowModel is MiviNor.Client.Infrastructure.View_Models.Assemblies.AssemblyViewModel tool && tool.IsLocked == true ? tool.LockImageUri.Url : null, null, true)
          {
            Tooltip = (p.DalRowModel as MiviNor.Client.Infrastructure.View_Models.Assemblies.AssemblyViewModel)?.LockedByUserName
          })
        });
      }
      // These columns are appended after the optional Shared column, so that column, when present,
      // sits between the checkbox and the name.
      list.AddRange(new[]
{
        new SpreadsheetColumnDefinition(x => x.Name)
        {
          // The name column here is collapsable and does not turn ShowExpandCollapse off.
          // SortNestedRows = false leaves child rows in their order when the column is sorted.
          HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.DescriptionHeader),
          IsVisible = true,
          IsSortable = true,
          IsCollapsable = true,
          SortNestedRows = false,
          IsFilterable = true,
          CellTemplateSelector = new ToolListViewFirstCellTemplateSelector(_workflowAggregator)
        },
        new SpreadsheetColumnDefinition(x => x.CatalogNumber)
        {
          HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.CatalogNumberHeader),
          IsVisible = true,
          IsSortable = true,
          IsFilterable = true,
          CellTemplateSelector = new StringCellTemplateSelector()
        },
        new SpreadsheetColumnDefinition(x => x.OrderNumber)
        {
          HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.OrderNumberHeader),
          IsVisible = true,
          IsSortable = true,
          IsFilterable = true,
          CellTemplateSelector = new StringCellTemplateSelector()
        },
        new SpreadsheetColumnDefinition(nameof(MiviNor.Client.Infrastructure.Data.KeyValueModel.CustomerPartNumber))
        {
          Header = ClientLocalizableResources.Resource.CustomerPartNumber,
          IsVisible = true,
          IsSortable = true,
          IsFilterable = true,
          CellTemplateSelector = new CustomerPartNumberTemplateSelector(this)
        },
        new SpreadsheetColumnDefinition(nameof(MiviNor.Client.Infrastructure.Data.KeyValueModel.Manufacturer))
        {
          Header = ClientLocalizableResources.Resource.Brand,
          IsVisible = true,
          IsFilterable = true,
          CellTemplateSelector = new AssemblyItemBrandCellTemplateSelector()
        },
        new SpreadsheetColumnDefinition(nameof(MiviNor.Client.Infrastructure.Data.KeyValueModel.ModifiedDate))
        {
          Header = ClientLocalizableResources.Resource.LastModifiedDate,
          IsVisible = true,
          IsSortable = true,
          IsFilterable = true,
          FilterDataType = MiviNor.MobilePresenters.Components.Spreadsheet.Filter.ColumnDataType.Date,
          CellTemplateSelector = new StringCellTemplateSelector("{0:d}")
        },
        new SpreadsheetColumnDefinition(nameof(MiviNor.Client.Infrastructure.Data.KeyValueModel.CreatedBy))
        {
          Header = ClientLocalizableResources.Resource.Author,
          IsVisible = true,
          IsSortable = true,
          IsFilterable = true,
          CellTemplateSelector = new StringCellTemplateSelector()
        },
        new SpreadsheetColumnDefinition(nameof(MiviNor.Client.Infrastructure.Data.KeyValueModel.LastModifiedBy))
        {
          Header = ClientLocalizableResources.Resource.LastModifiedBy,
          IsVisible = true,
          IsSortable = true,
          IsFilterable = true,
          CellTemplateSelector = new StringCellTemplateSelector()
        }
      });

      // Brand and Shared leave IsSortable unset. The modified date uses a date filter and formats
      // its cells with the short date pattern {0:d}.
      return list;
    }

    /// <summary>
    /// Builds the download menu for the selected node and returns the task that produces it.
    /// </summary>
    private Task DownloadModel()
    {
      // Maps each download command to the DalViewModel handler that receives the chosen
      // FileMenuItem; the generator builds the menu for SelectedNode from this map.
      var task = _downloadModelDropDownGenerator.GenerateMenu(
          DalViewModel.SelectedNode, 
          new Dictionary<System.Windows.Input.RoutedUICommand, System.Action<MiviNor.Client.Infrastructure.Menu.FileMenuItem>>
          {
            { MiviNor.Client.Infrastructure.Commands.Commands.Download3DAssembly, DalViewModel.Download3DAssembly },
            { MiviNor.Client.Infrastructure.Commands.Commands.DownloadObjectFile, DalViewModel.DownloadItemFile }
          });
      // The same task goes to listeners through the event and back to the button, so both see when
      // menu generation completes.
      this.OnShowDownloadMenu(new ShowDownloadMenuEventArgs(task));
      return task;
    }
  }
}
