/*
 * Abstract view model that wraps one IFilterBase and exposes its name, units, operations, value
 * information and selection state for binding. A modified flag drives the action-availability
 * notifications. Subclasses supply LoadItems, which runs behind a cached command. Helpers
 * serialise the filter to XML and ask the current session's tool-assembly filters to refresh the
 * selectable values.
 */
using System;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using System.Xml.Linq;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
	public abstract class FilterBaseViewModel : ViewModelBase, IUISerializer, IUnitsBasedFilterBase
	{
		public bool IsModifiedPublic
		{
			get { return IsModified; }
			set { IsModified = value; }
		}

		/// <summary>
		/// Enabled state is stored on the wrapped filter as IsSelected, so the filter and the view
		/// model share one flag.
		/// </summary>
		public virtual bool IsEnabled
		{
			get { return Filter.IsSelected; }
			set { Filter.IsSelected = value; RaisePropertyChanged("IsEnabled"); }
		}

		public bool HighlightBorder
		{
			get { return Filter.IsMandatoryFilter; }
		}

		public virtual bool IsVisible
		{
			get { return !Filter.IsHidden; }
		}

		private bool _isModified;

		public bool IsModified
		{
			get { return _isModified; }
			// Changing the flag raises notifications for IsAnyActionAvailable and
			// IsApplyFilterEnabled, because derived view models compute both from IsModified and
			// bound controls must re-read them.
			protected set
			{
				_isModified = value;
				RaisePropertyChanged("IsAnyActionAvailable");
				RaisePropertyChanged("IsApplyFilterEnabled");
			}
		}

		public virtual bool IsAnyActionAvailable
		{
			get
			{
				return IsModified;
			}
		}

		/// <summary>
		/// Actual filter that supports adding operations
		/// </summary>
		public IFilterBase Filter { get; private set; }

		#region Units based filter base
		public Units Units
		{
			get { return Filter.Units; }
		}

		public string FieldUnits
		{
			get { return Filter.FieldUnits; }
		}

		public PropId FilterPropertyId
		{
			get { return Filter.FilterPropertyId; }
		}

		public string Name
		{
			get { return Filter.Name; }
		}

		public string ToolTip
		{
			get { return Filter.ToolTip; }
		}

		public int? ImageId
		{
			get { return Filter.ImageId; }
		}

		public IList<string> Operations
		{
			get { return Filter.Operations; }
		}

		public IList<MiviNor.DataContractsInterface.IPropertyValueInformationBase> CurrentValueInformation
		{
			get { return Filter.CurrentValueInformation; }
		}

		/// <summary>
		/// Resolved from ApplicationObjectsProvider on every access and not cached, so it can be
		/// null, which UpdateFilterSelectableValues checks.
		/// </summary>
		private static ISession Session { get { return ApplicationObjectsProvider.Instance.Get<ISession>(); } }

		#endregion


		private ICommand _loadItemsCommand;

		public ICommand LoadItemsCommand
		{
			// The command is created on first access and reused after that. Its can-execute
			// predicate always returns true.
			get { return _loadItemsCommand ?? (_loadItemsCommand = new SimpleCommand(LoadItems, obj => true)); }
		}

		protected abstract void LoadItems(object parameter);

		public BindingList<ISelectableObject<IObjectDisplayInfo<string>>> LoadingValues
		{
			get
			{
				// Each read builds a new one-item placeholder list holding an unselected entry
				// with the localized loading text.
				return new BindingList<ISelectableObject<IObjectDisplayInfo<string>>>()
				{
					new SelectableObject<IObjectDisplayInfo<string>>(new ObjectDisplayInfo<string>("", ClientLocalizableResources.Resource.LoadingData, 0, null, "{0}"), false, null)
				};
			}
		}

		protected FilterBaseViewModel(IFilterBase filterBase)
		{
			Filter = filterBase;
			// Text, which is inherited from the base view model, starts out as the filter's name.
			Text = Filter.Name;
		}

		public XElement GetXml()
		{
			// Query holds the filter's ToString text and Type holds the filter's full type name.
			// Operators gets each operation string added as text content.
			var filterXml = new XElement("Filter",
				new XElement("Name", Filter.Name),
				new XElement("IsEnabled", IsEnabled),
				new XElement("Type", Filter.GetType()),
				new XElement("Query", Filter),
				new XElement("Operators", Filter.Operations));

			return filterXml;
		}

		protected void UpdateFilterSelectableValues(IFilterBase otherFilter = null)
		{
			// Returns silently when the session or any link down to CurrentFilters is null, so no
			// refresh happens outside an active job and tool assembly.
			if (Session == null || Session.Info.User.CurrentJob == null || Session.Info.User.CurrentJob.CurrentToolAssembly == null || Session.Info.User.CurrentJob.CurrentToolAssembly.CurrentFilters == null)
				return;

			if (otherFilter == null)
				otherFilter = Filter;
			// Only filters with SupportsToolCounts are refreshed. otherFilter defaults to this
			// view model's own filter and is checked against the current tools source.
			if (Filter.SupportsToolCounts)
			{
				Session.Info.User.CurrentJob.CurrentToolAssembly.CurrentFilters.UpdateFilterSelectableValues(otherFilter, Session.Info.User.CurrentJob.CurrentToolAssembly.CurrentToolsSourceInfo);
			}
		}
	}
}
