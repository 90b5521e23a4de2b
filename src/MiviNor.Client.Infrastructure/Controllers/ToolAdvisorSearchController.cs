/*
 * Drives tool advisor navigation by creating page view models and announcing each one through
 * NotifyActiveViewModelChanged so that it becomes the active view. Each page view model is created
 * on first use and kept in a field. Later calls re-initialize that same instance with new data, so
 * there is one instance per page kind. Feature pages are built through the dispatcher's
 * BeginInvoke, while strategy, sequence and sequence-group pages are built on the calling thread.
 * ShowAddNewMachine subscribes a handler of the feature page view model, so a feature page must
 * have been displayed first.
 */
using System;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Machine;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface.NcMachine;

namespace MiviNor.Client.Infrastructure.Controllers;

public class ToolAdvisorSearchController : ControllerBase
{
    public MachiningFeatureNodeListViewModel _machiningFeatureNodeListViewModel;
    public MachiningFeaturePageViewModel _machiningFeaturePageViewModel;
    private MachiningSequencePageViewModel _machiningSequencePageViewModel;
    private readonly Activities.IActivity _activity;
    private MachiningSequenceGroupsListPageViewModel _machiningSequenceGroupsListPageViewModel;
    private MachiningSequencesListPageViewModel _machiningSequencesListPageViewModel;
    private IWorkpieceMaterialService _materialService;
    private Managers.IApplicationContext _context;

    /// <summary>
    /// The activity is read from the context once, here. A null materialService is accepted and
    /// resolved later in Initialize.
    /// </summary>
    public ToolAdvisorSearchController(Managers.IApplicationContext context, IWorkpieceMaterialService materialService)
    {
        _materialService = materialService;
        _activity = context.GetControllerActivity();
        _context = context;
    }

    /// <summary>
    /// Each call replaces the feature-tree view model with a new one. The material service is
    /// pulled from the context only when the constructor received none.
    /// </summary>
    public override void Initialize(Action<Exception> exceptionHandler)
    {
        _machiningFeatureNodeListViewModel = new MachiningFeatureNodeListViewModel(_context);

        if (_materialService == null)
        {
            _materialService = _context.Get<IWorkpieceMaterialService>();
        }
    }

    /// <summary>
    /// The refresh runs only once Initialize has created the tree, but the notification is sent in
    /// either case.
    /// </summary>
    public void UpdateToolAdvisorFeatureTree()
    {
        if (_machiningFeatureNodeListViewModel != null)
            _machiningFeatureNodeListViewModel.Update();
            
        NotifyActiveViewModelChanged(_machiningFeatureNodeListViewModel);
    }

    public void ClearLastNavigationHistory()
    {
        if (_machiningFeatureNodeListViewModel != null)
            _machiningFeatureNodeListViewModel.ClearLastNavigationHistory();
    }

    /// <summary>
    /// The work is queued on the dispatcher, so this method returns before the page is built. The
    /// page uses the materialService argument, not the field set in Initialize.
    /// </summary>
    public void ShowMachiningFeature(IToolAssembly assembly, IFeatureItemsLeafSourceInfo sourceInfo, IWorkpieceMaterialService materialService)
    {
        var dispatcher = _context.Get<IDispatcherContext>();
        dispatcher.BeginInvoke(false, () => DisplayMachiningFeature(assembly, sourceInfo, materialService));
    }
    
    public void ShowMachiningFeatureStrategy(IMachiningFeatureStrategy strategy)
    {
        DisplayMachiningStrategy(strategy);
    }

    public void ShowMachiningSequence(IMachiningFeatureSequence sequence)
    {
        DisplayMachiningSequence(sequence);
    }

    public void ShowMachiningSequenceGroup(IMachiningSequenceGroup sequenceGroup)
    {
        DisplayMachiningSequenceGroup(sequenceGroup);
    }

    /// <summary>
    /// A null machine is ignored. Otherwise the edit view model gets a machine service built over
    /// the CloudCAM machines data provider.
    /// </summary>
    public void ShowAddNewMachine(INcMachineExt newNcMachineExt)
    {
        if (newNcMachineExt == null)
            return;

        var imageCacheService = _context.Get<IImageCacheService>();
        INcMachineService ncMachineService = new NcMachineService(_context.GetProvider<Interface.Provider.IMachinesDataProvider>(Enumerations.Enum.Brand.CloudCAM));

        var addOrEditMachineViewModel = new AddOrEditMachineViewModel(_context, newNcMachineExt, ncMachineService,
            imageCacheService);
        NotifyActiveViewModelChanged(addOrEditMachineViewModel);

        // This lets the feature page react when the user navigates back via the breadcrumb. Each
        // call adds one more subscription to the event.
        _context.GetCurrentAssembly().CurrentNavigationHistory.BreadCrumbGoingBackwardEvent +=
            _machiningFeaturePageViewModel.BeforeReturnFromAddNewMachine;
    }

    private void DisplayMachiningFeature(IToolAssembly assembly, IFeatureItemsLeafSourceInfo sourceInfo, IWorkpieceMaterialService materialService)
    {
        if (_machiningFeaturePageViewModel == null)
        {
            _machiningFeaturePageViewModel = new MachiningFeaturePageViewModel(_context, _activity);
        }

        // The material list is derived from the job owner's material, using the service passed in
        // by the caller.
        var materialList = Material.WorkpieceMaterialHelper.GetMaterialsForAdvisor(assembly.Info.JobOwner.Info.Material, materialService);
        // The unit defaults to the owner's base unit preference. It is replaced by the current
        // feature's unit system when the job owner has a current feature.
        var unit = assembly.Info.JobOwner.Info.Owner.Preferences.BaseUnit;
        if (assembly.Info != null && assembly.Info.JobOwner != null && assembly.Info.JobOwner.CurrentFeature != null)
        {
            unit = assembly.Info.JobOwner.CurrentFeature.Info.UnitSystem;
        }

        // The features tree and machines data providers both come from the owner's data provider,
        // so the page reads its data from the same source as the job.
        _machiningFeaturePageViewModel.Initialize(assembly, sourceInfo, unit,
                                                  assembly.Info.JobOwner.Info.Owner.DataProvider
                                                      .FeaturesTreeDataProvider,
                                                  assembly.Info.JobOwner.Info.Owner.DataProvider
                                                      .MachinesDataProvider, materialList,
                                                  _context.GetApplicationConfiguration());
        NotifyActiveViewModelChanged(_machiningFeaturePageViewModel);
    }

    /// <summary>
    /// Unlike the other display methods, this one rejects a null argument with
    /// ArgumentNullException before any view model is created or shown.
    /// </summary>
    private void DisplayMachiningStrategy(IMachiningFeatureStrategy strategy)
    {
        if (strategy == null)
            throw new ArgumentNullException("strategy");

        if (_machiningSequenceGroupsListPageViewModel == null)
        {
            _machiningSequenceGroupsListPageViewModel = new MachiningSequenceGroupsListPageViewModel(_context);
        }

        _machiningSequenceGroupsListPageViewModel.Initialize(strategy);

        NotifyActiveViewModelChanged(_machiningSequenceGroupsListPageViewModel);
    }

    /// <summary>
    /// The sequence is passed to the view model unchecked, so any null handling is left to its
    /// Initialize.
    /// </summary>
    private void DisplayMachiningSequence(IMachiningFeatureSequence sequence)
    {
        if (_machiningSequencePageViewModel == null)
        {
            _machiningSequencePageViewModel = new MachiningSequencePageViewModel(_context);
        }

        _machiningSequencePageViewModel.Initialize(sequence);

        NotifyActiveViewModelChanged(_machiningSequencePageViewModel);
    }

    /// <summary>
    /// This follows the same reuse pattern: the cached list page is re-initialized with the group
    /// and then made active.
    /// </summary>
    private void DisplayMachiningSequenceGroup(IMachiningSequenceGroup sequenceGroup)
    {
        if (_machiningSequencesListPageViewModel == null)
        {
            _machiningSequencesListPageViewModel = new MachiningSequencesListPageViewModel(_context);
        }

        _machiningSequencesListPageViewModel.Initialize(sequenceGroup);

        NotifyActiveViewModelChanged(_machiningSequencesListPageViewModel);

    }

}
