using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface.Filters;

namespace MiviNor.Interface.ApplicationData
{
    /// <summary>
    /// Interface that represents a unit based filter.
    /// </summary>
    public interface IFilterBase : ICloneable, IUnitsBasedFilterBase
    {
        ///<summary>
        /// Gets a value indicating whether this filter should be applied in searches.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Gets a value indicating whether this filter should be kept hidden from UI.
        /// </summary>
        bool IsHidden { get; }

        /// <summary>
        /// For a range filter, this will always return three operations: from, to, and range.
        /// For the toggle filter, this will always return one operation: on
        /// </summary>
        /// <returns>List of supported operations.</returns>
        IList<string> Operations { get; }

        /// <summary>
        /// Logical operator used to combine different values within this filter when used in search.
        /// </summary>
        string Operator { get; }

        /// <summary>
        /// Display text for the filter.
        /// </summary>
        string Label { get; }

        /// <summary>
        /// Gets a value indicating whether this filter is mandatory for performing search.
        /// </summary>
        bool IsMandatoryFilter { get; set; }

        /// <summary>
        /// Gets a value indicating whether this filter is a toggle filter that supports tool counts.
        /// </summary>
        bool SupportsToolCounts { get; }

        /// <summary>
        /// Gets a value indicating whether this filter is one that allows intermediary search counts during filter refining.
        /// </summary>
        bool SupportsCaching { get; }
    }
}
