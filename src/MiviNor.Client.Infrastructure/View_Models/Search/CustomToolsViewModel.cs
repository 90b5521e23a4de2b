/*
 * Submits a custom tool configuration file for a price and availability quote, then opens the next
 * step. SubmitCustomToolRequestAsync runs CreateCustomToolRequestFromConfigurationData in the
 * background. That method reads the file into the request object and stores the returned info in
 * _customToolPriceAvailabilityInfo, which the completion callback and
 * ContinueWithCustomToolRequest later read. On success the current dialog closes. If the service
 * reports an existing matching tool, the user can jump to it; otherwise a
 * RequestCustomToolViewModel dialog is shown.
 */
namespace MiviNor.Client.Infrastructure.View_Models.Search
{
    using System.Threading.Tasks;
    using Common.Core;
    using Interface;
    using Services;

    public class CustomToolsViewModel : AsyncEnabledViewModel
    {
        private readonly IContext _context;
        private bool _isVcDataSubmitted;
        private DataContractsInterface.CustomSolution.ICustomToolPriceAvailabilityInfo _customToolPriceAvailabilityInfo;
        private System.Threading.CancellationTokenSource _cancellationTokenSource;
        private string _errorMessage;
        /// <summary>
        /// Set only by the second constructor.
        /// </summary>
        private readonly ICatalogCustomToolRequest _customToolRequest;


        public bool IsVcDataSubmitted
        {
            get { return _isVcDataSubmitted; }
            set
            {
                SetProperty(ref _isVcDataSubmitted, value, () => IsVcDataSubmitted);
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


        public ICatalogCustomToolRequest CustomToolRequest
        {
            get
            {
                return _customToolRequest;
            }
        }

        public CustomToolsViewModel(IContext context)
            : base()
        {
            this._context = context;
        }

        /// <summary>
        /// Starts in the busy state with a loading message.
        /// </summary>
        public CustomToolsViewModel(IContext context, ICatalogCustomToolRequest customToolRequest)
            : base()
        {
            this._context = context;
            this._customToolRequest = customToolRequest;

            IsBusy = true;
            WaitMessage = Common.ClientLocalizableResources.Resource.LoadingData;
        }

        public bool IsUsingProductionServer()
        {
            var businessLogic = _context.Get<IApplicationConfiguration>();
            // True unless the configuration has e-commerce test mode switched on.
            return !businessLogic.IsCustomToolECommerceTestMode;
        }

        /// <summary>
        /// Creating the Custom tool request for E-Commerce
        /// </summary>
        public void SubmitCustomToolRequestAsync(string filePathToUpload)
        {
            // A new token source is created on each submit, and ErrorMessage is cleared before the
            // work starts.
            _cancellationTokenSource = new System.Threading.CancellationTokenSource();
            ErrorMessage = string.Empty;

            this.ExecuteAsync(_cancellationTokenSource.Token,
                 () =>
                 {
                     try
                     {
                         // Exceptions are caught here, logged and turned into a localized error
                         // message with a false result. The callback does nothing when the result
                         // is false.
                         return CreateCustomToolRequestFromConfigurationData(filePathToUpload);
                     }
                     catch (System.Exception ex)
                     {
                         Logger.WriteException(ex, Logger.DebugEnum.Always);
                         ErrorMessage = Common.ClientLocalizableResources.Resource.ErrorWhileRequestingQuote;
                         return false;
                     }
                 },
                 (tok, result) =>
                 {
                     // In this call back we can show the PriceAndAvailability Wait screen after the cross ref check
                     if (result)
                     {
                         //close current screen and show next screen
                         var windowPopup = _context.Get<IWindowPopupService>();
                         // The current dialog closes before the follow-up work starts on a thread
                         // pool task.
                         windowPopup.CloseDialog(this);

                         Task.Run(() =>
                         {
                             // An existing matching tool counts only when its object id is
                             // positive and it has parent module ids. The first parent module id
                             // is used below.
                             if (_customToolPriceAvailabilityInfo.ObjectIdOfToolMatchingConfiguration > 0 && _customToolPriceAvailabilityInfo.ParentModuleIdsOfToolMatchingConfiguration.AnyOpt())
                             {
                                 if (Managers.MessageHelper.ConfirmUserRequest(string.Format(Common.ClientLocalizableResources.Resource.CustomToolMaterialExist, _customToolPriceAvailabilityInfo.MaterialNumberOfToolMatchingConfiguration), Common.ClientLocalizableResources.Resource.RequestCustomTool))
                                 {
                                     var currentJob = _context.GetCurrentJob();
                                     var toolAssembly = currentJob?.CurrentToolAssembly;

                                     // The build starts only when there is a current tool assembly
                                     // and SelectProductInArtworkView returns false. If the user
                                     // confirms but there is no tool assembly, nothing further
                                     // happens.
                                     if (toolAssembly != null && !_context.Get<Activities.IActivity>().SearchActions.SelectProductInArtworkView(_customToolPriceAvailabilityInfo.ObjectIdOfToolMatchingConfiguration))
                                     {
                                         toolAssembly.SelectedSearchResultId = _customToolPriceAvailabilityInfo.ObjectIdOfToolMatchingConfiguration;
                                         toolAssembly.StartBuildingNewFromNode(_customToolPriceAvailabilityInfo.ParentModuleIdsOfToolMatchingConfiguration[0],
                                             _context.Get<IApplicationConfiguration>().CurrentSettings.CurrentBrand);
                                     }
                                 }
                                 else
                                 {
                                     // Declining the existing tool continues with a new custom
                                     // tool request.
                                     ContinueWithCustomToolRequest();
                                 }
                             }
                             else
                             {
                                 ContinueWithCustomToolRequest();
                             }
                         });
                     }

                 }, Common.ClientLocalizableResources.Resource.RequestingQuote);
        }

        /// <summary>
        /// Create a rule data as per the configuration. 
        /// </summary>
        public bool CreateCustomToolRequestFromConfigurationData(string filePathToUpload)
        {
            var settings = _context.Get<IApplicationConfiguration>().CurrentSettings;

            // Returns false without reading the file when there are no current settings.
            if (settings == null)
            {
                return false;
            }

            // The file is read as UTF-16 little-endian (Encoding.Unicode).
            _customToolRequest.ConfigurationData = System.IO.File.ReadAllText(filePathToUpload, System.Text.Encoding.Unicode);
            _customToolPriceAvailabilityInfo = _customToolRequest.CreateCustomToolRequest();

            // A null reply counts as failure. Any non-null info, even without a matching tool,
            // counts as success.
            return _customToolPriceAvailabilityInfo != null;
        }


        /// <summary>
        /// Relies on _customToolPriceAvailabilityInfo having been set by a successful
        /// CreateCustomToolRequestFromConfigurationData call. It tracks the page view and then
        /// shows the request dialog.
        /// </summary>
        private void ContinueWithCustomToolRequest()
        {
            var windowPopup = _context.Get<IWindowPopupService>();
            Analytics.AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(Enumerations.Mcd.AnalyticsActivityName.NT_CustomToolRequest, null, null);
            var requestCustomTool = new RequestCustomToolViewModel(_context, _customToolPriceAvailabilityInfo, _customToolRequest);

            // Show custom tool rquest
            windowPopup.ShowDialog(requestCustomTool);
        }

    }
}
