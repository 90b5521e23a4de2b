/*
 * Fills a side-panel tab that is either an information tab or a documents tab. An information tab
 * is shown as a list of link buttons; a documents tab is shown as a list of downloadable documents
 * with a download-all control. When the model arrives, the view branches on its runtime type. Only
 * the documents case binds DataContext, subscribes to click and PropertyChanged events, and
 * rebuilds the list adapter whenever DocumentItems changes. Downloads, single or all, run only
 * after PermissionManager confirms write permission, and a toast reports a refusal. OnDestroyView
 * removes the handlers before dropping the cached widgets.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Helpers;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.Client.Infrastructure.Converters;
using MiviNor.Client.Infrastructure.View_Models.Workbench;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.UI.Droid.Infrastructure.NonFragments;
using View = Android.Views.View;

namespace MiviNor.UI.Droid.FinalScreens.ProductView
{
    internal class TechnicalInformationFragment : ModelNonFragment<SidePanelTabViewModel>
    {
        private Activity _activity;
        #region Widgets
        private TextView _technicalInformationText;
        private ListView _technicalInformationList;
        private LinearLayout _downloadDocumentsLayout;
        private ImageButton _downloadButton;
        private TextView _downloadText;

        /// <summary>
        /// Widgets are looked up on first access and cached in the fields above; OnDestroyView
        /// clears the cache.
        /// </summary>
        public TextView TechnicalInformationText => _technicalInformationText ?? (_technicalInformationText = this.FindViewById<TextView>(Resource.Id.technicalInformationText));

        public ListView TechnicalInformationList => _technicalInformationList ?? (_technicalInformationList = this.FindViewById<ListView>(Resource.Id.technicalInformationList));

        public LinearLayout DownloadDocumentsLayout => _downloadDocumentsLayout ?? (_downloadDocumentsLayout = this.FindViewById<LinearLayout>(Resource.Id.downloadDocumentsLayout));

        public ImageButton DownloadButton => _downloadButton ?? (_downloadButton = this.FindViewById<ImageButton>(Resource.Id.downloadButton));

        public TextView DownloadText => _downloadText ?? (_downloadText = this.FindViewById<TextView>(Resource.Id.downloadText));
        #endregion

        public TechnicalInformationFragment(INonFragmentLifecycleProvider lifecycleProvider, SidePanelTabViewModel model, ModelBase parentModel = null)
            : base(lifecycleProvider, TaskHelper.FromResult(model), parentModel)
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup parent)
        {
            // The activity is kept for the permission check and toast in OnDownloadAll. The cast
            // requires the parent's context to be an Activity.
            _activity = (Activity) parent.Context;
            InitBindingContext(inflater, parent.Context);
            return inflater.Inflate(Resource.Layout.sidepanel_tab_technical_information, parent, false);
        }

        public override void OnInitialViewSetup()
        {
        }

        protected override void OnModelLoadedOnUiThread(SidePanelTabViewModel model)
        {
            // The tab is marked selected whichever kind it is.
            model.IsSelected = true;

            if (model is SidePanelInformationTabViewModel)
            {
                var sidePanelInformationTabViewModel = model as SidePanelInformationTabViewModel;
                TechnicalInformationText.Text = MiviNor.Common.ClientLocalizableResources.Resource.TechnicalInformation + ":";
                // Information tabs keep the label visible and list one button per help link.
                // DataContext is not set on this path.
                TechnicalInformationList.Adapter = new LinksAdapter(sidePanelInformationTabViewModel.HelpLinks);
            }
            else if (model is SidePanelDocumentsTabViewModel)
            {
                var sidePanelDocumentsTabViewModel = model as SidePanelDocumentsTabViewModel;

                DataContext = sidePanelDocumentsTabViewModel;
                // Documents are refreshed before the adapter is built, so the adapter starts from
                // the refreshed list. The PropertyChanged handler is attached afterwards, so a
                // change raised synchronously by the refresh does not trigger it.
                sidePanelDocumentsTabViewModel.RefreshDocs();

                DownloadDocumentsLayout.Visibility = ViewStates.Visible;
                TechnicalInformationText.Visibility = ViewStates.Gone;
                TechnicalInformationList.Adapter = new DocumentAdapter(sidePanelDocumentsTabViewModel.DocumentItems);

                DownloadText.Text = MiviNor.Common.ClientLocalizableResources.Resource.DownloadAll;
                DownloadDocumentsLayout.Click += OnDownloadAll;
                // The list follows the documents of each new selection.
                sidePanelDocumentsTabViewModel.PropertyChanged += OnDocumentItemsChanged;
            }
        }

        private void OnDocumentItemsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The old adapter holds the previous list, so a new adapter is built around the new
            // DocumentItems.
            if (e.PropertyName == nameof(SidePanelDocumentsTabViewModel.DocumentItems))
                TechnicalInformationList.Adapter = new DocumentAdapter(((SidePanelDocumentsTabViewModel)sender).DocumentItems);
        }

        private void OnDestroyViewSpecific()
        {
            // Handlers are detached so that the view model and layout stop calling into this
            // instance after its view is gone. DataContext is set here only for documents tabs,
            // hence the null check.
            if (DownloadDocumentsLayout != null)
            {
                DownloadDocumentsLayout.Click-= OnDownloadAll;
            }
            if (DataContext != null) DataContext.PropertyChanged -= OnDocumentItemsChanged;
            DataContext = null;
        }

        private async void OnDownloadAll(object sender, EventArgs e)
        {
            // The command runs only when write permission is confirmed. Otherwise a long toast
            // shows the download error and nothing is downloaded.
            if (await PermissionManager.AssertWritePermission(_activity))
            {
                (DataContext as SidePanelDocumentsTabViewModel)?.DownloadAllDocsCommand.Execute(null);
            }
            else
            {
                Toast.MakeText(_activity, MiviNor.Common.ClientLocalizableResources.Resource.DownloadError, ToastLength.Long).Show();
            }
        }

        public class LinksAdapter : BaseAdapter
        {
            readonly List<HyperLinkViewModel> _items;
            private Context _styledCtx;

            public LinksAdapter(List<HyperLinkViewModel> items)
            {
                _items = items;
            }

            /// <summary>
            /// GetItem returns null because rows are read straight from _items by position, which
            /// is also what GetItemId returns.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return null;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                Button button;

                if (convertView == null)
                {
                    // One themed context is created on first use and reused for every button.
                    _styledCtx = _styledCtx ?? new ContextThemeWrapper(parent.Context, Resource.Style.A_Workbench_Tab_Text);
                    button = new Button(_styledCtx, null, Resource.Style.A_Workbench_Tab_Text)
                    {
                        Gravity = GravityFlags.Center
                    };
                    // The click handler is attached only when a button is created, so recycled
                    // buttons do not collect extra handlers.
                    button.Click += ButtonOnClick;

                    convertView = button;
                }
                else
                {
                    button = (Button) convertView;
                }
                
                button.Text = _items[position].HyperLinkText;

                return convertView;
            }

            private void ButtonOnClick(object sender, EventArgs eventArgs)
            {
                var button = (View) sender;

                // The row is looked up from the list at click time, because a recycled button may
                // show a different position than when it was created.
                var itemPosition = ((AbsListView) button.Parent).GetPositionForView(button);

                _items[itemPosition].HyperLinkClickCommand.Execute(_items[itemPosition]);
            }

            public override int Count => _items.Count;
        }

        public class DocumentAdapter : BaseAdapter, View.IOnClickListener
        {
            /// <summary>
            /// The converter is static and replaced by each new adapter, so all adapters share the
            /// most recent instance. GetView sets its input and reads its output in one step.
            /// </summary>
            private static AsyncBrandedImageByNameConverterHelper imageConverter;
            private IList<AdditionalDocumentItemViewModel> _items;

            public DocumentAdapter(IList<AdditionalDocumentItemViewModel> items)
            {
                _items = items;
                imageConverter = new AsyncBrandedImageByNameConverterHelper();
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return null;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                if (convertView == null)
                {
                    // The inflated row must have an ImageViewEx as child 0 and a TextView as child
                    // 1, the order in which GetView reads them.
                    convertView = (ViewGroup)LayoutInflater.From(parent.Context).Inflate(Resource.Layout.down_doc_grid, null);
                }

                var image = (ImageViewEx)(convertView as ViewGroup).GetChildAt(0);
                var text = (TextView)(convertView as ViewGroup).GetChildAt(1);

                var item = _items[position];

                text.Text = item.DisplayText;
                // The branded image is converted by setting the converter's source object and
                // reading its Source back as a Uri.
                imageConverter.DataSourceObject = item.BrandedImage;
                var uri = imageConverter.Source as Uri;
                
                image.SetUrlDrawable(uri.AbsoluteUri, null, false, false);

                // Setting the listener replaces any earlier one. The tag is rewritten on each bind
                // so a recycled view reports the row it shows now.
                convertView.SetOnClickListener(this);
                convertView.Tag = position;

                return convertView;
            }

            public override int Count => _items.Count;

            public async void OnClick(View v)
            {
                if (v != null)
                {
                    // Permission is checked on every click, and the item's ClickCommand runs only
                    // after it is granted.
                    if (!await PermissionManager.AssertWritePermission(v.Context as Activity))
                    {
                        Toast.MakeText(v.Context as Activity, MiviNor.Common.ClientLocalizableResources.Resource.DownloadError, ToastLength.Long).Show();
                    }
                    else
                    {
                        var itemPosition = (int)v.Tag;
                        var item = _items[itemPosition];

                        item.ClickCommand.Execute(item);
                    }
                }
            }
        }

        public override void OnDestroyView()
        {
            // Cleanup runs first, while the cached widgets still exist, and then the cache is
            // cleared.
            OnDestroyViewSpecific();

            _technicalInformationText = null;
            _technicalInformationList = null;
            _downloadDocumentsLayout = null;
            _downloadButton = null;
            _downloadText = null;

            base.OnDestroyView();
        }
    }
}
