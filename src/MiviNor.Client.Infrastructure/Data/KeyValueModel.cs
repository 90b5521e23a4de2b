/*
 * Bindable row model that keeps an item's raw properties in a PropId-keyed dictionary and copies
 * selected entries onto display properties such as CatalogNumber, Grade, OrderNumber and Name.
 * Most setters raise a change notification only when the value actually differs.
 * UpdateItemProperties does the copying and reads PublisherPropertyMapping to learn which PropIds
 * hold the catalog and order numbers, so both ModelProperties and the mapping should be set before
 * it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Data
{
	public class KeyValueModel : NotifyObject, IKeyValueModel, IBaseItemPropertyViewModel
	{
		bool _isSelected;
		Dictionary<PropId, string> _properties;
		string _text;
		private string _imageName;
		/// <summary>
		/// Maps a generic PropId, such as PrimaryCatalogNumber, to the PropId whose entry in
		/// ModelProperties holds that value for this publisher.
		/// </summary>
		protected Dictionary<PropId, PropId> PublisherPropertyMapping { get; set; }
		private string _firstKeyValue;
		private string _name;

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				if (_name == value)
				{
					return;
				}

				this._name = value;
				RaisePropertyChanged(() => Name);
			}
		}

		public virtual string CatalogNumber { get; set; }
		public string OrderNumber { get; set; }
		public virtual string Grade { get; set; }
		public virtual string GradeDescription { get; set; }
		public bool IsSelectCheckboxVisible { get; set; }

		// Grid columns name these and read them from the row's own type; rows that have such a
		// value declare it again with the same type, the rest show an empty cell.
		public virtual string CustomerPartNumber { get; set; }
		public virtual List<string> ItemOriginSourceCollection => null;
		public virtual string Manufacturer => null;
		public virtual DateTime? ModifiedDate => null;
		public virtual string CreatedBy => null;
		public virtual string LastModifiedBy => null;

		public virtual string ImageName
		{
			get
			{
				return this._imageName;
			}
			set
			{
				if (this._imageName != value)
				{
					this._imageName = value;
					this.RaisePropertyChanged("ImageName");
				}
			}
		}

		public string FirstKeyValue
		{
			get
			{
				// The first value found is cached and isn't recomputed while it stays non-blank,
				// even if ModelProperties is later replaced.
				if (string.IsNullOrWhiteSpace(_firstKeyValue)
						&& _properties != null && _properties.Any())
				{
					_firstKeyValue = _properties.First().Value;
				}
				return _firstKeyValue;
			}
		}

		public virtual string Text
		{
			get
			{
				return _text;
			}
			set
			{
				if (_text != value)
				{
					_text = value;
					RaisePropertyChanged(() => Text);
				}
			}
		}

		public PropId ModelKey
		{
			get
			{
				return GetModelKey();
			}
		}

		public Dictionary<PropId, string> ModelProperties
		{
			get
			{ return _properties; }
			set
			{
				// The check compares references, so changing the current dictionary in place
				// raises no notification.
				if (_properties!=value)
				{ 
				_properties = value;
				RaisePropertyChanged("ModelProperties");
				}
			}
		} 

		public virtual bool IsSelected
		{
			get
			{ return _isSelected; }
			set
			{
				if (_isSelected != value)
				{ 
					_isSelected = value;
					RaisePropertyChanged("IsSelected"); 
				}
			}
		}

		public KeyValueModel()
		{
			_properties = new Dictionary<PropId, string>();
		}

		private PropId GetModelKey()
		{
			// OemCode wins over GradeCode: a dictionary that holds both keys yields OemCode.
			if (_properties == null) return PropId.Unknown;
			if (_properties.Any(p => p.Key == PropId.OemCode)) return PropId.OemCode;
			if (_properties.Any(p => p.Key == PropId.GradeCode)) return PropId.GradeCode;
			return PropId.Unknown;
		}
		/// <summary>
		/// Gets the properties for the specified key/value model using a specified publisher propertymapping
		/// </summary>
		public virtual void UpdateItemProperties()
		{
			if (ModelProperties != null)
			{
				// With no mapping these three ids are null, so no key matches the catalog lookup
				// and CatalogNumber keeps its old value. The order-number lookup can still match
				// Oem.
				var primaryCatalogNumberPropId = this.PublisherPropertyMapping?.GetValueOrDefault(PropId.PrimaryCatalogNumber, PropId.Unknown);
				var alternateCatalogNumberPropId = this.PublisherPropertyMapping?.GetValueOrDefault(PropId.AlternateCatalogNumber, PropId.Unknown);
				var alternateOrderNumberPropId = this.PublisherPropertyMapping?.GetValueOrDefault(PropId.AlternateOrderNumber, PropId.Unknown);
				//Get catelog number
				var nameValuePair = ModelProperties.FirstOrDefault(p => p.Key == primaryCatalogNumberPropId || p.Key == alternateCatalogNumberPropId);
				// When nothing matches, FirstOrDefault returns a default pair with a null Value,
				// which this blank check skips. When both catalog keys are present, whichever the
				// dictionary enumerates first wins, which is not necessarily the primary one.
				if (!string.IsNullOrWhiteSpace(nameValuePair.Value))
				{
					this.CatalogNumber = nameValuePair.Value;
				}

				//Grade
				nameValuePair = ModelProperties.FirstOrDefault(p => p.Key == PropId.CuttingToolMaterialGrade);
				if (!string.IsNullOrWhiteSpace(nameValuePair.Value))
				{
					this.Grade = nameValuePair.Value;
				}

				//orderNumber
				nameValuePair = ModelProperties.FirstOrDefault(p => (p.Key == PropId.Oem) || p.Key == alternateOrderNumberPropId);
				if (!string.IsNullOrWhiteSpace(nameValuePair.Value))
				{
					this.OrderNumber = nameValuePair.Value;
				}

				//Name
				nameValuePair = ModelProperties.FirstOrDefault(p => p.Key == PropId.Name);
				if (!string.IsNullOrWhiteSpace(nameValuePair.Value))
				{
					this.Name = nameValuePair.Value;
				}
				nameValuePair = ModelProperties.FirstOrDefault(p => p.Key == PropId.GradeDescription);
				if (!string.IsNullOrWhiteSpace(nameValuePair.Value))
				{
					// Because the entry is removed, a second call finds no GradeDescription and
					// keeps the value copied here. The removal raises no ModelProperties
					// notification.
					this.GradeDescription = nameValuePair.Value;
					//Remove grade description info since we just need to display name.
					ModelProperties.Remove(PropId.GradeDescription);
				}
			}
			// This runs even when ModelProperties is null, so a row with no properties or no Name
			// entry shows its Text as its Name.
			if (string.IsNullOrWhiteSpace(this.Name))
			{
				this.Name = Text;
			}
		}
	}
}
