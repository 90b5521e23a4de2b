/*
 * Presents one tab of the user notification center as a two-column Date/Message spreadsheet. Rows
 * come from messages and cells supplied by the subclass. Rows are built in the constructor and
 * rebuilt in full when the DAL model raises a "Messages" property change. They are patched on Add,
 * Remove and Reset of the current message collection, and only one collection is subscribed at a
 * time. Clicking a row un-bolds its string cells, tags them as read for filtering, sets
 * SelectedMessage and makes that row the only selected one.
 */
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.CommonMobile;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using MiviNor.MobilePresenters.Models;

namespace MiviNor.MobilePresenters.Presenters.User.MessagingCenter
{
    public abstract class MessagingCenterTabBase<TTab, TMessage> : NotifyPropertyChangedBase, IMessageCenterTab where TTab : UserNotificationCenterTabViewModel
    {
        /// <summary>
        /// This is the collection whose CollectionChanged is subscribed; it is swapped each time
        /// the rows are rebuilt.
        /// </summary>
        private ObservableCollection<TMessage> _messages;

        protected abstract IEnumerable<ISpreadSheetCellModel> GetCellsForMessage(TMessage message);
        public abstract TMessage SelectedMessage { get; set; }
        public abstract ObservableCollection<TMessage> GetMessages();

        public MiviNor.MobilePresenters.Models.UiModelsBase.ModelBase ParentModelForLoadings
        {
            get; set;
        }

        public bool CanMarkAllAsRead
        {
            get; private set;
        }

        /// <summary>
        /// FillSpreadSheet calls the abstract GetMessages and GetCellsForMessage from the base
        /// constructor, so those overrides run before any derived constructor body. DalModel is
        /// already assigned by then.
        /// </summary>
        protected MessagingCenterTabBase(UserNotificationCenterTabViewModel dalModel)
        {
            DalModel = dalModel;
            FillSpreadSheet();
            dalModel.PropertyChanged += DalModelOnPropertyChanged;
            dalModel.MarkAllAsReadCommand.CanExecuteChanged += MarkAllCanExecuteChanged;
            // Initial value; later changes arrive through MarkAllCanExecuteChanged, which also
            // raises PropertyChanged.
            CanMarkAllAsRead = dalModel.MarkAllAsReadCommand.CanExecute(null);
        }

        private void MarkAllCanExecuteChanged(object sender, EventArgs e)
        {
            CanMarkAllAsRead = DalModel.MarkAllAsReadCommand.CanExecute(null);
            OnPropertyChanged("CanMarkAllAsRead");
        }

        private void DalModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Other property names are ignored. "Messages" rebuilds every row, and
            // GetSpreadSheetRows fetches and subscribes a fresh collection.
            if (propertyChangedEventArgs.PropertyName == "Messages")
            {
                SpreadSheet.AllRowsIncludingHidden.Clear();
                SpreadSheet.AllRowsIncludingHidden.AddRange(GetSpreadSheetRows());
                SpreadSheet.RefreshVisibleRows();
            }
        }

        public UserNotificationCenterTabViewModel DalModel { get; private set; }
        protected TTab Tab
        {
            // Null when DalModel is not a TTab.
            get { return DalModel as TTab; }
        }

        public string Header
        {
            get { return DalModel.HeaderText; }
        }

        public bool IsActive
        {
            get { return DalModel.IsSelected; }
            // Writes straight through to the DAL model; this class keeps no copy of the flag.
            set { DalModel.IsSelected = value; }
        }

        public SpreadSheetModel SpreadSheet { get; protected set; }

        private void FillSpreadSheet()
        {
            List<SpreadSheetRow> rows = GetSpreadSheetRows();
            SpreadSheet = new SpreadSheetModel(rows)
            {
                Headers = new List<string>
                {
                    Resource.Date,
                    Resource.Message
                }
            };
            // Headers2 replaces the default header set and UseHeaders2 switches to it. Only the
            // Date column (index 0) allows sorting, and both columns are typed as String.
            SpreadSheet.Headers2.Clear();
            SpreadSheet.Headers2.Add(new SpreadSheetHeader(SpreadSheet, Resource.Date, 0, true, ColumnDataType.String)
            {
                SortingAvailable = true
            });
            SpreadSheet.Headers2.Add(new SpreadSheetHeader(SpreadSheet, Resource.Message, 1, true, ColumnDataType.String));
            SpreadSheet.UseHeaders2 = true;
            SpreadSheet.RefreshVisibleRows();
        }

        private List<SpreadSheetRow> GetSpreadSheetRows()
        {
            // Unhooks the previous collection so that a replaced collection no longer updates this
            // tab. If GetMessages returns the same instance, the -= then += leaves exactly one
            // handler. GetMessages must not return null, or the subscription throws
            // NullReferenceException.
            if (_messages != null)
            {
                _messages.CollectionChanged -= OnMessagesCollectionChanged;
            }

            _messages = GetMessages();
            _messages.CollectionChanged += OnMessagesCollectionChanged;
            List<SpreadSheetRow> rows = new List<SpreadSheetRow>();
            for (int i = 0; i < _messages.Count; i++)
            {
                TMessage message = _messages[i];
                SpreadSheetRow row = CreateRow(message);
                rows.Add(row);
            }
            return rows;
        }

        private void OnMessagesCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // New rows are appended at the end, whatever index the items were inserted at.
                    var newTickets = args.NewItems.Cast<TMessage>();
                    SpreadSheet.AllRowsIncludingHidden.AddRange(newTickets.Select(CreateRow));
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (TMessage item in args.OldItems)
                    {
                        // Searches VisibleRows only and compares each row's Model by Equals; when
                        // no visible row matches, nothing is removed.
                        SpreadSheetRow rowReplacement = SpreadSheet.VisibleRows.Find(row => row.Model.Equals(item));
                        if (rowReplacement != null)
                        {
                            SpreadSheet.AllRowsIncludingHidden.Remove(rowReplacement);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Reset discards every row and rebuilds from _messages.
                    SpreadSheet.AllRowsIncludingHidden.Clear();
                    SpreadSheet.AllRowsIncludingHidden.AddRange(_messages.Select(CreateRow));
                    break;
            }
            // Replace and Move change no rows, but the visible rows are still refreshed.
            SpreadSheet.RefreshVisibleRows();
        }

        private SpreadSheetRow CreateRow(TMessage message)
        {
            SpreadSheetRow rowAdded = new SpreadSheetRow
            {
                Model = message,
                ClickAction = x =>
                {
                    // Cells only lose bold for the clicked row, and the change is made on the cell
                    // models themselves.
                    foreach (StringCellModel stringCell in x.Columns.OfType<StringCellModel>())
                    {
                        stringCell.IsBold = false;
                        // Cells that support filtering get Resource.ReadMessages as their filter
                        // value, so a filter on read state now treats this message as read.
                        if (stringCell is ISpreadSheetCellModelWithValueForFilter)
                        {
                            ((ISpreadSheetCellModelWithValueForFilter) stringCell).StringValueForFilter = Resource.ReadMessages;
                        }
                    }
                    // Uses the message captured when the row was built, so each row selects its
                    // own message.
                    SelectedMessage = message;
                    // Hidden rows are included, so every row other than the clicked one ends
                    // deselected.
                    foreach (var row in SpreadSheet.AllRowsIncludingHidden)
                    {
                        row.IsSelected = row == x;
                    }
                    // The click completes synchronously.
                    return CommonMobile.Helpers.TaskHelper.CompletedTask;
                }
            };
            // The cells come from the subclass and fill the row's columns in the order returned.
            rowAdded.Columns.AddRange(GetCellsForMessage(message));
            return rowAdded;
        }
    }
}
