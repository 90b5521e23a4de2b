/*
 * Abstract base for filters keyed by a property id: it stores name, operations, units, selection
 * and visibility from the constructor, leaves the value list, operator, label and cloning to
 * subclasses, and defines equality and hashing on the property id alone. Two filters with the same
 * id therefore compare equal whatever their names or values.
 */
using System.Collections.Generic;
using System.Globalization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Data
{
	public abstract class FilterBase : IFilterBase
	{
		public string Name { get; private set; }

		public string ToolTip { get; private set; }

		public int? ImageId { get; private set; }

		public abstract IList<IPropertyValueInformationBase> CurrentValueInformation { get; }

		public IList<string> Operations { get; private set; }

		public abstract string Operator { get; }

		public abstract string Label { get; }

		public Units Units { get; private set; }

	    public string FieldUnits { get; private set; }

		public PropId FilterPropertyId { get; private set; }

		public bool IsSelected { get; set; }

		public bool IsHidden { get; private set; }

		public bool IsMandatoryFilter { get; set; }

		/// <summary>
		/// Three specific property ids opt out of tool counts, and one of them, 12282, also opts
		/// out of caching.
		/// </summary>
		public bool SupportsToolCounts => 
			(int) FilterPropertyId != 12012
			&& (int) FilterPropertyId != 12282
			&& (int) FilterPropertyId != 8278;

		public bool SupportsCaching => (int) FilterPropertyId != 12282;

		public abstract object Clone();

		/// <summary>
		/// Copies name, hidden flag, a new list of the operations, id, units and selection, but not
		/// image id or tool tip, which become 0 and null.
		/// </summary>
		protected FilterBase(IFilterBase filter) : this(filter.Name, filter.IsHidden, new List<string>(filter.Operations), filter.FilterPropertyId,
			filter.Units, filter.IsSelected)
		{
		}

		protected FilterBase(string name, bool isHidden, IList<string> operators, PropId id, Units units, bool isSelected = false, int? imageId = null, string toolTip = null)
		{
			Units = units;
			FilterPropertyId = id;
			Name = name; 
			Operations = operators;
		    FieldUnits = Units.ToString();
            IsHidden = isHidden;
            IsSelected = isSelected;
            // A missing image id is stored as 0, so ImageId is never null after construction.
            ImageId = imageId ?? 0;
		    ToolTip = toolTip;
		}

		/// <summary>
		/// For id 42 this gives "[42]", formatted with the invariant culture so the digits do not
		/// vary by locale.
		/// </summary>
		protected string PropertyString => $"[{((int) FilterPropertyId).ToString(CultureInfo.InvariantCulture)}]";

	    public override string ToString()
	    {
	        return PropertyString;
	    }

	    public override bool Equals(object obj)
		{
			var filterBase = obj as IFilterBase;
		    return filterBase != null && FilterPropertyId == filterBase.FilterPropertyId;
		}

		public bool Equals(IFilterBase p)
		{
			return p != null && FilterPropertyId == p.FilterPropertyId;
		}

		public override int GetHashCode()
		{
			return FilterPropertyId.GetHashCode();
		}
	}
}
