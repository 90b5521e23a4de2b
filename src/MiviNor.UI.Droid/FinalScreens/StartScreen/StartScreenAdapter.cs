/*
 * Fills the start-screen menu list: each row is inflated from item_menu or reused, then gets the
 * icon, title, description and enabled state of the presenter's menu item at the same position.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Presenters.StartScreen;
using MiviNor.UI.Droid.Infrastructure;
using Java.Lang;
using ImageView = MiviNor.UI.Droid.Infrastructure.ImageViewEx;

namespace MiviNor.UI.Droid.FinalScreens.StartScreen
{
  class StartScreenAdapter : CompressingBaseAdapter
  {
    private readonly List<StartScreenPresenter.StartScreenMenuItem> _items;

    public StartScreenAdapter(List<StartScreenPresenter.StartScreenMenuItem> items)
    {
      _items = items;
      // Sets the row height floor to 81 dp, converted to pixels for this device's density.
      MinimumItemHeight = ViewHelper.DpToPx(81);
    }

    /// <summary>
    /// No item object is exposed; callers work with the position, which GetItemId also returns as
    /// the id.
    /// </summary>
    public override Object GetItem(int position)
    {
      return null;
    }

    public override long GetItemId(int position)
    {
      return position;
    }

    public override View GetCompressableView(int position, View convertView, ViewGroup parent)
    {
      // A recycled row is reused as is; only a new row is inflated, and it is not attached, so the
      // parent supplies layout params only.
      if (convertView == null)
        convertView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_menu, parent, false);
      
      var item = _items[position];
      var image = convertView.FindViewById<ImageView>(Resource.Id.smallicon);
      ImageHelper.SetUrlDrawable(image, item.Image);

      convertView.FindViewById<TextView>(Resource.Id.mainText).Text = item.Title;
      convertView.FindViewById<TextView>(Resource.Id.subtext).Text = item.Description;
      // A disabled item still gets a row, drawn in its disabled state.
      convertView.Enabled = item.Enabled;
      // no separators for start screen

      return convertView;
    }

    public override int Count
    {
      get { return _items.Count; }
    }
  }
}
