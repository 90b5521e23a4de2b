/*
 * Keeps a linear history of pages in Book, with Cursor marking the current page, like a breadcrumb
 * trail. Adding a page first drops any pages after the cursor, so going back and then adding a
 * page discards the forward history. Moving back asks BreadCrumbGoingBackwardEvent handlers, which
 * can cancel the move. Every cursor change made through UpdateCursor raises PropertyChanged with a
 * flag that tells a newly added page from a seek. CursorPosition is recomputed from Book on each
 * read, so Book and Cursor must stay consistent for the flip checks to be right.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class NavigationHistory : INotifyPropertyChanged, IHistory<IHistoryPage>
    {
        #region MEMBERS

        /// <summary>
        /// Upper bound on how many pages VisiblePages returns, counted back from the cursor.
        /// </summary>
        private const int MaxVisiblePages = 4;

        public static string CursorPropertyName = "Cursor";
        public event BreadCrumbGoingBackwardHandler BreadCrumbGoingBackwardEvent;
        public event BreadCrumbMovedBackwardHandler BreadCrumbMovedBackwardEvent;

        #endregion

        /// <summary>
        /// Looked up on every read and -1 when Cursor is null or not in Book, which makes
        /// CanFlipNext and CanFlipPrevious both false.
        /// </summary>
        private int CursorPosition => Book.IndexOf(Cursor);

        public IList<IHistoryPage> Book { get; private set; }

        public IEnumerable<IHistoryPage> VisiblePages
        {
            get
            {
                var indexOfItemAfterHistoryCursor = Book.IndexOf(Cursor) + 1;
                // Takes pages up to and including the cursor, then keeps the last four: with six
                // pages A to F and the cursor on D, the index after is 4 and the result is A, B,
                // C, D; with the cursor on F it is C, D, E, F; with no cursor in Book the index
                // after is 0 and nothing is returned.
                return Book.TakeWhile(page => Book.IndexOf(page) != indexOfItemAfterHistoryCursor).Reverse().Take(MaxVisiblePages).Reverse();
            }
        }

        public IHistoryPage Cursor { get; private set; }

        /// <summary>
        /// The isNewPage flag travels in CursorPropertyChangedEventArgs, so handlers can tell an
        /// added page from a seek.
        /// </summary>
        public void UpdateCursor(IHistoryPage cursor, bool isNewPage = false)
        {
            Cursor = cursor;
            RaisePropertyChanged(CursorPropertyName, isNewPage);
        }

        public bool CanFlipNext => (CursorPosition >= 0) && (CursorPosition < Book.Count - 1);

        public bool CanFlipPrevious => CursorPosition > 0;

        public event PropertyChangedEventHandler PropertyChanged;

        public NavigationHistory()
        {
            Book = new BindingList<IHistoryPage>();
        }

        public NavigationHistory(IHistoryPage historyPage)
        {
            Book = new BindingList<IHistoryPage>();
            AddHistoryPage(historyPage);
        }

        /// <summary>
        /// With replaceCurrentPage false, pages after the cursor are dropped and the notification
        /// marks a new page; with true, the current page and every page after it are dropped so the
        /// new page takes its place, and isNewPage is false.
        /// </summary>
        public void AddHistoryPage(IHistoryPage historyPage, bool replaceCurrentPage = false)
        {
            RemovePagesFromCurrentPosition(replaceCurrentPage);
            Book.Add(historyPage);
            UpdateCursor(historyPage, !replaceCurrentPage);
        }

        /// <summary>
        /// Unlike AddHistoryPage, this neither trims at the cursor nor moves it, and raises no
        /// PropertyChanged.
        /// </summary>
        public void AddHistoryPages(IList<IHistoryPage> historyPages, bool replaceCurrentPages)
        {
            if (replaceCurrentPages)
            {
                Book.Clear();
            }

            foreach (var historyPage in historyPages)
            {
                Book.Add(historyPage);
            }
        }

        public void ReplaceCurrentPage(IHistoryPage historyPage)
        {
            AddHistoryPage(historyPage, true);
        }

        public void ReplaceCurrentPages(IList<IHistoryPage> historyPages)
        {
            AddHistoryPages(historyPages, true);
        }

        public void SeekToFirstPage()
        {
            if (Book.Count > 0)
            {
                UpdateCursor(Book.First());
            }
        }

        public void SeekToLastPage()
        {
            if (Book.Count > 0)
            {
                UpdateCursor(Book.Last());
            }
        }

        public void SeekToPage(IHistoryPage historyPage)
        {
            if (!Book.Contains(historyPage))
            {
                throw new KeyNotFoundException("History Page Not Found!");
            }

            // The veto is asked only when the target differs from the current page.
            if (Cursor != historyPage && !CanMoveBackward(historyPage))
            {
                return;
            }

            // Cursor is set first so the trim below keeps the target and removes only the pages
            // after it; UpdateCursor then raises the notification.
            Cursor = historyPage;
            RemovePagesFromCurrentPosition();
            UpdateCursor(historyPage);
        }

        public void SeekToNextPage()
        {
            if (!CanFlipNext)
            {
                return;
            }

            UpdateCursor(Book.ElementAt(CursorPosition + 1));
        }

        public void SeekToPreviousPage()
        {
            if (!CanFlipPrevious)
            {
                return;
            }

            // Saved before the cursor moves so the moved-backward event gets both the old page and
            // the new one.
            var fromPageCurrentPage = Cursor;
            if (!CanMoveBackward(Book.ElementAt(CursorPosition - 1)))
            {
                return;
            }

            UpdateCursor(Book.ElementAt(CursorPosition - 1));
            if (BreadCrumbMovedBackwardEvent != null)
            {
                BreadCrumbMovedBackwardEvent(fromPageCurrentPage, Cursor);
            }
        }

        public void ClearPagesExceptRootPage()
        {
            //Check if the breadcrumbs contain more than one item.
            if (Book.Count() <= 1)
            {
                return;
            }

            // Removes every page after index 0, leaving the root; the cursor is not changed here.
            RemovePagesFromPosition(0);
        }

        public void RemovePage(IHistoryPage pageToRemove)
        {
            Book.Remove(pageToRemove);
        }

        public void AddPage(IHistoryPage pageToAdd)
        {
            Book.Add(pageToAdd);
        }

        private bool CanMoveBackward(IHistoryPage toPage)
        {
            if (BreadCrumbGoingBackwardEvent != null)
            {
                var e = new CancelEventArgs();
                // Handlers get the current page and the destination page, and set Cancel to veto.
                // With no handlers the move is allowed.
                BreadCrumbGoingBackwardEvent(Cursor, toPage, e);
                return !e.Cancel;
            }

            return true;
        }

        protected void RaisePropertyChanged(string propertyName, bool isNewPage)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new CursorPropertyChangedEventArgs(propertyName, isNewPage));
            }
        }

        private void RemovePagesFromCurrentPosition(bool includingTheCurrentPage = false)
        {
            // Nothing is removed when there is no cursor, when the cursor is outside Book, or when
            // the current page is kept and no pages follow it.
            if ((Cursor == null) || (CursorPosition == -1) || (!includingTheCurrentPage && !CanFlipNext))
            {
                return;
            }

            RemovePagesFromPosition(CursorPosition, includingTheCurrentPage);
        }

        private void RemovePagesFromPosition(int position, bool includingTheCurrentPage = false)
        {
            if (Book.Count() <= position)
            {
                return;
            }

            // With six pages and position 2, the start is 3 when keeping the current page, so
            // three RemoveAt(3) calls drop indices 3 to 5; when the current page is included, the
            // start is 2 and four pages go.
            var startIndex = position + (includingTheCurrentPage ? 0 : 1);
            var removeCount = Book.Count - startIndex;
            for (var i = 0; i < removeCount; i++)
            {
                Book.RemoveAt(startIndex);
            }
        }
    }
}
