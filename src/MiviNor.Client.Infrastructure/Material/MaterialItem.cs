/*
 * Holds one material's name, description, three flags and a list of supported material names for
 * data binding, and raises property-change notices when values change. MaterialInformation is
 * derived text with no field of its own. The description and top-level setters also raise a notice
 * for it, and edits to the list raise one named MaterialDescription. Constructors set fields
 * directly, so no notices fire at creation, and IsTopLevelMaterial always starts false.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.DataContractsInterface;
using System.ComponentModel;

namespace MiviNor.Client.Infrastructure.Material
{
    public class MaterialItem : NotifyObject
    {
        string _materialName;
        string _materialDescription;

        bool _isSupported;
        bool _isVisible;
        bool _isTopLevelMaterial;

        /// <summary>
        /// Created once and never replaced, so the single ListChanged subscription in the
        /// constructor covers every edit made through SupportedMaterials.
        /// </summary>
        BindingList<string> _supportedMaterials = new BindingList<string>();

        public string MaterialName
        {
            get
            {
                return _materialName;
            }
        }

        public string MaterialInformation
        {
            get
            {
                // Names A and B with description X give "A,B - X" when top-level and "A,B"
                // otherwise; an empty list gives "" or " - X".
                var materials = string.Join(",",
                    SupportedMaterials);

                if (!_isTopLevelMaterial)
                {
                    return materials;
                }               
                return $"{materials} - {_materialDescription}";

            }
        }

        public string MaterialDescription
        {
            get
            {
                return _materialDescription;
            }
            set
            {
                // Assigning an equal value returns without any notice.
                if (_materialDescription != value)
                {
                    _materialDescription = value;
                    RaisePropertyChanged("MaterialDescription");
                    RaisePropertyChanged("MaterialInformation");
                }
            }
        }

        public bool IsSupported
        {
            get
            {
                return _isSupported;
            }
            set
            {
                if (_isSupported != value)
                {
                    _isSupported = value;
                    RaisePropertyChanged("IsSupported");
                }
            }
        }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                if (_isVisible != value)
                {
                    _isVisible = value;
                    RaisePropertyChanged("IsVisible");
                }
            }
        }

        public bool IsTopLevelMaterial
        {
            get
            {
                return _isTopLevelMaterial;
            }
            set
            {
                if (_isTopLevelMaterial != value)
                {
                    _isTopLevelMaterial = value;
                    RaisePropertyChanged("IsTopLevelMaterial");
                    // MaterialInformation switches format with this flag, so its notice is raised
                    // as well.
                    RaisePropertyChanged("MaterialInformation");
                }
            }
        }

        /// <summary>
        /// Getter only: callers change the list's contents rather than the reference, and each
        /// change reaches the ListChanged handler.
        /// </summary>
        public BindingList<string> SupportedMaterials
        {
            get
            {
                return _supportedMaterials;
            }
        }

        public MaterialItem(string materialName, string materialDescription, bool isSupported, bool isVisible)
        {
            _isSupported = isSupported;
            _isVisible = isVisible;
            _materialName = materialName;
            _materialDescription = materialDescription;

            _supportedMaterials.ListChanged += _supportedMaterials_ListChanged;
        }

        void _supportedMaterials_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Fires on any add, remove, reset or item change in the list.
            RaisePropertyChanged("MaterialDescription");
        }

        public MaterialItem(string materialName, string materialDescription) 
            : this(materialName, materialDescription, false, false)
        {
        }

        /// <summary>
        /// Takes the name from MaterialGroup, so material must be non-null and castable to
        /// IMaterialBasicInformation or construction throws; both flags start false.
        /// </summary>
        public MaterialItem(IMaterialDescription material)
            : this(((IMaterialBasicInformation)material).MaterialGroup, material.Description, false, false)
        {
        }
    }
}
