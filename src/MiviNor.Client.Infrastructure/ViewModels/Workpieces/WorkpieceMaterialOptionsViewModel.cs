using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.DataContractsInterface;
using MiviNor.Client.Infrastructure.Views.Workpiece;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.ViewModels.Workpieces
{
    /// <summary>
    /// Dialog in which the user picks a workpiece material from the material groups. ShowOptions
    /// shows it and returns once it has closed; OptionSelected then tells whether a material was
    /// confirmed, and ActiveMaterial is the one picked.
    /// </summary>
    public class WorkpieceMaterialOptionsViewModel : ViewModel<IWorkpieceMaterialOptionsView>
    {
        private readonly IWorkpieceMaterialService _materialService;
        private readonly Brand? _brand;
        private readonly IEnumerable<string> _supportedMaterials;
        private WorkpieceMaterialOptionsTabViewModel _selectedTab;

        public WorkpieceMaterialOptionsViewModel(IWorkpieceMaterialOptionsView view, IWorkpieceMaterialService materialService,
            Brand? brand = null, IEnumerable<string> supportedMaterials = null) : base(view)
        {
            _materialService = materialService;
            _brand = brand;
            _supportedMaterials = supportedMaterials;
            MaterialDescriptionTab = new MaterialDescriptionTabViewModel();
            MaterialDescriptionTab.MaterialSelected += m => RaisePropertyChanged(nameof(ActiveMaterial));
            MaterialStandardsTab = new MaterialStandardsTabViewModel(materialService, brand.GetValueOrDefault());
            MaterialStandardsTab.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(MaterialStandardsTabViewModel.ActiveMaterial))
                    RaisePropertyChanged(nameof(ActiveMaterial));
            };
            _selectedTab = MaterialDescriptionTab;
            OkCommand = new DelegateCommand(Ok, () => ActiveMaterial != null);
        }

        public MaterialDescriptionTabViewModel MaterialDescriptionTab { get; }

        public MaterialStandardsTabViewModel MaterialStandardsTab { get; }

        /// <summary>The tab shown; the material groups at first.</summary>
        public WorkpieceMaterialOptionsTabViewModel SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                if (_selectedTab == value)
                    return;
                _selectedTab = value;
                RaisePropertyChanged(nameof(SelectedTab));
                RaisePropertyChanged(nameof(IsGroupTabSelected));
                RaisePropertyChanged(nameof(IsAdvancedDescriptionTabSelected));
                RaisePropertyChanged(nameof(IsBusy));
                RaisePropertyChanged(nameof(ActiveMaterial));
            }
        }

        public bool IsGroupTabSelected => SelectedTab is MaterialDescriptionTabViewModel;

        public bool IsAdvancedDescriptionTabSelected => SelectedTab != null && !IsGroupTabSelected;

        public bool IsBusy => SelectedTab?.IsBusy ?? false;

        /// <summary>The material picked on the tab shown.</summary>
        public WorkpieceMaterialNodeViewModel ActiveMaterial => SelectedTab == MaterialStandardsTab ? MaterialStandardsTab.ActiveMaterial : MaterialDescriptionTab.ActiveMaterial;

        /// <summary>
        /// Whether a major material group may be picked as well as its sub groups.
        /// </summary>
        public bool AllowMajorMaterialSelection { get; private set; }

        public bool OptionSelected { get; private set; }

        public DelegateCommand OkCommand { get; }

        /// <summary>
        /// Loads the material groups (only the supported ones when a list was given) and the
        /// material standards, and shows the dialog until it is closed.
        /// </summary>
        public void ShowOptions(bool allowMajorMaterialSelection = false)
        {
            AllowMajorMaterialSelection = allowMajorMaterialSelection;
            OptionSelected = false;
            IEnumerable<IMaterialDescription> materials = _materialService.GetMaterialGroups(_brand) ?? new List<IMaterialDescription>();
            if (_supportedMaterials != null)
            {
                // A supported group keeps its major group too, so it can be nested under it.
                var supported = materials.Where(m => _supportedMaterials.Contains(m.MaterialGroup) || _supportedMaterials.Contains(m.MajorMaterialGroup)).ToList();
                materials = materials.Where(m => supported.Contains(m) || supported.Any(s => s.MajorMaterialGroup == m.MaterialGroup)).ToList();
            }
            MaterialDescriptionTab.UpdateMaterialList(materials);
            MaterialStandardsTab.LoadStandards();
            ViewCore.Show();
        }

        private void Ok()
        {
            OptionSelected = true;
            ViewCore.Close();
        }
    }
}
