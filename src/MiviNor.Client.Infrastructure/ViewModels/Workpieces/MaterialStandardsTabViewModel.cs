/*
 * Drives a three-step picker: LoadStandards fills MaterialStandards, setting SelectedStandard
 * fetches that standard's materials, and setting SelectedMaterialObject fetches its
 * specifications. UpdateHardnesses then turns those specifications into Hardnesses and selects
 * one, and SelectedHardness builds ActiveMaterial from it. A background reply is dropped when the
 * selection it was fetched for has since changed, so a slow reply cannot overwrite a newer choice.
 * Each list is swapped for a new collection, so every swap raises the list and its Enabled flags
 * by hand through Raise.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using Scale = MiviNor.Enumerations.Constants.HardnessScale;

namespace MiviNor.Client.Infrastructure.ViewModels.Workpieces
{
    /// <summary>
    /// Tab that picks a workpiece material by standard: a standard, then one of its materials,
    /// then one of that material's specifications by its hardness in the chosen scale. The
    /// specification picked is ActiveMaterial. Lists load in the background and are replaced,
    /// not changed in place.
    /// </summary>
    public class MaterialStandardsTabViewModel : WorkpieceMaterialOptionsTabViewModel
    {
        private readonly IWorkpieceMaterialService _materialService;
        private readonly Brand _brand;
        /// <summary>
        /// Starts empty so UpdateHardnesses can run before any material is chosen.
        /// </summary>
        private IList<IMaterialNumberItem> _materialNumbers = new List<IMaterialNumberItem>();
        private string _selectedStandard;
        private ISelectableObject<IObjectDisplayInfo<string>> _selectedMaterialObject;
        private Hardness _selectedHardness;
        private string _selectedHardnessScale;

        public MaterialStandardsTabViewModel(IWorkpieceMaterialService materialService, Brand brand)
        {
            _materialService = materialService;
            _brand = brand;
            Header = Resource.Standards;
            HardnessScale = new List<string> { Scale.HB.ToString(), Scale.HRC.ToString() };
            // HB is listed first, so it is the scale selected at start.
            _selectedHardnessScale = HardnessScale[0];
        }

        public ObservableCollection<string> MaterialStandards { get; private set; } = new ObservableCollection<string>();

        /// <summary>The materials of the selected standard.</summary>
        public BindingList<ISelectableObject<IObjectDisplayInfo<string>>> HierarchicalSelectableValues { get; private set; } = new BindingList<ISelectableObject<IObjectDisplayInfo<string>>>();

        /// <summary>One per specification of the selected material, showing its hardness in the selected scale.</summary>
        public ObservableCollection<Hardness> Hardnesses { get; private set; } = new ObservableCollection<Hardness>();

        public List<string> HardnessScale { get; }

        public WorkpieceMaterialNodeViewModel ActiveMaterial { get; private set; }

        /// <summary>
        /// These flags are computed, so a bound control sees them change only when Raise names them
        /// after a list is replaced.
        /// </summary>
        public bool StandardsEnabled => MaterialStandards.Count > 0;

        public bool MaterialsEnabled => HierarchicalSelectableValues.Count > 0;

        public bool HardnessesEnabled => Hardnesses.Count > 0;

        public bool HardnessScalesEnabled => HardnessesEnabled;

        /// <summary>Choosing another standard clears the material and loads the standard's materials.</summary>
        public string SelectedStandard
        {
            get { return _selectedStandard; }
            set
            {
                // Setting the standard that is already selected stops here, so its materials are
                // not fetched twice.
                if (!SetProperty(ref _selectedStandard, value))
                    return;
                // Clearing the material goes through its setter, which also empties the
                // specifications and, through UpdateHardnesses, clears SelectedHardness and
                // ActiveMaterial.
                SelectedMaterialObject = null;
                HierarchicalSelectableValues = new BindingList<ISelectableObject<IObjectDisplayInfo<string>>>();
                Raise(nameof(HierarchicalSelectableValues), nameof(MaterialsEnabled));
                if (value == null)
                    return;
                ExecuteAsync(CancellationToken.None, () => _materialService.GetMaterialByStandard(value, _brand), (token, materials) =>
                {
                    // This drops a stale reply: if standard A is picked and then B, a late reply
                    // for A is ignored because value is A while _selectedStandard is B.
                    if (value != _selectedStandard)
                        return;
                    // The material name is passed as both arguments of the display info, so its
                    // ObjectData.Value is the name that SelectedMaterialObject later sends to the
                    // service.
                    HierarchicalSelectableValues = new BindingList<ISelectableObject<IObjectDisplayInfo<string>>>(materials.Select(m =>
                        (ISelectableObject<IObjectDisplayInfo<string>>)new SelectableObject<IObjectDisplayInfo<string>>(new ObjectDisplayInfo<string>(m.Material, m.Material))).ToList());
                    Raise(nameof(HierarchicalSelectableValues), nameof(MaterialsEnabled));
                });
            }
        }

        /// <summary>Choosing a material loads its specifications into Hardnesses.</summary>
        public ISelectableObject<IObjectDisplayInfo<string>> SelectedMaterialObject
        {
            get { return _selectedMaterialObject; }
            set
            {
                if (!SetProperty(ref _selectedMaterialObject, value))
                    return;
                // The old specifications are dropped at once, so the hardness list never shows the
                // previous material's entries while the new ones load.
                _materialNumbers = new List<IMaterialNumberItem>();
                UpdateHardnesses();
                if (value == null)
                    return;
                // The request pairs the standard selected now with the chosen material's value.
                var material = new ToolMaterial(_selectedStandard, value.ObjectData.Value);
                ExecuteAsync(CancellationToken.None, () => _materialService.GetMaterialSpecification(material, _brand), (token, numbers) =>
                {
                    // This is the same stale-reply guard as for standards, comparing the row with
                    // the current selection by equality.
                    if (value != _selectedMaterialObject)
                        return;
                    // A null reply counts as no specifications, which leaves Hardnesses empty and
                    // the hardness controls disabled.
                    _materialNumbers = numbers ?? new List<IMaterialNumberItem>();
                    UpdateHardnesses();
                });
            }
        }

        /// <summary>HB or HRC: the scale Hardnesses show.</summary>
        public string SelectedHardnessScale
        {
            get { return _selectedHardnessScale; }
            set
            {
                // Switching scale rebuilds the list, and UpdateHardnesses keeps the same
                // specification selected, now showing its value in the other scale.
                if (SetProperty(ref _selectedHardnessScale, value))
                    UpdateHardnesses();
            }
        }

        public Hardness SelectedHardness
        {
            get { return _selectedHardness; }
            set
            {
                if (!SetProperty(ref _selectedHardness, value))
                    return;
                // The material and its key come from the chosen specification, while the material
                // value and the standard come from the current selections.
                ActiveMaterial = value == null ? null : new WorkpieceMaterialNodeViewModel(value.MaterialItem.Material, value.MaterialNumber.Key,
                    _selectedMaterialObject.ObjectData.Value, _selectedStandard, _brand);
                // ActiveMaterial has a private setter that raises nothing, so it is raised here;
                // WorkpieceMaterialOptionsViewModel listens for this name to refresh its own
                // ActiveMaterial.
                RaisePropertyChanged(nameof(ActiveMaterial));
            }
        }

        /// <summary>Loads the standards of the brand in the background.</summary>
        public void LoadStandards()
        {
            ExecuteAsync(CancellationToken.None, () => _materialService.GetMaterialStandardNames(_brand), (token, standards) =>
            {
                // A null reply gives an empty list, which disables the standards box.
                MaterialStandards = new ObservableCollection<string>(standards ?? new List<string>());
                Raise(nameof(MaterialStandards), nameof(StandardsEnabled));
            });
        }

        /// <summary>
        /// Whether text holds filter when case and all but letters and digits are ignored, so
        /// "10503" finds "1.0503" and "x5 crni" finds "X5CrNi18-10".
        /// </summary>
        public static bool IsSimilar(string text, string filter)
        {
            // For example, Simplify("x5 crni") gives "x5crni" and Simplify("X5CrNi18-10") gives
            // "x5crni1810", which contains it, so the result is true.
            return Simplify(text).Contains(Simplify(filter));
        }

        private static string Simplify(string text)
        {
            // Null is read as empty, and ToLowerInvariant makes the result the same under any UI
            // culture.
            return new string((text ?? string.Empty).Where(char.IsLetterOrDigit).Select(char.ToLowerInvariant).ToArray());
        }

        /// <summary>Rebuilds Hardnesses in the selected scale, keeping the selected specification where it is still listed.</summary>
        private void UpdateHardnesses()
        {
            // Any scale text other than HRC's shows HB values.
            var hrc = _selectedHardnessScale == Scale.HRC.ToString();
            Hardnesses = new ObservableCollection<Hardness>(_materialNumbers.Select(n => new Hardness(n, hrc ? n.Description.HRC : n.Description.HB)));
            Raise(nameof(Hardnesses), nameof(HardnessesEnabled), nameof(HardnessScalesEnabled));
            // The previous selection is kept when a specification with the same MaterialNumber is
            // still listed; otherwise the first entry is selected. On an empty list the result is
            // null, which clears ActiveMaterial.
            SelectedHardness = Hardnesses.FirstOrDefault(h => h.MaterialNumber == _selectedHardness?.MaterialNumber) ?? Hardnesses.FirstOrDefault();
        }

        private void Raise(params string[] propertyNames)
        {
            // Sends one change notice per name, in the order given.
            foreach (var name in propertyNames)
                RaisePropertyChanged(name);
        }
    }
}
