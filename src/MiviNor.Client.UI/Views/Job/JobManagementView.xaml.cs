/*
 * Fills the tree list grid's column filter drop-down with the distinct values of that column,
 * including values from rows nested inside folders. The distinct-values-loading handler gathers
 * the top-level items that are ItemBaseViewModel. GetDistinctValues then walks them recursively,
 * reading the column's bound property by reflection and adding each new value to one shared list.
 * That list is sorted and given to the event as its item source.
 */
using MiviNor.Client.Infrastructure.View_Models.Core;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System;

namespace MiviNor.Client.UI.Views.Job
{
    /// <summary>
    /// Interaction logic for JobManagementView.xaml
    /// </summary>
    public partial class JobManagementView
    {
        public JobManagementView()
        {
            InitializeComponent();
        }

        private void RadTreeListViewDistinctValuesLoading(object sender, GridViewDistinctValuesLoadingEventArgs e)
        {
            try
            {
                List<object> distinctValueList = new List<object>();
                ObservableCollection<ItemBaseViewModel> rowsCollection = new ObservableCollection<ItemBaseViewModel>();
                foreach (object item in _radTreeListView.Items)
                {
                    ItemBaseViewModel itemBaseViewModel = item as ItemBaseViewModel;
                    if (itemBaseViewModel != null)
                    {
                        rowsCollection.Add(itemBaseViewModel);
                    }
                }                
                // Columns that are not data columns get no list from this handler.
                GridViewDataColumn dataColumn = e.Column as GridViewDataColumn;
                if(dataColumn == null)
                {
                    return;
                }
                GetDistinctValues(rowsCollection, dataColumn, distinctValueList);
                distinctValueList.Sort();
                e.ItemsSource = distinctValueList;
            }
            catch(Exception)
            {
            }
        }   
        
        /// <summary>
        /// The caller owns distinctValueList, and each recursive call appends to that same list.
        /// </summary>
        private void GetDistinctValues(ObservableCollection<ItemBaseViewModel> rowsCollection, GridViewDataColumn dataColumn, List<object> distinctValueList)
        {
            foreach (ItemBaseViewModel dataRow in rowsCollection)
            {
                // The property is looked up on each row's runtime type; a row without it yields
                // null and adds nothing.
                object cellValue = dataRow.GetType().GetProperty(dataColumn.DataMemberBinding.Path.Path)?.GetValue(dataRow, null);
                // Contains compares with Equals, so two rows holding 5 add 5 only once.
                if (cellValue != null && !distinctValueList.Contains(cellValue))
                {
                    distinctValueList.Add(cellValue);
                }
                FolderViewModel folderViewModel = dataRow as FolderViewModel;
                if (folderViewModel != null)
                {
                    // Recursion adds child values from any depth to the same list.
                    GetDistinctValues(folderViewModel.GetChildrenCollection(), dataColumn, distinctValueList);
                }
            }
        }
    }
}
