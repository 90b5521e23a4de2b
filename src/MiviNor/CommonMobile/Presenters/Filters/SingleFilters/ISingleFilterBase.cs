/*
 * Defines filter contracts in three layers. A public non-generic base exposes name, mandatory and
 * validity state, button visibility, units and notification. An internal extension adds an
 * ApplyFilters event, an active flag and the underlying FilterBaseViewModel. A generic layer
 * returns the selectable and selected values typed by T.
 */
using MiviNor._Stubs;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace MiviNor.CommonMobile.Presenters.Filters.SingleFilters
{
	public interface ISingleFilterBase : INotifyPropertyChanged
	{
		string Name{ get; }
		bool IsMandatory { get; set; }
		bool SupportsImages { get;  }
		bool IsStateValid { get; }
		bool AddButtonVisible { get;}
		bool RefreshButtonVisible { get; }
		MiviNor.Enumerations.Constants.Units Units { get; }

		void AddOrRefresh();
		void ComboBoxWasClosed();
	}


	/// <summary>
	/// Internal, so ApplyFilters, FilterActive and BaseFilter are visible only inside this
	/// assembly.
	/// </summary>
	internal interface ISingleFilterBaseInternal : ISingleFilterBase
	{
		event Action ApplyFilters;

		bool FilterActive { get; set; }

		bool SelectableValuesFilled { get; }

		void UpdateSelectedValues();


		FilterBaseViewModel BaseFilter { get; }
	}


	public interface ISingleFilterBase<T> : ISingleFilterBase, INotifyPropertyChanged
	{
		/// <summary>
		/// Must be called when the filter has focus
		/// </summary>
		Lazy<Task<List<ISelectableObject<IObjectDisplayInfo<T>>>>> GetSelectableValues();

		/// <summary>
		/// Must be called when the filter has focus
		/// </summary>
		List<ISelectableObject<IObjectDisplayInfo<T>>> GetSelectedValues();
	}
}
