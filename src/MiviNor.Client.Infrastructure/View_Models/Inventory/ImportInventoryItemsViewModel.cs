using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Microsoft.Win32;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Mcd;
using MiviNor.Interface;
using InventoryLineItemField = MiviNor.Enumerations.Constants.InventoryLineItemField;

namespace MiviNor.Client.Infrastructure.View_Models.Inventory
{
    public class ImportInventoryItemsViewModel : AsyncEnabledViewModel
    {
        private string _errorMessage;
        private string _importFilePath;
        /// <summary>
        /// One dialog instance is reused for every browse and only offers .txt files.
        /// </summary>
        private readonly OpenFileDialog _openFileDialog = new OpenFileDialog
        {
            Title = Resource.SelectFileToImport,
            Filter = "Text (Tab delimited) (*.txt)|*.txt"
        };
        private SimpleCommand _okCommand;
        private SimpleCommand _cancelCommand;
        private ICommand _browseCommand;
        private ICommand _downloadResultsCommand;
        private bool _includeMissingData;
        private bool _includeIncorrectData;
        private bool _includeMissingAndIncorrectData;
        private readonly IContext _context;
        private readonly IActivity _activity;
        private readonly IFileHelper _fileHelper;
        private IDispatcherContext _dispatcherCtx;
        private IInventoryInfo _selectedInventory;
        private List<InventoryLineItemViewModel> _displayItems;
        private List<InventoryLineItemViewModel> FileItems { get; set; }
        /// <summary>
        /// Shared by every ExecuteAsync call: replaced for each new preview or import, and created
        /// on demand for export and filtering if none exists yet.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private IImportInventoryItemsResult _importResult;
        /// <summary>
        /// Result of the last import: null until OK completes, and null again after Reset.
        /// </summary>
        private IImportInventoryItemsResult ImportResult
        {
            get
            {
                return _importResult;
            }
            set
            {
                // Reassigning the same instance skips both the flag update and the notifications.
                if (_importResult == value)
                {
                    return;
                }
                _importResult = value;

                // IsAnyItemImported latches true once any result has added or updated items;
                // setting the result back to null never clears it, only DisplayDialog does.
                if (!IsAnyItemImported && _importResult != null)
                {
                    if (_importResult.Added.AnyOpt() || _importResult.Updated.AnyOpt())
                    {
                        IsAnyItemImported = true;
                    }
                }

                RaisePropertyChanged(() => IsImportResultNull);
                RaisePropertyChanged(() => IsAnyError);
                RaisePropertyChanged(() => ImportedItemsCount);

                // CanOk requires a null result, so OK turns off once an import has finished and
                // turns on again after a new preview resets it.
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        private bool IsAnyItemImported { get; set; }
        public SimpleCommand OkCommand
        {
            get
            {
                return _okCommand ?? (_okCommand = new SimpleCommand(OnOk, CanOk));
            }
        }
        public SimpleCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new SimpleCommand(OnCancel, CanCancel));
            }
        }
        public ICommand BrowseCommand
        {
            get
            {
                return _browseCommand ?? (_browseCommand = new SimpleCommand(OnBrowse));
            }
        }
        public ICommand DownloadResultsCommand
        {
            get
            {
                // Exporting errors is only offered once an import result exists.
                return _downloadResultsCommand ?? (_downloadResultsCommand = new SimpleCommand(OnDownloadResults, o => !IsImportResultNull));
            }
        }

        public List<IInventoryInfo> Inventories { get; }
        public IInventoryInfo SelectedInventory
        {
            get
            {
                return _selectedInventory;
            }
            set
            {
                if (SetProperty(ref _selectedInventory, value, () => SelectedInventory))
                {
                    ErrorMessage = null;  //Also clear error message so it doesn't persist when changing preview
                }
            }
        }

        public string ImportFilePath
        {
            get
            {
                return _importFilePath;
            }
            private set
            {
                SetProperty(ref _importFilePath, value, () => ImportFilePath);
            }
        }

        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                SetProperty(ref _errorMessage, value, () => ErrorMessage);
            }
        }

        public bool IncludeMissingData
        {
            get { return _includeMissingData; }
            set
            {
                // Each change to this filter rebuilds DisplayItems in the background; assigning
                // the current value does nothing.
                if (SetProperty(ref _includeMissingData, value, () => IncludeMissingData))
                {
                    UpdateDisplayItemsAsync();
                }
            }
        }
        public bool IncludeIncorrectData
        {
            get { return _includeIncorrectData; }
            set
            {
                if (SetProperty(ref _includeIncorrectData, value, () => IncludeIncorrectData))
                {
                    UpdateDisplayItemsAsync();
                }
            }
        }
        public bool IncludeMissingAndIncorrectData
        {
            get { return _includeMissingAndIncorrectData; }
            set
            {
                if (SetProperty(ref _includeMissingAndIncorrectData, value, () => IncludeMissingAndIncorrectData))
                {
                    // Pushes the combined value into both individual flags, each of which starts
                    // its own refresh if it changed, so up to two refreshes can run.
                    IncludeMissingData = IncludeIncorrectData = value;
                }
            }
        }
        public bool IsImportResultNull
        {
            get { return ImportResult == null; }
        }
        public bool IsAnyError
        {
            get
            {
                return ImportResult?.Skipped?.AnyOpt() ?? false;
            }
        }
        public int ImportedItemsCount
        {
            get
            {
                // Adds the added and updated counts, giving 0 when there is no result; e.g. 3
                // added and 2 updated give 5.
                return (ImportResult?.Added?.CountOpt() ?? 0) + (ImportResult?.Updated?.CountOpt() ?? 0);
            }
        }
        public List<InventoryLineItemViewModel> DisplayItems
        {
            get
            {
                return _displayItems;
            }
            set
            {
                SetProperty(ref _displayItems, value, () => DisplayItems);
            }
        }

        /// <summary>
        /// The given inventory list is exposed as Inventories for selection, and the dispatcher
        /// context is fetched once here.
        /// </summary>
        public ImportInventoryItemsViewModel(IContext context, IActivity activity, IFileHelper fileHelper, List<IInventoryInfo> userInventoryInfos)
        {
            _context = context;
            _activity = activity;
            _fileHelper = fileHelper;
            _dispatcherCtx = _context.Get<IDispatcherContext>();

            Inventories = userInventoryInfos;
        }

        /// <summary>
        /// Returns whether any item was added or updated while the dialog was open; if the first
        /// file choice is cancelled, the dialog is never shown and false is returned.
        /// </summary>
        public bool DisplayDialog()
        {
            IsAnyItemImported = false;
            if (StartNewPreview())
            {
                _context.Get<IWindowPopupService>().ShowDialog(this);
            }

            return IsAnyItemImported;
        }

        private bool StartNewPreview()
        {
            //Let the user select the file; nothing to preview if the dialog is cancelled
            if (_openFileDialog.ShowDialog() != true)
            {
                return false;
            }

            // Only a confirmed choice replaces the path and clears the old preview, so cancelling
            // a later browse keeps the current one.
            ImportFilePath = _openFileDialog.FileName;
            Reset();

            // A fresh token source for each preview; the previous one is replaced here, not
            // cancelled.
            _cancellationTokenSource = new CancellationTokenSource();
            this.ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                {
                    ErrorMessage = null;
                    // The file helper writes any read problem straight into the _errorMessage
                    // field by ref, bypassing the ErrorMessage setter, which is why the completion
                    // raises the change notification by hand.
                    return _fileHelper.ReadInventoryFile(ImportFilePath, new[] { '\t' }, ref _errorMessage);
                },
                (token, result) =>
                {
                    FileItems = result;
                    DisplayItems = GetDisplayItems();
                    RaisePropertyChanged(() => ErrorMessage);
                },
                Resource.LoadingData,
                () =>
                {
                    ErrorMessage = string.Format(Resource.ErrorWhileReadingFile);
                });
            return true;
        }

        private bool CanOk(object param)
        {
            // Also off while busy and once an import result exists, so a preview can be imported
            // at most once.
            return !IsBusy && IsImportResultNull
                && FileItems.AnyOpt(item => item.LineNumber > 1) && SelectedInventory != null //Only import when there is stuff to import
                && File.Exists(ImportFilePath); //Only import (or more important, define as enabled) when the file path is valid
        }

        private void OnOk(object param)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            this.ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                {
                    return _activity.InventorySystemActions.ImportInventoryItems(SelectedInventory.UserInventoryId, FileItems.Where(line => line.LineNumber > 1).Select(line => line.InventoryLineItem).ToList());
                },
                (token, result) =>
                {
                    // Setting ImportResult updates the imported flag and the notifications; the
                    // display is then rebuilt so each line picks up its missing and incorrect
                    // fields.
                    ImportResult = result;
                    DisplayItems = GetDisplayItems();
                },
                Resource.Importing,
                () =>
                {
                    ErrorMessage = string.Format(Resource.ErrorWhileImporting);
                });
        }

        private bool CanCancel(object obj)
        {
            // Cancel stays disabled while any background work runs.
            return !IsBusy;
        }

        private void OnCancel(object param)
        {
            CloseWindow();
        }

        private void OnBrowse(object obj)
        {
            StartNewPreview();
        }

        private void OnDownloadResults(object obj)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.My_Inventory_Error_Exported, AnalyticsActivityName.My_Inventory_Error_Logs);
            // The suggested name is ImportErrors_ followed by the local time as yyyyMMddHHmmss,
            // with txt as the only extension; a blank path means the user backed out.
            string filePath = _context.GetExportedService<IFileSaveAsDialogService>().GetFilePath(string.Format("ImportErrors_{0:yyyyMMddHHmmss}", DateTime.Now), new List<string> { "txt" });
            if (filePath.IsNullOrEmptyOrWhiteSpace())
            {
                return;
            }

            if (_cancellationTokenSource == null)
            {
                _cancellationTokenSource = new CancellationTokenSource();
            }
            this.ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                {
                    var errorLines = FileItems.Where(item => item.LineNumber == 1 || ImportResult.Skipped.Contains(item.LineNumber)).OrderBy(item => item.LineNumber).ToList();
                    // Export problems also land in _errorMessage by ref, without a change
                    // notification.
                    _fileHelper.ExportInventoryLineItems(filePath, errorLines, ref _errorMessage);
                    return true;
                },
                (tok, ret) =>
                {
                    CancelCommand.RaiseCanExecuteChanged();  //Re-evaluate whether cancelling is allowed now that the export is done
                },
                Resource.Downloading);
        }

        private void CloseWindow()
        {
            // Clears the busy flag before asking the popup service to close this dialog.
            IsBusy = false;
            var windowPopupService = _context.Get<IWindowPopupService>();
            windowPopupService.CloseDialog(this);
        }

        /// <summary>
        /// Rebuilds the display list in the background using the shared token source.
        /// </summary>
        private void UpdateDisplayItemsAsync()
        {
            if (_cancellationTokenSource == null)
            {
                _cancellationTokenSource = new CancellationTokenSource();
            }
            this.ExecuteAsync(_cancellationTokenSource.Token,
                GetDisplayItems,
                (tok, ret) =>
                {
                    DisplayItems = ret;
                }, Resource.LoadingData);
        }

        private List<InventoryLineItemViewModel> GetDisplayItems()
        {
            List<InventoryLineItemViewModel> itemsToDisplay = new List<InventoryLineItemViewModel>();
            if (!FileItems.AnyOpt(item => item.LineNumber > 1))
            {
                return itemsToDisplay;
            }
            //Errors are (1) during the import action or (2) the included error data check box is selected.  
            //If neither exist, show all items that have been read from the file including any file errors (this makes it easy for the user to look at what has been read and correct incorrectly formatted lines)
            //If one or both exist, show only the items with errors  
            itemsToDisplay = FileItems.Where(item => item.LineNumber > 1)
                .Where(item =>
                {
                    if (IncludeMissingData && ImportResult?.MissingData != null && ImportResult.MissingData.Keys.Contains(item.LineNumber))
                    {
                        return true;
                    }
                    if (IncludeIncorrectData && ImportResult?.IncorrectData != null && ImportResult.IncorrectData.Keys.Contains(item.LineNumber))
                    {
                        return true;
                    }
                    // Reached only when neither dictionary matched, so lines pass only with both
                    // filters off; kept lines are wrapped with the current ImportResult so their
                    // field lists are filled.
                    return !IncludeMissingData && !IncludeIncorrectData;
                }).Select(item => new InventoryLineItemViewModel(item.InventoryLineItem, item.SourceString, ImportResult)).ToList();
            return itemsToDisplay;
        }

        private void Reset()
        {
            // The existing lists are emptied in place, and clearing ImportResult re-enables OK and
            // resets IsAnyError and ImportedItemsCount.
            FileItems?.Clear();
            DisplayItems?.Clear();
            ImportResult = null;
            // If the combined flag is already false, the two individual filters keep their
            // previous values.
            IncludeMissingAndIncorrectData = false;
        }
    }

    /// <summary>
    /// Read-only row for one parsed file line: its raw text, its parsed fields, and the fields an
    /// import result reported as missing or incorrect.
    /// </summary>
    public class InventoryLineItemViewModel
    {
        public string SourceString { get; }
        public IInventoryLineItem InventoryLineItem { get; }
        public int LineNumber
        {
            get { return InventoryLineItem.LineNumber; }
        }
        public string Manufacturer
        {
            get { return InventoryLineItem.Manufacturer; }
        }
        public string ManufacturerPartNumber
        {
            get { return InventoryLineItem.ManufacturerPartNumber; }
        }
        public string CustomerPartNumber
        {
            get { return InventoryLineItem.CustomerPartNumber; }
        }
        public string Quantity
        {
            get { return InventoryLineItem.Quantity; }
        }
        public List<InventoryLineItemField> MissingFields { get; }
        public List<InventoryLineItemField> IncorrectFields { get; }
        public bool HasError
        {
            get
            {
                return MissingFields.AnyOpt() || IncorrectFields.AnyOpt();
            }
        }

        /// <summary>
        /// The field lists come from the result's MissingData and IncorrectData dictionaries keyed
        /// by line number; they stay null when no result is given or the line has no entry, and
        /// HasError is true only when either list has entries.
        /// </summary>
        public InventoryLineItemViewModel(IInventoryLineItem lineItem, string sourceString, IImportInventoryItemsResult result = null)
        {
            InventoryLineItem = lineItem;
            SourceString = sourceString;
            if (result != null)
            {
                if (result.MissingData.Keys.Contains(LineNumber))
                {
                    MissingFields = result.MissingData.GetValueOrDefault(LineNumber);
                }
                if (result.IncorrectData.Keys.Contains(LineNumber))
                {
                    IncorrectFields = result.IncorrectData.GetValueOrDefault(LineNumber);
                }
            }
        }
    }
}
