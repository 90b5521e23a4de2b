/*
 * Holds the address, window title and navigation-panel flag that a browser window binds to. Only
 * the address can change after construction, and changes to it go through SetProperty.
 */
#region Using Directives

using System.Diagnostics.CodeAnalysis;
using MiviNor.Client.Infrastructure.View;

#endregion //Using Directives

namespace MiviNor.Client.Infrastructure.View_Models.Generic
{   
    public class WebBrowserViewModel : ViewModelBase
    {
        #region Properties
        private string _url;

        public string Url
        {
            get { return _url; }
            set { SetProperty(ref _url, value, () => Url); }
        }

        public string WindowTitle { get; }

        /// <summary>
        /// Set only by the constructor, and true when the caller omits that argument.
        /// </summary>
        public bool ShowNavigationButton { get; }

        #endregion
        #region Constructor
        /// <summary>
        /// Web Browser View Model constructor
        /// </summary>
        /// <param name="windowTitle">Web Page Window title</param>
        /// <param name="url">Web Page URL</param>
        /// <param name="showNavigationButtonPanel">Show navigation button panel</param>
        public WebBrowserViewModel(string windowTitle, string url, bool showNavigationButtonPanel = true)
        {
            WindowTitle = windowTitle; 
            // Writes the field directly instead of using the Url setter, so SetProperty does not
            // run for the initial address.
            _url = url;
            ShowNavigationButton = showNavigationButtonPanel;
        }

        #endregion
    }
}
