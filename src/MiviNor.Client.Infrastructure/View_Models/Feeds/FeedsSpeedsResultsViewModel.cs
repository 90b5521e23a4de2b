/*
 * Holds the feeds-and-speeds result list for a view, with a readiness flag and a derived error
 * flag. Setting the list raises only FeedResults, so callers invoke UpdateHasErrors after the list
 * or its flags change.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Feeds
{
    public class FeedsSpeedsResultsViewModel : NotifyObject
    {
         #region Fields

        private bool _isDataReady;
        private IList<IFeedsAndSpeedsProperty> _feedResults = new List<IFeedsAndSpeedsProperty>();

        #endregion Fields

        #region Public Properties

        public IList<IFeedsAndSpeedsProperty> FeedResults
        {
            get => _feedResults;
            set
            {
                // This compares references, so assigning the same list instance again raises
                // nothing, even if its contents changed.
                if (_feedResults != value)
                {
                    _feedResults = value;
                    RaisePropertyChanged(() => FeedResults);
                }
            }
        }

        /// <summary>
        /// False for a null or empty list, and true as soon as any entry is flagged.
        /// </summary>
        public bool HasErrors => _feedResults != null && _feedResults.Any(p => p.IsFlagged);

        public bool IsDataReady
        {
            get => _isDataReady;
            set
            {
                if (_isDataReady != value)
                {
                    _isDataReady = value;
                    RaisePropertyChanged(() => IsDataReady);
                    // FeedResults is announced again when data becomes ready, so bindings re-read
                    // a list that was filled in place, which the setter would not report.
                    if (_isDataReady)
                    {
                        RaisePropertyChanged(() => FeedResults);
                    }
                }
            }
        }
        #endregion Public Properties

        #region Public Methods

         public void UpdateHasErrors()
        {
            RaisePropertyChanged("HasErrors");
        }
        #endregion
    }
}
