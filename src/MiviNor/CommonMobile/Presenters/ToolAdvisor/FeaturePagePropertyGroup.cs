/*
 * Wraps one machining feature property group for the mobile feature page. Each of the group's
 * feature properties becomes a page property, and enum properties are flattened together with
 * their sub-properties into a single list. When that list is assigned, the group drops its
 * handlers from the previous items and then subscribes to each new item's EditingStarted and, for
 * enum items, RedrawSubproperties. When editing starts on any item, that item becomes the wrapped
 * group's SelectedProperty and both active-property events are raised. A sub-property redraw
 * raises RedrawProperties and re-announces VisibleProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.MobilePresenters.Models;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    public class FeaturePagePropertyGroup : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Null when the internal parameterless constructor is used, which is why
        /// PropertyEditingStarted checks it before setting SelectedProperty.
        /// </summary>
        private readonly MachiningFeatureGroupOfPropertiesViewModel _group;
        private List<IFeaturePagePropertyBase> _properties;

        public MachiningFeatureGroupOfPropertiesViewModel Group
        {
            get
            {
                return _group;
            }
        }   

        /// <summary>
        /// Leaves _group, Title and Properties unset, so VisibleProperties has no list to filter
        /// until Properties is assigned.
        /// </summary>
        internal FeaturePagePropertyGroup()
        {
        }

        public FeaturePagePropertyGroup(MachiningFeatureGroupOfPropertiesViewModel group)
        {
            _group = group;
            Title = _group.Name;
            // The whole flattened list is built locally and assigned once through the Properties
            // setter, so handlers are attached and change notifications raised a single time.
            var properties = new List<IFeaturePagePropertyBase>();
            foreach (var property in group.FeatureProperties)
            {
                var propertyConverted = ConvertPropertyToNewViewModel(property);
                if (propertyConverted != null)
                {
                    AddPropertyWithSubproperties(propertyConverted, properties);
                }
            }

            Properties = properties;
        }

        /// <summary>
        /// Depth-first: an item is added before its own sub-properties, which are added
        /// recursively. An enum with sub-properties A and B, where A is an enum with A1, yields
        /// [enum, A, A1, B]. Hidden sub-properties are still added here and are filtered out later
        /// by VisibleProperties.
        /// </summary>
        private void AddPropertyWithSubproperties(IInternalFeaturePagePropertyBase propertyConverted, List<IFeaturePagePropertyBase> properties)
        {
            properties.Add(propertyConverted);

            var enumFeaturePagePropertyBase = propertyConverted as EnumFeaturePagePropertyBase;
            if (enumFeaturePagePropertyBase != null)
            {
                foreach (var subProperty in enumFeaturePagePropertyBase.Properties)
                {
                    AddPropertyWithSubproperties(subProperty, properties);
                }
            }


        }

        public NotifyObject DalViewModel { get; set; }

        public string Title { get; internal set; }

        /// <summary>
        /// Deferred filter, evaluated on each enumeration, so it reflects the items' current
        /// IsVisible values rather than the values at assignment.
        /// </summary>
        public IEnumerable<IFeaturePagePropertyBase> VisibleProperties
        {
            get
            {
                return Properties.Where(x => x.IsVisible);
            }
        }

        public IEnumerable<IFeaturePagePropertyBase> Properties
        {
            get { return _properties; }
            // Old items lose both handlers before new ones gain them, so items from a replaced
            // list stop calling into this group and an item present in both lists ends up
            // subscribed once. ToList takes a snapshot of the incoming sequence.
            set
            {
                if (_properties != null)
                {
                    foreach (var featurePagePropertyBase in _properties)
                    {
                        featurePagePropertyBase.EditingStarted -= PropertyEditingStarted;

                        var enumFeaturePagePropertyBase = featurePagePropertyBase as EnumFeaturePagePropertyBase;
                        if (enumFeaturePagePropertyBase != null)
                        {
                            enumFeaturePagePropertyBase.RedrawSubproperties -= EnumFeaturePropertyOnRedrawSubproperties;
                        }
                    }
                }
                _properties = value.ToList();

                if (_properties != null)
                {
                    foreach (var featurePagePropertyBase in _properties)
                    {
                        featurePagePropertyBase.EditingStarted += PropertyEditingStarted;

                        var enumFeaturePagePropertyBase = featurePagePropertyBase as EnumFeaturePagePropertyBase;
                        if (enumFeaturePagePropertyBase != null)
                        {
                            enumFeaturePagePropertyBase.RedrawSubproperties += EnumFeaturePropertyOnRedrawSubproperties;
                        }
                    }
                }
              
                // Both names are raised because VisibleProperties is derived from Properties and
                // views bound to either must refresh.
                OnPropertyChanged("Properties");
                OnPropertyChanged("VisibleProperties");
            }
        }

        public bool IsDeletable { get; set; }
        public event EventHandler Deleted;

        /// <summary>
        /// The delegate is copied to a local before the null check, so an unsubscribe between the
        /// check and the call cannot leave a null invocation.
        /// </summary>
        public virtual void OnDeleted()
        {
            var handler = Deleted;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Both events fire for the same moment. The first carries this group and the property that
        /// started editing; the second carries only the sender.
        /// </summary>
        public event Action<FeaturePagePropertyGroup, IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> ActivePropertyChanged;
        public event EventHandler ActivePropertyChanged2;

        protected virtual void OnActivePropertyChanged(IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> obj)
        {
            var handler = ActivePropertyChanged;
            if (handler != null) handler(this, obj);

            var handler2 = ActivePropertyChanged2;
            if (handler2 != null) handler2(this, EventArgs.Empty);
        }

        /// <summary>
        /// Attached to every item in Properties, including flattened sub-properties, so editing any
        /// of them selects it on the wrapped group before the events are raised.
        /// </summary>
        private void PropertyEditingStarted(IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> obj)
        {
            if (_group != null)
            {
                _group.SelectedProperty = obj;
            }
            OnActivePropertyChanged(obj);
        }

        /// <summary>
        /// Properties is not rebuilt here. Only VisibleProperties is re-announced, so views
        /// re-filter the same items by IsVisible.
        /// </summary>
        private void EnumFeaturePropertyOnRedrawSubproperties(object sender, EventArgs eventArgs)
        {
            OnRedrawProperties();
            OnPropertyChanged("VisibleProperties");
        }

        public event EventHandler RedrawProperties;

        protected virtual void OnRedrawProperties()
        {
            var handler = RedrawProperties;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Chooses the page property type by runtime casts. If a property matches more than one
        /// cast, the earlier branch wins in this order: enum, searchable multi-value, multi-value,
        /// numeric, string, material, multi-select.
        /// </summary>
        private IInternalFeaturePagePropertyBase ConvertPropertyToNewViewModel(IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> property)
        {
            IInternalFeaturePagePropertyBase result;
            var enumValue = property as MachiningFeatureEnumValuePropertyViewModel;
            var searcheable = property as MachiningFeatureSearcheableMultiValuePropertyViewModel;
            var multivalue = property as MachiningFeatureMultiValuePropertyViewModel;
            var numeric = property as MachiningFeatureNumericPropertyViewModel;
            var stringProperty = property as MachiningFeatureStringPropertyViewModel;
            var material = property as MachiningFeatureMaterialPropertyViewModel;
            var multiSelect = property as MachiningFeatureMultiSelectValuePropertyViewModel;
            
            if (enumValue != null)
            {
                // Every available sub-property is converted recursively, but only those currently
                // in enumValue.Properties start visible. For example, available [A, B, C] with
                // Properties [B] gives A and C hidden and B visible.
                var subproperties = new List<IInternalFeaturePagePropertyBase>();
                foreach (var ch in enumValue.AvailableProperties)
                {
                    var property1 = ConvertPropertyToNewViewModel(ch);
                    if (property1 != null)
                    {
                        subproperties.Add(property1);
                        var visible = enumValue.Properties.Contains(ch);
                        property1.IsVisible = visible;
                    }
                }
                
                result = new EnumFeaturePagePropertyBase(enumValue, subproperties);
            }
            else if (searcheable != null)
            {
                result = new ComboboxEditableFeaturePageProperty(searcheable);
            }
            else if (multivalue != null)
            {
                result = new ComboboxFeaturePageProperty(multivalue);
            }
            else if (numeric != null)
            {
                // Numeric properties that have a tolerance get the tolerance-aware page type; all
                // other numeric properties get the plain one.
                if (numeric.HasTolerance)
                {
                    result = new NumericFeaturePagePropertyWithTolerance(numeric);
                }
                else
                    result = new NumericFeaturePageProperty(numeric);
            }
            else if (stringProperty != null)
            {
                // String properties are not converted; they raise ArgumentOutOfRangeException, as
                // does any type not matched by a branch.
                throw new ArgumentOutOfRangeException("String property!!!");
            }
            else if (material != null)
            {
                result = new MaterialFeaturePageProperty(material);
            }
            else if (multiSelect != null)
            {
                result = new MultiSelectFeaturePageProperty(multiSelect);
            }
            else
            {
                throw new ArgumentOutOfRangeException("Unknown type for a property " + property.GetType());
            }

            return result;
        }
    }
}
