/*
 * A list row for an inventory-import item. It binds the row's status stamp image to the item's
 * ConnectedImage and dims the delete button when the item cannot be deleted. The base constructor
 * inflates the layout. The constructor then finds the views and applies the single binding. The
 * DataContext setter updates the delete button each time the row receives a new item.
 */
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using MiviNor.Client.Infrastructure.ViewModels.User;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.Views;
using System.Drawing;

namespace MiviNor.UI.Droid.FinalScreens.UserPreferences
{
    class ToolBossInventoryItemView : MvxListItemView
    {
        private readonly ImageViewEx _statusImageView;
        private readonly View _deleteButton;
        /// <summary>
        /// The views are looked up before set.Apply because applying the binding immediately calls
        /// the ConnectedImage setter, which uses _statusImageView.
        /// </summary>
        public ToolBossInventoryItemView(Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent) : base(context, layoutInflater, dataContext, parent, Resource.Layout.UserPreferencesInventoryImportItem)
        {
            var set = this.CreateBindingSet<ToolBossInventoryItemView, ToolBossViewModel>();
            _statusImageView = Content.FindViewById<ImageViewEx>(Resource.Id.StatusStampImage);
            _deleteButton = Content.FindViewById(Resource.Id.DeleteButton);

            set.Bind().For(v => v.ConnectedImage)
                .To(m => m.ConnectedImage);
            set.Apply();
        }

        public string ConnectedImage
        {
            // Casts the data context, so a context that is not a ToolBossViewModel throws
            // InvalidCastException.
            get => ((ToolBossViewModel)BindingContext.DataContext).ConnectedImage;
            // The image is requested at the view's current pixel size, which is 0 by 0 until the
            // view has been laid out.
            set => ImageHelper.SetUrlDrawable(_statusImageView, value, new Size(_statusImageView.Width, _statusImageView.Height), false, true);
        }

        public override object DataContext
        {
            get => base.DataContext;
            set
            {
                base.DataContext = value;
                // A context that is not an InventoryViewModelBase leaves the alpha from whatever
                // item the row showed before.
                var model = value as InventoryViewModelBase;
                if (model != null)
                {
                    // The half-transparent alpha is only visual and does not disable the button.
                    _deleteButton.Alpha = model.CanDeleteMobile ? 1f : .5f;
                }
            }
        }
    }
}
