using System.Collections.Generic;
using System.ComponentModel;

namespace MiviNor.Interface
{
    /// <summary>
    /// Breadcrumb history of pages with a cursor; new pages are added after it and back navigation
    /// moves it.
    /// </summary>
    public interface IHistory<T> : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised before going back, and can be cancelled; the second event is raised after the
        /// move.
        /// </summary>
        event BreadCrumbGoingBackwardHandler BreadCrumbGoingBackwardEvent;
        event BreadCrumbMovedBackwardHandler BreadCrumbMovedBackwardEvent;

        /// <summary>
        /// Every page in order, with the root page first when it is there.
        /// </summary>
        IList<T> Book { get; }

        /// <summary>
        /// The pages the breadcrumb shows, possibly fewer than Book.
        /// </summary>
        IEnumerable<T> VisiblePages { get; } 
        /// <summary>
        /// Keeps track of a backward navigation.  Effects flag that indicates if next works
        /// and trailing cookies after this one
        /// </summary>
        T Cursor { get; }
        /// <summary>
        /// Flag that indicates if the next item works.  Determined by position of cursor in the list,
        /// will return false if some item other than the last item in the list is in the cursor.
        /// </summary>
        bool CanFlipNext { get; }
        /// <summary>
        /// Returns false if the cursor is sitting on the first item in the list.
        /// </summary>
        bool CanFlipPrevious { get; }

        /// <summary>
        /// Add the supplied page as the new current (cursor) page of the history, 
        /// however, if the replaceCurrentPageIfFound parameter is true and 
        /// the supplied page already already exists in the history, 
        /// the supplied page will replace the current page.
        /// </summary>
        void AddHistoryPage(T historyPage, bool replaceCurrentPage = false);

        /// <summary>
        /// Adds several pages in order, which is the same as adding each one in turn.
        /// </summary>
        void AddHistoryPages(IList<T> historyPages, bool replaceCurrentPages = false);
        /// <summary>
        /// Replaces the contents of the current page (cursor) with the supplied page.
        /// </summary>
        void ReplaceCurrentPage(T historyPage);
        /// <summary>
        /// Replaces the current page with a list of pages; the last one becomes the cursor.
        /// </summary>
        void ReplaceCurrentPages(IList<T> historyPages);

        /// <summary>
        /// Puts the first item in the list in the cursor. If the first item in the book is the root page, this will do nothing
        /// because you can't go back from the root page.
        /// </summary>
        void SeekToFirstPage();
        /// <summary>
        /// Puts the last item in the list in the cursor.
        /// </summary>
        void SeekToLastPage();

        /// <summary>
        /// Puts the given item into the cursor if an page is found in the list, otherwise ignored.
        /// </summary>
        void SeekToPage(T historyPage);

        /// <summary>
        /// Does nothing when CanFlipNext is false.
        /// </summary>
        void SeekToNextPage();

        /// <summary>
        /// Does nothing when CanFlipPrevious is false.
        /// </summary>
        void SeekToPreviousPage();

        /// <summary>
        /// Leaves only the root page, which then becomes the cursor.
        /// </summary>
        void ClearPagesExceptRootPage();

        /// <summary>
        /// Takes IHistoryPage, not T, so these two calls skip the cursor methods above.
        /// </summary>
        void RemovePage(IHistoryPage pageToRemove);

        void AddPage(IHistoryPage pageToAdd);
    }
}
