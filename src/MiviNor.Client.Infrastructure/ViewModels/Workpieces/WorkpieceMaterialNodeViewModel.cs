/*
 * Wraps an IMaterialDescription as one node of a material tree, turning its group, name and
 * hardness limits into display strings at construction. Each node keeps its children in a
 * BindingList, and its settable fields raise a change notification only when the new value
 * differs. Hardness, image id and the material itself are read-only and fixed at construction. A
 * second constructor runs the first, then overrides text and name and adds identifier, standard
 * and brand.
 */
using System;
using System.ComponentModel;
using MiviNor.Client.Infrastructure.View;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.ViewModels.Workpieces
{
    #region Workpiece Material Node Viewmodel
    public class WorkpieceMaterialNodeViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts as an empty list, so Nodes is not null unless a caller assigns null; replacing it
        /// raises Nodes, while edits inside the list are reported by the BindingList itself.
        /// </summary>
        BindingList<WorkpieceMaterialNodeViewModel> _nodes = new BindingList<WorkpieceMaterialNodeViewModel>();
        private int _imageId;
        private bool _isSelected;
        private bool _isExpanded;
        private string _majorMaterialGroup;
        private string _materialGroup;
        private string _materialName;
        private bool _isTopLevelMaterialNode;
        private IMaterialDescription _material;
        /// <summary>
        /// Filled once by UpdateHardness in the constructor and exposed read-only through HB and
        /// HRC.
        /// </summary>
        private string _hb;
        private string _hrc;

        public int? MaterialId { get; set; }
        public string MaterialStandard { get; set; }
        public Brand MaterialBrand { get; set; }

        public bool IsTopLevelMaterialNode
        {
            get { return _isTopLevelMaterialNode; }
            set
            {
                if (_isTopLevelMaterialNode != value)
                {
                    _isTopLevelMaterialNode = value;
                    RaisePropertyChanged("IsTopLevelMaterialNode");
                }
            }
        }
        public int MaterialImageId
        {
            get { return _imageId; }
            set
            {
                if (_imageId != value)
                {
                    _imageId = value;
                    RaisePropertyChanged("MaterialImageId");
                }
            }
        }
        public string MaterialGroupText
        {
            get { return _materialGroup; }
            set
            {
                if (_materialGroup != value)
                {
                    _materialGroup = value;
                    RaisePropertyChanged("MaterialGroup");
                }
            }
        }
        public string MajorMaterialGroupText
        {
            get { return _majorMaterialGroup; }
            set
            {
                if (_majorMaterialGroup != value)
                {
                    _majorMaterialGroup = value;
                    RaisePropertyChanged("MajorMaterialGroup");
                }
            }
        }
        public string MaterialName
        {
            get { return _materialName; }
            set
            {
                if (_materialName != value)
                {
                    _materialName = value;
                    RaisePropertyChanged("MaterialName");
                }
            }
        }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    RaisePropertyChanged("IsSelected");
                }
            }
        }
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    RaisePropertyChanged("IsExpanded");
                }
            }
        }
        public BindingList<WorkpieceMaterialNodeViewModel> Nodes
        {
            get { return _nodes; }
            set
            {
                if (_nodes != value)
                {
                    _nodes = value;
                    RaisePropertyChanged("Nodes");
                }
            }
        }
        /// <summary>
        /// Read from the wrapped material on each access, and separate from the settable
        /// MaterialImageId.
        /// </summary>
        public long ImageId { get { return _material.LargeImageId; } }
        public string HB { get { return _hb; } }
        public string HRC { get { return _hrc; } }
        public IMaterialDescription Material { get { return _material; } }

        public WorkpieceMaterialNodeViewModel(IMaterialDescription material)
        {
            if (material == null) { throw new ArgumentNullException("material"); }
            _material = material;
            if (_material == null) { throw new ArgumentNullException("material"); }
            // Runs after _material is assigned, since UpdateHardness reads its limits.
            UpdateHardness();
            _materialGroup = material.MaterialGroup;
            _materialName = material.Description;
            // A node is top level when its major group equals its own group, e.g. both "P"; with
            // no major group the flag stays false.
            if (_material.MajorMaterialGroup != null) { _isTopLevelMaterialNode = _material.MajorMaterialGroup.Equals(_materialGroup); }
            _majorMaterialGroup = material.MajorMaterialGroup;
            // Top-level nodes show "-" as their group; this must follow the flag check above,
            // which compares against the real group.
            if (material.MajorMaterialGroup != null && material.MajorMaterialGroup.Equals(material.MaterialGroup)) { _materialGroup = "-"; }
            // Top-level nodes show only the name; others combine group and name, e.g. group "P1"
            // and name "Steel" give "P1 - Steel".
            Text = _isTopLevelMaterialNode ? _materialName : $"{_materialGroup} - {_materialName}";
        }

        public WorkpieceMaterialNodeViewModel(IMaterialDescription material, string text, string materialName, string materialStandard, Brand materialBrand) : this(material)
        {
            // Replaces the text and name the chained constructor derived; MaterialName goes
            // through its setter and raises a notification when it differs.
            Text = text;
            MaterialName = materialName;
            // A null or non-numeric MaterialId leaves the property null rather than throwing.
            if (Int32.TryParse(material.MaterialId, out var id))
                MaterialId = id;
            MaterialStandard = materialStandard;
            MaterialBrand = materialBrand;
        }

        /// <summary>
        /// Each scale has four cases, and the int cast drops any fraction: both limits give "low -
        /// high" (180.7 and 250.2 give "180 - 250"), only high gives "&lt; high", only low gives
        /// "&gt; low", and neither gives "-".
        /// </summary>
        private void UpdateHardness()
        {
            if (_material.HBLowLimit.HasValue && _material.HBHighLimit.HasValue)
            {
                _hb = $"{(int)_material.HBLowLimit.Value} - {(int)_material.HBHighLimit.Value}";
            }
            else if (_material.HBHighLimit.HasValue)
            {
                _hb = $"< {(int)_material.HBHighLimit.Value}";
            }
            else if (_material.HBLowLimit.HasValue)
            {
                _hb = $"> {(int)_material.HBLowLimit.Value}";
            }
            else
            {
                _hb = "-";
            }

            // HRC follows the same cases as HB, but each returns once its string is set, so later
            // checks run only when no earlier case matched.
            if (_material.HRCLowLimit.HasValue)
            {
                if (_material.HRCHighLimit.HasValue)
                {
                    _hrc = $"{(int)_material.HRCLowLimit.Value} - {(int)_material.HRCHighLimit.Value}";
                    return;
                }
            }

            if (_material.HRCHighLimit.HasValue)
            {
                _hrc = $"< {(int)_material.HRCHighLimit.Value}";
                return;
            }

            // Reached only without a high limit, so this is the low-only case.
            if (_material.HRCLowLimit.HasValue)
            {
                _hrc = $"> {(int)_material.HRCLowLimit.Value}";
                return;
            }

            // Neither HRC limit is set.
            _hrc = "-";
        }
    }
    #endregion
}
