/*
 * Defines spreadsheet column filtering. Enums cover header filter, sorting and collapse states,
 * comparison and logical operators, and column data types. The IFilter contract holds an operator
 * and a string value, reports whether it is enabled, raises Changed, and tests whether an item
 * passes.
 */
using System;

namespace MiviNor.MobilePresenters.Components.Spreadsheet.Filter
{
	public enum HeaderFilterState
	{
		Hidden,
		Available,
		Active
	}

	public enum HeaderSortingState
	{
		Hidden,
		Available,
		ActiveAscending,
		ActiveDescending
	}

	public enum HeaderCollapseState
	{
		Expanded,
		Collapsed,
	}

	public enum FilterOperator
	{
		IsLessThan,
		IsLessThanOrEqualTo,
		IsEqualTo,
		IsNotEqualTo,
		IsGreaterThanOrEqualTo,
		IsGreaterThan,
		StartsWith,
		EndsWith,
		Contains,
		DoesNotContain,
		IsContainedIn,
		IsNotContainedIn,
		IsNull,
		IsNotNull,
		IsEmpty,
		IsNotEmpty
	}

	public enum LogicalOperator
	{
		And,
		Or
	}

	public enum ColumnDataType
	{
		String,
		Numeric,
		NumericInteger,
		Date,
		Enum,
		Boolean
	}

	public interface IFilter
	{
		event EventHandler Changed;
		string Value { get; set; }
		bool IsEnabled { get; }
		FilterOperator Operator { get; set; }
		bool IsFilterPassed(object item);
	}
}
