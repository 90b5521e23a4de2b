/*
 * Tracks a drag over a spreadsheet's visible rows: it works out where a drop would land, updates
 * the drag feedback view, and opens a collapsed folder that stays under the pointer for one
 * second. CanDropTo runs over and over while the pointer hovers. It saves the hovered row index
 * and the folder waiting to be expanded, which Drop and the delayed ExpandFolder then read. Drop
 * cancels any pending expansion and passes the saved row's model to the callback. ExpandFolder
 * runs on the synchronization context that was current when CanDropTo scheduled it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Views;
using Android.Widget;
using MiviNor.Client.Infrastructure.View_Interfaces;
using MiviNor.CommonMobile.Presenters.ProductView;


namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
    class FolderDragDropHelper<TFolder, TBase>
        where TFolder:class,TBase
        where TBase:class
    {
        private readonly Func<TBase, int> _levelAccessor;
        private readonly Func<TFolder, bool> _expandedAccessor;

        private CancellationTokenSource _folderExpandCts;
        private TFolder _folderToExpand;
        private SpreadSheetModel _spreadSheetToExpandFolderIn;
        private int _dropRowIndex;

        public FolderDragDropHelper(Func<TBase, int> levelAccessor, Func<TFolder, bool> expandedAccessor)
        {
            // A null model, including a row whose model is not a TBase, gets level 999, so it
            // never matches a real level and ends the upward scan in CanDropTo.
            _levelAccessor = o => o == null ? 999 : levelAccessor(o);
            // A null folder counts as not expanded, so the checks below work for rows that are not
            // folders.
            _expandedAccessor = o => o != null && expandedAccessor(o);
        }

        public bool CanDropTo(SpreadSheetModel spreadSheet, ISupportDragDrop callback, int rowIndex, View feedbackView, out int dropBefore, out int leftOffset)
        {
            // Clamps a hover past the end to the last visible row; for example, index 12 with 10
            // rows becomes 9.
            rowIndex = Math.Min(rowIndex, spreadSheet.VisibleRows.Count - 1);
            _dropRowIndex = rowIndex;
            var visibleRow = spreadSheet.VisibleRows[rowIndex];

            var canDragDrop = callback.CanDragDrop(visibleRow.Model);

            if (!(visibleRow.Model is TFolder) && canDragDrop)
            {
                // while level == level of target and !folder, row--
                var handledRowIndex = rowIndex - 1;
                var model = (TBase) visibleRow.Model;
                var level = _levelAccessor(model);
                // Walks upward over the run of non-folder rows at the same level. Example:
                // hovering row 5, rows 3 and 4 match, row 2 is a folder, so dropBefore is 3.
                while (handledRowIndex >= 0)
                {
                    var row = spreadSheet.VisibleRows[handledRowIndex];
                    if (_levelAccessor(row.Model as TBase) != level || row.Model is TFolder)
                        break;
                    --handledRowIndex;
                }

                dropBefore = handledRowIndex + 1;
            }
            else
            {
                // IF hovering over folder - drop after and put items into last index
                dropBefore = rowIndex + 1;
            }

            var folder = visibleRow.Model as TFolder;
            // An already expanded folder is treated as no folder, so nothing is scheduled for it.
            if (_expandedAccessor(folder))
                folder = null;

            // Only a change of hovered folder restarts the timer, so staying on one folder lets
            // its pending delay finish.
            if (_folderToExpand != folder)
            {
                _folderToExpand = folder;
                _spreadSheetToExpandFolderIn = spreadSheet;
                _folderExpandCts?.Cancel();
                _folderExpandCts = new CancellationTokenSource();
                
                // With LazyCancellation and OnlyOnRanToCompletion, cancelling the token skips
                // ExpandFolder, so leaving the row within 1000 ms drops the expansion.
                Task.Delay(1000, _folderExpandCts.Token).ContinueWith(ExpandFolder, _folderExpandCts.Token, TaskContinuationOptions.LazyCancellation | TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
            }
            
            // The feedback view must hold the image at child 0 and the text at child 1.
            var viewGroup = (ViewGroup)feedbackView;
            var imageView = (ImageViewEx)viewGroup.GetChildAt(0);
            var dragClueText = (TextView)viewGroup.GetChildAt(1);
            imageView.SetUrlDrawable(callback.DragClueImage?.Url);
            dragClueText.Visibility = string.IsNullOrEmpty(callback.DragClueMessage) ? ViewStates.Gone : ViewStates.Visible;
            dragClueText.Text = callback.DragClueMessage;

            var firstCell = (FirstCellModel) visibleRow.Columns.Find(x => x is FirstCellModel && !(x is CheckableCellModel));
            // For example, a first cell at DeepLevel 2 gives twice NestingLevelWidth; a row
            // without one gives 0.
            leftOffset = (firstCell?.DeepLevel ?? 0) * SpreadSheetHolder.NestingLevelWidth;

            return canDragDrop;
        }

        public void Drop(SpreadSheetModel spreadSheet, ISupportDragDrop callback)
        {
            _folderExpandCts?.Cancel();
            _folderExpandCts = null;
            _folderToExpand = null;

            if (_dropRowIndex >= 0)
            {
                var model = spreadSheet.VisibleRows[_dropRowIndex].Model;
                if (callback.CanDragDrop(model))
                    callback.PerformDrop(model);
                // -1 marks the index as used, so a second Drop with no new CanDropTo does nothing.
                _dropRowIndex = -1;
            }
        }

        private void ExpandFolder(Task antedecent)
        {
            // Checks again because the folder may have been expanded during the delay. The row is
            // found by reference in the spreadsheet saved at scheduling time.
            if (!_expandedAccessor(_folderToExpand))
                _spreadSheetToExpandFolderIn?.VisibleRows.FirstOrDefault(x => x.Model == _folderToExpand)?.Expand();
        }
    }
}
