/*
 * Adapts a list of contact view models into grid cells that show each email address with a delete
 * icon. A click on an icon runs the DeleteCommand of the contact at that cell's position. When the
 * list is an ObservableCollection, its changes refresh the grid; Dispose removes that
 * subscription.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using MiviNor.Client.Infrastructure.ViewModels;
using Object = Java.Lang.Object;


namespace MiviNor.UI.Droid.FinalScreens.UserPreferences
{
    internal class UserPreferencesContactsAdapter : BaseAdapter
    {
        private readonly IList<UserContactViewModel> _items;

        public UserPreferencesContactsAdapter(IList<UserContactViewModel> items)
        {
            _items = items;

            // Only an ObservableCollection is watched; changes to any other IList will not refresh
            // the grid by themselves.
            var observable = _items as ObservableCollection<UserContactViewModel>;
            if (observable != null)
                observable.CollectionChanged += OnCollectionChanged;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyDataSetChanged();
        }

        public override Object GetItem(int position)
        {
            // Cells are filled directly from _items in GetView, so GetItem returns no object and
            // the position serves as the item id.
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // The click handler is attached only when a cell is newly inflated, so a recycled cell
            // does not collect extra handlers.
            if (convertView == null)
            {
                convertView = LayoutInflater.From(parent.Context).
                    Inflate(Resource.Layout.UserPreferences_Contact_GridCell, parent, false);
                var delete = convertView.FindViewById<ImageView>(Resource.Id.UserPreferences_Contact_Delete);
                delete.Click += DeleteOnClick;

                var emailText = convertView.FindViewById<TextView>(Resource.Id.Title);
                // Turns off auto-linking, so the email text is not made into a tappable link.
                emailText.AutoLinkMask = 0;
                emailText.LinksClickable = false;
            }

            var email = convertView.FindViewById<TextView>(Resource.Id.Title);
            email.Text = _items[position].EmailAddress;

            var delete1 = convertView.FindViewById<ImageView>(Resource.Id.UserPreferences_Contact_Delete);
            // The tag is reset on every call because a recycled cell can move: a cell first used
            // at position 0 and reused at position 5 gets tag 5, so its delete icon acts on item
            // 5.
            delete1.Tag = position;     //set Tag to each Button

            return convertView;
        }

        #region Delete

        private void DeleteOnClick(object sender, System.EventArgs eventArgs)
        {
            //index is stored in the Tag property 
            var pos = (int)((View)sender).Tag;
            _items[pos].DeleteCommand.Execute(null);
        }
        #endregion //Delete

        public override int Count
        {
            // A null list gives a count of 0, so the grid shows no cells.
            get { return _items?.Count ?? 0; }
        }

        protected override void Dispose(bool disposing)
        {
            var observable = _items as ObservableCollection<UserContactViewModel>;
            if (observable != null)
                observable.CollectionChanged -= OnCollectionChanged;

            base.Dispose(disposing);
        }
    }
}
