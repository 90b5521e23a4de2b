/*
 * Exported view model for a loading window. Title, ViewContent and IsWaitVisible each store a
 * value and raise a change notification on every set, even when the value is unchanged. ShowView
 * and HideView run the view's Show and Close through the dispatcher context fetched in the
 * constructor.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using MiviNor.Common.Core;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.View;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    [Export]
    public class LoadingViewModel : System.Waf.Applications.ViewModel<ILoadingWindowView>
    {
        private bool _isWaitVisible;
        private object _viewContent;
        private string _title;
        private IDispatcherContext _dispatcherContext;

        #region Properties

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        public object ViewContent
        {
            get { return _viewContent; }
            set
            {
                _viewContent = value;
                RaisePropertyChanged(nameof(ViewContent));
            }
        }

        public bool IsWaitVisible
        {
            get { return _isWaitVisible; }
            set
            {
                _isWaitVisible = value;
                RaisePropertyChanged(nameof(IsWaitVisible));
            }
        }


        #endregion

        [ImportingConstructor]
        public LoadingViewModel(ILoadingWindowView view) : base(view)
        {
            // The context comes from the application-wide provider rather than through the
            // importing constructor, so it is resolved when MEF builds this view model.
            _dispatcherContext = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();
        }

        public void ShowView()
        {
            _dispatcherContext.Invoke(new Action(() =>
            {
                ViewCore.Show();
            }));
        }

        public void HideView()
        {
            _dispatcherContext.Invoke(new Action(() =>
            {
                ViewCore.Close();
            }));
        }
    }
}
