/*
 * Builds each row in code, with a TextView for the address and an Invite button. Each GetView call
 * rereads the row's item, so a recycled row shows current data. A property change on any item
 * passed in calls NotifyDataSetChanged, which redraws the list.
 */
using System.Collections.ObjectModel;
using Android.Views;
using Android.Widget;
using MiviNor.Client.Infrastructure.View_Models.Message;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.UI.Droid.FragmentModels
{
	/// <summary>
	/// Rows of addresses that have no user: the address and an Invite button, disabled once the
	/// address is invited.
	/// </summary>
	public class UserNotFoundInfoAdapter : BaseAdapter
	{
		private readonly ObservableCollection<UserNotFoundInfoViewModel> _items;

		public UserNotFoundInfoAdapter(ObservableCollection<UserNotFoundInfoViewModel> items)
		{
			_items = items;
			// A null collection is iterated as an empty one, so no handlers are attached.
			foreach (var item in items ?? new ObservableCollection<UserNotFoundInfoViewModel>())
				item.PropertyChanged += (s, e) => NotifyDataSetChanged();
		}

		public override Java.Lang.Object GetItem(int position)
		{
			// Rows read _items directly, so no item object is returned here.
			return null;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var row = convertView as LinearLayout;
			if (row == null)
			{
				row = new LinearLayout(parent.Context) { Orientation = Orientation.Horizontal };
				// Zero width with weight 1 lets the address take all the space the button leaves.
				row.AddView(new TextView(parent.Context), new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1f));
				var button = new Button(parent.Context) { Text = ClientLocalizableResources.Resource.Invite };
				button.Click += (s, e) =>
				{
					// The item is found from the Tag at click time. For example, a row recycled
					// from position 4 to position 1 gets Tag 1 in GetView, so its click reaches
					// item 1.
					var item = _items[(int)((View)s).Tag];
					// A null command, or one that cannot execute, does nothing.
					if (item.InviteCommand?.CanExecute(null) == true)
						item.InviteCommand.Execute(null);
				};
				row.AddView(button, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
			}

			var model = _items[position];
			((TextView)row.GetChildAt(0)).Text = model.EmailAddress;
			var invite = row.GetChildAt(1);
			invite.Tag = position;
			invite.Enabled = !model.IsInvited;
			return row;
		}

		/// <summary>
		/// A null collection counts as an empty list.
		/// </summary>
		public override int Count => _items?.Count ?? 0;
	}
}
