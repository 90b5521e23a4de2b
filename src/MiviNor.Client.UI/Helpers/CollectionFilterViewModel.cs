/*
 * Backs a filter control that narrows a Telerik data view to one chosen value. Setting
 * SelectedFilterValue writes that value into the given collection filter descriptor and adds the
 * descriptor to the shared descriptor collection; setting it to null removes the descriptor. The
 * clear command goes through the same path by assigning null, and IsActive reports whether the
 * descriptor is currently in the collection.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.View;
using Telerik.Windows.Data;

namespace MiviNor.Client.UI.Helpers
{
    public class CollectionFilterViewModel : ViewModelBase
    {
        #region Data

        private readonly CollectionFilterDescriptor _collectionFilterDescriptor;
        private readonly FilterDescriptorCollection _filterDescriptorCollection;
        
        private readonly IDataFieldDescriptor _filterColumnDataFieldDescriptor;
        private string _selectedFilterValue;

        public List<string> DistinctValues { get; private set; }

        private SimpleCommand _clearFilterCommand;

        #endregion

        public CollectionFilterViewModel(string filterControlCaption,
            FilterDescriptorCollection filterDescriptorCollection,
            CollectionFilterDescriptor collectionFilterDescriptor, 
            List<string> distinctValues,
            IDataFieldDescriptor dataFieldDescriptor = null)
        {
            FilterControlCaption = filterControlCaption;
            _filterColumnDataFieldDescriptor = dataFieldDescriptor;
            _filterDescriptorCollection = filterDescriptorCollection;
            _collectionFilterDescriptor = collectionFilterDescriptor;
            DistinctValues = distinctValues;
            // The caller's list is reordered as well, because DistinctValues holds the same
            // reference rather than a copy.
            DistinctValues.Sort();
        }

        #region Availiative Properties

        public SimpleCommand ClearFilterCommand
        {
            // Created on first read and reused on every later read.
            get { return _clearFilterCommand ?? (_clearFilterCommand = new SimpleCommand(OnClearFilter)); }
        }

        public string SelectedFilterValue
        {
            get { return _selectedFilterValue; }
            set
            {
                // ApplyFilter runs only when SetProperty returns true, which ties filter changes
                // to accepted value changes.
                if (SetProperty(ref _selectedFilterValue, value, () => SelectedFilterValue))
                {
                    ApplyFilter();
                }
            }
        }

        public bool IsActive
        {
            // Membership in the shared collection decides this, not the selected value, so a
            // descriptor removed by other code reads as inactive.
            get { return _filterDescriptorCollection.Contains(_collectionFilterDescriptor); }
        }

        public string FilterControlCaption { get; private set; }

        #endregion

        #region Actions

        private void OnClearFilter(object obj)
        {
            SelectedFilterValue = null;
        }

        #endregion

        #region Helpers

        private void ApplyFilter()
        {
            // Null removes the filter instead of filtering on a null value.
            if (SelectedFilterValue == null)
            {
                _filterDescriptorCollection.Remove(_collectionFilterDescriptor);
                return;
            }

            _collectionFilterDescriptor.Value = SelectedFilterValue;

            // When the value changes from one non-null value to another, the descriptor is already
            // present and is updated in place rather than added a second time.
            if (!_filterDescriptorCollection.Contains(_collectionFilterDescriptor))
            {
                _filterDescriptorCollection.Add(_collectionFilterDescriptor);
            }
        }

        #endregion
    }
}
