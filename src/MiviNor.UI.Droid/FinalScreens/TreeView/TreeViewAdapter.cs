/*
 * Adapter that turns a list of tree item models into tile views for an AbsListView. GetView
 * inflates a tile or reuses the one it is given, applies branding, and then binds the item's text,
 * images, selection and enabled state. The first GetView call gets one set of layout params by
 * measuring every item's text in that view at a fixed width, and all tiles share those params.
 * Branding heights are also computed once, from the branding of the first bound item, and cached.
 * The static helpers touch no adapter state. Overlay images keep their tooltip text in the view
 * Tag for the click handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Helpers;
using static MiviNor.CommonMobile.Logger;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.MobilePresenters.Branding;
using MiviNor.UI.Droid.Infrastructure;
using Color = Android.Graphics.Color;
using Math = System.Math;
using Object = Java.Lang.Object;
using LocalizableResource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.UI.Droid.FinalScreens.TreeView
{
    public class TreeViewAdapter : BaseAdapter
    {
        protected TreeViewAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            // The JNI constructor starts with an empty list, so Count is 0.
            _items = new List<ISingleTreeItemModel>();
        }

        public TreeViewAdapter(IList<ISingleTreeItemModel> items)
        {
            // The list is stored by reference, so later changes to it show on the next bind.
            // Measurement, however, is never redone.
            _items = items;
        }

        #region Fields

        private readonly IList<ISingleTreeItemModel> _items;
        private readonly int _itemLayoutResource = Resource.Layout.TreeViewItem;

        /// <summary>
        /// Pixel sizes are computed once when the class loads, and used as requested decode sizes
        /// for the main and overlay images.
        /// </summary>
        private static readonly Size ImageSize = new Size(ViewHelper.DpToPx(145f), ViewHelper.DpToPx(145f));
        private static readonly Size OverlayNewSize = new Size(ViewHelper.DpToPx(60f), ViewHelper.DpToPx(60f));
        private static readonly Size OverlayTooltipSize = new Size(ViewHelper.DpToPx(45f), ViewHelper.DpToPx(45f));

        /// <summary>
        /// Set on the first GetView and then shared by every tile.
        /// </summary>
        private AbsListView.LayoutParams _childLayoutParams;
        private int _bottomLogoHeight;
        private int _bottomBackgroundHeight;
        private int _bottomHeight;
        /// <summary>
        /// Once InitBranding has set this, the heights from the first bound item's branding are
        /// reused for every later item. If that first branding was null, all heights stay 0.
        /// </summary>
        private bool _sizesCached;

        #endregion Fields

        #region Adapter Implementation

        public override Object GetItem(int position)
        {
            // Items are not exposed through the adapter; the item ID is simply the position.
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var data = _items[position];

            // Branding is applied on every bind, so a recycled view takes the branding of its
            // current item.
            if (convertView == null)
            {
                convertView = CreateView(parent);
            }
            BindBranding(convertView, data.Branding);

            // Measured only once, from whichever view is bound first.
            if (_childLayoutParams == null)
            {
                _childLayoutParams = GetChildMeasurements(convertView);
            }

            // Runs after the measurement, because measuring leaves the view's text bound to the
            // last item in the list.
            BindData(convertView, data);
            convertView.LayoutParameters = _childLayoutParams;
            return convertView;
        }

        #endregion Adapter Implementation

        #region Binding Methods

        private View CreateView(ViewGroup parent)
        {
            var view = LayoutInflater.FromContext(parent.Context).Inflate(_itemLayoutResource, parent, false);
            // The coming-soon text is set once at inflation, and BindData only toggles its
            // visibility.
            view.FindViewById<TextView>(Resource.Id.comingSoonLable).Text = LocalizableResource.ComingSoon;
            return view;
        }

        public static Drawable GenerateBrandedBackground(View view, IBranding branding)
        {
            var innerBorderThickness = ViewHelper.DpToPx(1f);
            var outerBorderThickness = ViewHelper.DpToPx(2f);

            var back = Color.White;
            var highlight = new Color(234, 234, 234);
            var pressed = new Color(200, 194, 191);      // Pressed Color
            
            // The border colour comes from the app resource when there is no branding, and from
            // the branding's BorderColor otherwise.
            var lightGray = branding == null
                ? new Color(ContextCompat.GetColor(view.Context, Resource.Color.treeview_tile_border))
                : branding.BorderColor.ToAndroidColor();
            
            // Reads colorAccent from the theme, falling back to 0 if the attribute is missing.
            var accent = view.Context.Theme.ObtainStyledAttributes(
                        new[] { Resource.Attribute.colorAccent })
                        .GetColor(0, 0);


            // Three colour stops, top to bottom: a light grey highlight fading to white. The
            // pressed outline below uses two stops of the same colour, which gives a flat fill.
            var statePressed = new[]
            {
                    (int)highlight,
                    (int)back,
                    (int)back
            };
            var statePressedOutline = new[]
            {
                    (int)pressed,
                    (int)pressed
            };

            // A StateListDrawable uses the first entry whose states match. Pressed therefore wins
            // over selected or activated, and the empty set added last is the fallback.
            var stateListDrawable = new StateListDrawable();
            // styling for when item is Pressed
            var pressedOutlineGradient = new GradientDrawable(GradientDrawable.Orientation.TopBottom, statePressedOutline.ToArray());
            pressedOutlineGradient.SetStroke(innerBorderThickness, lightGray);
            stateListDrawable.AddState(new int[] { Android.Resource.Attribute.StatePressed }, pressedOutlineGradient);


            var pressedGradient = new GradientDrawable(GradientDrawable.Orientation.TopBottom, statePressed.ToArray());
            pressedGradient.SetStroke(innerBorderThickness, lightGray);
            stateListDrawable.AddState(new int[] { Android.Resource.Attribute.StateSelected }, pressedGradient);
            stateListDrawable.AddState(new int[] { Android.Resource.Attribute.StateChecked }, pressedGradient);
            //styling when item gets focus (activated)
            var selectGradient = new GradientDrawable(GradientDrawable.Orientation.TopBottom, statePressed.ToArray());
            // Activated, which BindData sets from IsSelected, gets the thicker 2dp accent stroke
            // instead of the 1dp border.
            selectGradient.SetStroke(outerBorderThickness, accent);
            stateListDrawable.AddState(new[] {global::Android.Resource.Attribute.StateActivated}, selectGradient);

            //styling when nothing is pressed
            var unpressedGradient = new GradientDrawable(GradientDrawable.Orientation.TopBottom, statePressed.ToArray());
            unpressedGradient.SetStroke(innerBorderThickness, lightGray);
            stateListDrawable.AddState(new int[] { }, unpressedGradient);

            return stateListDrawable;
        }

        private void BindBranding(View view, IBranding branding)
        {
            if (!_sizesCached)
            {
                InitBranding(branding);
            }

            var content = view.FindViewById(Resource.Id.treeViewImage);
            var layout = view.FindViewById(Resource.Id.treeViewLayout);

            // With no branding only the bottom strip is hidden; the image margins and background
            // are left as they are.
            if (branding == null)
            {
                var brandLayout = view.FindViewById<FrameLayout>(Resource.Id.treeViewBrandLayout);
                brandLayout.Visibility = ViewStates.Gone;
                return;
            }

            var layoutParams = (ViewGroup.MarginLayoutParams)content.LayoutParameters;

            // Image margins
            layoutParams.LeftMargin = ViewHelper.DpToPx(branding.TileImageMargin.Left + 7.5d);
            layoutParams.RightMargin = ViewHelper.DpToPx(branding.TileImageMargin.Right + 7.5d);
            layoutParams.TopMargin = ViewHelper.DpToPx(branding.TileImageMargin.Top - 5d);
            layoutParams.BottomMargin = ViewHelper.DpToPx(branding.TileImageMargin.Bottom);

            // Back & Outline
            layout.Background = GenerateBrandedBackground(layout, branding);

            var bottomBackground = view.FindViewById<ImageViewEx>(Resource.Id.treeViewBottomBackgroundImage);
            // Uses the cached height; at 0 the image is collapsed and no URL is loaded.
            bottomBackground.LayoutParameters.Height = _bottomBackgroundHeight;
            if (_bottomBackgroundHeight > 0)
            {
                // A negative width leaves the layout's own width in place.
                if (branding.TileBottomImageWidth >= 0)
                {
                    bottomBackground.LayoutParameters.Width = ViewHelper.DpToPx(branding.TileBottomImageWidth);
                }

                bottomBackground.SetUrlDrawable(branding.TileBottomImage);
            }


            var bottomLogo = view.FindViewById<ImageViewEx>(Resource.Id.treeViewBottomLogo);
            bottomLogo.LayoutParameters.Height = _bottomLogoHeight;
            if (_bottomLogoHeight > 0)
            {
                // Only Center changes the scale type; other alignments keep whatever scale type
                // the view already has.
                if (branding.TileBottomLogoAlignment == Alignment.Center)
                {
                    bottomLogo.SetScaleType(ImageView.ScaleType.FitCenter);
                }
                bottomLogo.SetUrlDrawable(branding.TileBottomLogo);
            }

            var bottomLayout = view.FindViewById<FrameLayout>(Resource.Id.treeViewBrandLayout);
            bottomLayout.Visibility = ViewStates.Visible;
            bottomLayout.LayoutParameters.Height = _bottomHeight;
        }

        private void InitBranding(IBranding branding)
        {
            // Negative heights from the branding are clamped to 0 before conversion.
            _bottomLogoHeight = branding == null ? 0 :
            ViewHelper.DpToPx(Math.Max(0, branding.TileBottomLogoHeight));
            _bottomBackgroundHeight = branding == null ? 0 :
            ViewHelper.DpToPx(Math.Max(0, branding.TileBottomImageHeight));

            // 30dp is max height
            _bottomHeight = Math.Max(_bottomBackgroundHeight, _bottomLogoHeight) > ViewHelper.DpToPx(30f) ? ViewHelper.DpToPx(30f) : -2;
            _sizesCached = true;
        }

        public static void BindData(View view, ISingleTreeItemModel data)
        {
            // Activated drives the StateActivated entry of the branded background.
            view.Activated = data.IsSelected;

            // The outline is 0 without branding, 2dp when selected and 1dp otherwise. The top
            // padding is 1dp minus that, so it comes to 1dp, 0 or -1dp in pixels, which lets the
            // strip sit against the thicker top border.
            var outline = data.Branding == null ? 0 : (data.IsSelected ? ViewHelper.DpToPx(2f) : ViewHelper.DpToPx(1f));
            var padding = ViewHelper.DpToPx(1f) - outline;

            view.FindViewById(Resource.Id.treeViewBrandLayout).SetPadding(outline, padding, outline, outline);

            var title = view.FindViewById<TextView>(Resource.Id.treeViewTitle);
            var count = view.FindViewById<TextView>(Resource.Id.treeViewCount);

            BindTextData(title, count, data);

            view.FindViewById<ImageViewEx>(Resource.Id.treeViewImage).SetUrlDrawable(
                data.Image, ImageSize, true);
            BindOverlayImage(view.FindViewById<ImageViewEx>(Resource.Id.treeViewOverlayImage1), data.OverlayImage1, OverlayNewSize);
            BindOverlayImage(view.FindViewById<ImageViewEx>(Resource.Id.treeViewOverlayImage2), data.OverlayImage2, OverlayTooltipSize);

            // Disabled items are drawn at half opacity and show the coming-soon label.
            view.FindViewById(Resource.Id.treeViewLayout).Alpha = data.Enabled ? 1f : 0.5f;
            view.FindViewById(Resource.Id.comingSoonLable).Visibility = data.Enabled ? ViewStates.Gone : ViewStates.Visible;
        }

        private static void BindOverlayImage(ImageViewEx overlay, MiviNor.MobilePresenters.Presenters.TreeView.Models.OverlayImage overlayModel, Size overlaySize)
        {
            // A missing overlay or an empty image URL hides the overlay.
            if (overlayModel == null || string.IsNullOrEmpty(overlayModel.Image))
            {
                overlay.Visibility = ViewStates.Gone;
                return;
            }

            overlay.Visibility = ViewStates.Visible;
            overlay.SetUrlDrawable(overlayModel.Image, overlaySize);

            var layoutParams = (FrameLayout.LayoutParams)overlay.LayoutParameters;
            // Both top alignments centre the overlay vertically and lift it with a 42.5dp bottom
            // margin. BottomRight clears only the bottom margin, and any other value keeps the
            // previous gravity and margins.
            switch (overlayModel.Alignment)
            {
                case OverlayImageAlignment.TopRight:
                    layoutParams.Gravity = GravityFlags.Right | GravityFlags.CenterVertical;
                    layoutParams.BottomMargin = ViewHelper.DpToPx(42.5f);
                    layoutParams.TopMargin = 0;
                    break;
                case OverlayImageAlignment.TopLeft:
                    layoutParams.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
                    layoutParams.BottomMargin = ViewHelper.DpToPx(42.5f);
                    layoutParams.TopMargin = 0;
                    break;
                case OverlayImageAlignment.BottomRight:
                    layoutParams.Gravity = GravityFlags.Right | GravityFlags.Bottom;
                    layoutParams.BottomMargin = 0;
                    break;
            }

            // The handler is static, so removing it first keeps at most one subscription per view
            // across rebinds.
            overlay.Click -= OverlayOnClick;
            if (overlayModel.Tooltip != null)
            {
                overlay.Click += OverlayOnClick;
                // The spannable is stored in Tag, where OverlayOnClick reads it back.
                overlay.Tag = ViewHelper.FormattedTextToSpannable(overlayModel.Tooltip);
            }
        }

        private static void OverlayOnClick(object sender, EventArgs eventArgs)
        {
            var view = (View)sender;
            var text = (ISpannable)view.Tag;

            if (text != null)
            {
                // The tooltip is placed above the tapped overlay, and the returned task goes to
                // TaskHelper.AndDoNothing instead of being awaited.
                TaskHelper.AndDoNothing(TooltipHelper.ShowTooltip(text, view, GravityFlags.Top, 5000));
            }
        }

        private static void BindTextData(TextView title, TextView count, ISingleTreeItemModel data)
        {
            title.Text = data.Title;
            title.SetTypeface(null, data.IsBold ? TypefaceStyle.Bold : TypefaceStyle.Normal);
            count.Text = data.ChildrenCount.ToString(CultureInfo.InvariantCulture);
            // Zero or negative counts hide the badge; its text is still set.
            count.Visibility = data.ChildrenCount > 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        public override int Count => _items.Count;

        #endregion Binding Methods

        /// <summary>
        /// Uses the same view to bind every item's title and count, and keeps the tallest measured
        /// height. The result has a width of 180dp and that height.
        /// </summary>
        private AbsListView.LayoutParams GetChildMeasurements(View view)
        {
            Log.Debug("GetChildMeasurements");

            var titleTextView = view.FindViewById<TextView>(Resource.Id.treeViewTitle);
            var countTextView = view.FindViewById<TextView>(Resource.Id.treeViewCount);
            var width = ViewHelper.DpToPx(180f);
            var widthMeasureSpec = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            var heightMeasureSpec = View.MeasureSpec.MakeMeasureSpec(width, MeasureSpecMode.Exactly);

            var maxHeight = int.MinValue;

            foreach (var item in _items)
            {
                BindTextData(titleTextView, countTextView, item);
                // Measure takes the width spec first, so the spec named heightMeasureSpec fixes
                // the width at exactly 180dp and the height is left unspecified.
                view.Measure(heightMeasureSpec, widthMeasureSpec);
                if (maxHeight < view.MeasuredHeight)
                {
                    maxHeight = view.MeasuredHeight;
                }
            }

            // With an empty list maxHeight would stay int.MinValue, but GetView only reaches here
            // with at least one item.
            return new AbsListView.LayoutParams(width, maxHeight);
        }
    }
}
