/*
 * Lists the additional documents that belong to the objects currently selected in the workbench
 * and downloads them on request. The full document list is supplied up front; ShowDocsByObjectIds
 * stores the selection, and RefreshDocs filters the full list to those ids, removes duplicates and
 * wraps each document in an item view model with its own download command. The tab's badge and
 * visibility are computed from the same two lists. A download asks for a save path, queues a
 * download task with the task manager, and then passes the task the document paths grouped by
 * brand.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Media;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Services.Tasks;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Serialization;
using MiviNor.Data;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Enum;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.Services;

namespace MiviNor.Client.Infrastructure.View_Models.Workbench
{
    public class SidePanelDocumentsTabViewModel : SidePanelTabViewModel, ISupportsDataUpdate
    {
        #region private Members

        private readonly IContext _context;
        private readonly IActivity _activity;
        private SimpleCommand _downloadAllDocsCommand;

        private List<AdditionalDocumentItemViewModel> _documentItems;
        private IEnumerable<long> _objectIds;

        private List<IAdditionalDocument> _additionalDocumentsInfo;

        #endregion

        #region Constructor

        public SidePanelDocumentsTabViewModel(IContext context, List<IAdditionalDocument> additionalDocuments)
        {
            _context = context;

            _activity = context.Get<IActivity>();

            AdditionalDocumentsInfo = additionalDocuments;
        }

        #endregion

        #region Properties

        private IEnumerable<long> ObjectIds
        {
            get => _objectIds;
            set
            {
                // Equals compares the two lists by reference, so a fresh list from
                // ShowDocsByObjectIds always counts as a change; only null followed by null is
                // skipped.
                if (Equals(_objectIds, value))
                    return;

                _objectIds = value;

                // Badge is computed from ObjectIds, so it is re-raised whenever the selection
                // changes.
                RaisePropertyChanged(nameof(Badge));
            }
        }

        #region ISupportsDataUpdate

        public bool SupportsOwnBusyIndicator => false;

        public string WaitMessage => Resource.LoadingData;

        #endregion

        public override string TabHeader => Resource.Information;

        public override ImageSource Image => StaticImageResource.TechnicalGuideSmallIcon;

        /// <summary>
        /// Counts the documents of the selected objects and caps the text, so 3 shows "3", 12 shows
        /// "9⁺", and a count that is not a positive int gives null.
        /// </summary>
        public override string Badge =>
            GetDocsForObjectIds().CountOpt() is int objectDocs && objectDocs > 0
            ? objectDocs < 10 ? objectDocs.ToString() : "9⁺"
            : null;

        public SimpleCommand DownloadAllDocsCommand => _downloadAllDocsCommand ?? (_downloadAllDocsCommand = new SimpleCommand(OnDownloadAllDocs));

        public List<IAdditionalDocument> AdditionalDocumentsInfo
        {
            get => _additionalDocumentsInfo;
            set
            {
                _additionalDocumentsInfo = value;
                // IsVisible is computed from this list, so it is notified whenever the list is
                // replaced.
                RaisePropertyChanged(nameof(IsVisible));
            }
        }

        public List<AdditionalDocumentItemViewModel> DocumentItems
        {
            get { return _documentItems; }
            set { SetProperty(ref _documentItems, value); }
        }

        public override bool IsVisible => AdditionalDocumentsInfo.AnyOpt();

        #endregion

        #region Implementation of ISupportsDataUpdate

        /// <summary>
        /// Refreshes synchronously and always reports success with no message.
        /// </summary>
        public bool UpdateData(out object messageViewModel, CancellationTokenSource cancellationTokenSource = null)
        {
            RefreshDocs();

            messageViewModel = null;

            return true;
        }

        #endregion

        #region Methods

        public void ShowDocsByObjectIds(IEnumerable<long> selectedObjectIds)
        {
            // Copying into a list fixes the selection, so later filtering and the badge count all
            // work from the same set of ids.
            ObjectIds = selectedObjectIds?.ToList();

            RefreshDocs();
        }

        public void RefreshDocs()
        {
            // Nothing is rebuilt while the tab is not selected, so the items shown stay as they
            // are until a refresh runs while it is selected.
            if (!IsSelected)
                return;

            if (ObjectIds.AnyOpt())
            {
                RefreshAdditionalDocuments(GetDocsForObjectIds());

                return;
            }

            // With no selected ids, an empty list replaces the items currently shown.
            DocumentItems = new List<AdditionalDocumentItemViewModel>();
        }

        private IEnumerable<IAdditionalDocument> GetDocsForObjectIds()
        {
            return AdditionalDocumentsInfo.WhereOpt(info => ObjectIds.ContainsOpt(info.ObjectId));
        }

        private void RefreshAdditionalDocuments(IEnumerable<IAdditionalDocument> additionalDocuments)
        {
            // Entries that match on brand, object, path and description collapse into one, so a
            // document listed twice for the same object appears once.
            var distAdditionalDoc = additionalDocuments?.DistinctBy(d => new { d.BrandId, d.ObjectId, d.DocVirtualPathName, d.Description });

            // Each item's command routes to OnDownloadDoc, which expects the item itself as its
            // parameter.
            DocumentItems = distAdditionalDoc?.Select(d => new AdditionalDocumentItemViewModel(d.ObjectId, (Brand)d.BrandId, d.Description, d.DocVirtualPathName, d.IconVirtualPathName, d.IsDefaultIcon, new SimpleCommand(OnDownloadDoc))).ToList();
        }

        private void OnDownloadDoc(object obj)
        {
            // A parameter that is not a document item is ignored.
            if (!(obj is AdditionalDocumentItemViewModel selectedDocument))
                return;

            DownloadDocs(new List<AdditionalDocumentItemViewModel>() { selectedDocument });
        }

        private void OnDownloadAllDocs(object obj)
        {
            // Downloads every item currently shown in the tab.
            DownloadDocs(DocumentItems);
        }

        private void DownloadDocs(IEnumerable<AdditionalDocumentItemViewModel> documents)
        {
            var documentsEnunerated = documents?.ToList();

            if (!documentsEnunerated.AnyOpt())
                return;

            var selectedAdditionalDocuments = documentsEnunerated.ToList();

            var multipleSelection = selectedAdditionalDocuments.Count > 1;

            var firstSelectedDocument = selectedAdditionalDocuments.First();

            // Several documents are offered as a single zip named after the AdditionalDocuments
            // resource, while a single document keeps its own name and extension.
            var filePath = _context.GetExportedService<IFileSaveAsDialogService>().GetFilePath(multipleSelection ? Resource.AdditionalDocuments : firstSelectedDocument.DocVirtualPathName, multipleSelection ? new List<string> { "zip" } : new List<string> { Path.GetExtension(firstSelectedDocument.DocVirtualPathName) });
            filePath = FileNameHelper.BuildUniqueFileName(filePath);

            // An empty or blank path stops the download before any task is queued.
            if (filePath.IsNullOrEmptyOrWhiteSpace())
                return;

            // The task label is the chosen file name for a multiple selection, and for a single
            // document its description unless that is blank.
            var objectName = multipleSelection ? Path.GetFileName(filePath) :
                firstSelectedDocument.Description.IsNullOrEmptyOrWhiteSpace() ? Path.GetFileName(filePath) : firstSelectedDocument.Description;

            var applicationSettings = _context.Get<IApplicationConfiguration>().CurrentSettings;

            var dlFile = new DownloadFileInfo
            {
                FilePath = filePath,
                AdditionalText = Resource.Document,
                ObjectName = objectName
            };

            // The received stream is written to the chosen path.
            var taskDownloadFile = new TaskDownloadFile(dlFile, ApplicationObjectsProvider.Instance, stream => { FileUtil.WriteStreamToFile(stream, filePath); }, null, null, applicationSettings, Brand.None);

            // The task is registered with the task manager before any documents are handed to it.
            _activity.TaskManagerActions.AddTask(taskDownloadFile, true);

            // Paths are grouped by brand, so two brand A documents and one brand B document become
            // A: [p1, p2] and B: [p3].
            var portalDocuments = selectedAdditionalDocuments.GroupBy(d => d.Brand).ToDictionary(g => g.Key, g => g.ToList().Select(d => d.DocVirtualPathName));

            taskDownloadFile.DownloadDocuments(portalDocuments);
        }
        #endregion
    }
}
