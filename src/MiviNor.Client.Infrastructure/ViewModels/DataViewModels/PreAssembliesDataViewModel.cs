/*
 * Keeps one evaluation's ranked assemblies with single selection and builds the result-column
 * captions and visibility. The constructor subscribes to every assembly's PropertyChanged, and
 * OnPreAssemblyPropertyChanged then keeps _selectedPreAssembly in step with the assemblies'
 * IsSelected flags. The SelectedPreAssembly setter works only through those flags. PropertyNames
 * and VisibilityProperties are filled once here and are not rebuilt later.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Interfaces;
using MiviNor.Client.Infrastructure.View_Models.Machining;

namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
    /// <summary>
    /// The ranked assemblies of one evaluation. At most one is selected at a time. Only the first
    /// choice is displayed until the alternate choices are shown.
    /// </summary>
    public class PreAssembliesDataViewModel : NotifyObject, IRankingViewModel
    {
        private PreAssemblyViewModel _selectedPreAssembly;
        private bool _showAlternateChoices;

        public PreAssembliesDataViewModel(IList<PreAssemblyViewModel> preAssemblies)
        {
            PreAssemblies = preAssemblies;
            foreach (var preAssembly in preAssemblies)
            {
                preAssembly.PropertyChanged += OnPreAssemblyPropertyChanged;
            }
            // If several assemblies start selected, the first one wins and the others keep their
            // flag. Assigning the field directly raises no notification.
            _selectedPreAssembly = preAssemblies.FirstOrDefault(p => p.IsSelected);

            // Result columns: the tool items' properties first, then the assemblies'. A key keeps
            // the caption (with its unit) of its first list, and is visible when any of that
            // list's properties of the key is.
            var toolItemProperties = preAssemblies.SelectMany(p => p.ResultToolItems).SelectMany(q => q.Properties);
            var assemblyProperties = preAssemblies.SelectMany(p => p.Properties);
            // Tool-item groups come before assembly groups, so when both lists hold a key, the
            // assembly group is skipped at the ContainsKey check.
            foreach (var group in toolItemProperties.GroupBy(p => p.Key).Concat(assemblyProperties.GroupBy(p => p.Key)))
            {
                if (PropertyNames.ContainsKey(group.Key))
                {
                    continue;
                }
                var first = group.First().Value;
                // For example, the caption "Diameter" with unit "mm" becomes "Diameter (mm)". A
                // blank unit leaves the caption bare.
                PropertyNames.Add(group.Key, string.IsNullOrWhiteSpace(first.UnitProperty) ? first.Caption : $"{first.Caption} ({first.UnitProperty})");
                VisibilityProperties.Add(group.Key, group.Any(p => p.Value.IsVisible));
            }
        }

        public Dictionary<string, bool> VisibilityProperties { get; } = new Dictionary<string, bool>();

        public Dictionary<string, string> PropertyNames { get; } = new Dictionary<string, string>();

        /// <summary>The brand the results were evaluated in.</summary>
        public ClientBrandingItem ClientBrandingInfo { get; set; } = ClientBranding.Instance.SelectedBrand;

        public IList<PreAssemblyViewModel> PreAssemblies { get; }

        /// <summary>
        /// Builds a new list on every read. An empty PreAssemblies gives an empty list.
        /// </summary>
        public IList<PreAssemblyViewModel> DisplayedAssemblies => _showAlternateChoices ? PreAssemblies : PreAssemblies.Take(1).ToList();

        public bool HasAlternateChoices => PreAssemblies.Count > 1;

        public bool ShowAlternateChoices
        {
            get { return _showAlternateChoices; }
            set
            {
                if (SetProperty(ref _showAlternateChoices, value, nameof(ShowAlternateChoices)))
                {
                    RaisePropertyChanged(nameof(DisplayedAssemblies));
                }
            }
        }

        public PreAssemblyViewModel SelectedPreAssembly
        {
            get { return _selectedPreAssembly; }
            // Only IsSelected is changed here. The field and the notification follow when the
            // assembly reports that change to OnPreAssemblyPropertyChanged. Setting null clears
            // the current selection in the same way.
            set
            {
                if (value != null)
                {
                    value.IsSelected = true;
                }
                else if (_selectedPreAssembly != null)
                {
                    _selectedPreAssembly.IsSelected = false;
                }
            }
        }

        private void OnPreAssemblyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(PreAssemblyViewModel.IsSelected))
            {
                return;
            }
            var preAssembly = (PreAssemblyViewModel)sender;
            if (preAssembly.IsSelected)
            {
                var previous = _selectedPreAssembly;
                _selectedPreAssembly = preAssembly;
                // Deselecting the previous assembly re-enters this handler. By then
                // _selectedPreAssembly already points to the new one, so the else branch does
                // nothing.
                if (previous != null && previous != preAssembly)
                {
                    previous.IsSelected = false;
                }
                RaisePropertyChanged(nameof(SelectedPreAssembly));
            }
            else if (preAssembly == _selectedPreAssembly)
            {
                _selectedPreAssembly = null;
                RaisePropertyChanged(nameof(SelectedPreAssembly));
            }
        }
    }
}
