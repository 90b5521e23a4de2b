/*
 * Builds a vertical tree diagram from a list of tree item models. Each assignment of Items clears
 * the layout and adds one row per depth, gathered breadth-first by flattening every item's
 * Children into the next level. A level with one item becomes a single inflated item view, while a
 * level with several items becomes a horizontally scrolling HierarchicalRowLayout. Every item view
 * is tagged with its index in a flat list of all created items, which OnClick uses to forward taps
 * to the model. BuildPaths draws arrows between the first three rows, and horizontal scrolls are
 * centred once the rows have been laid out.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.UI.Droid.Infrastructure;
using Orientation = Android.Widget.Orientation;

namespace MiviNor.UI.Droid.FinalScreens.TreeView
{
    [Register("mivinor.ui.droid.finalscreens.treeview.HierarchicalLayout")]
    public class HierarchicalLayout : ArrowDrawingLayout, View.IOnClickListener
    {
        /// <summary>
        /// Holds the list as last assigned through Items; CreateViews reads it back through the
        /// property.
        /// </summary>
        private IList<HierarchicalSingleTreeItemModel> _items;
        /// <summary>
        /// Every created item in creation order, level by level and left to right; an item view's
        /// Tag is its index here, and each Items assignment rebuilds the list.
        /// </summary>
        private List<HierarchicalSingleTreeItemModel> _flatList;

        public HierarchicalLayout(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public HierarchicalLayout(Context context) : base(context)
        {
            Ctor();
        }

        public HierarchicalLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Ctor();
        }

        public HierarchicalLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Ctor();
        }

        public HierarchicalLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Ctor();
        }

        private void Ctor()
        {
            Orientation = Orientation.Vertical;
        }

        public IList<HierarchicalSingleTreeItemModel> Items
        {
            get { return _items; }
            set
            {
                // Old level views are removed before the new list is stored, so rows from two
                // trees never mix; CreateViews then also starts a fresh _flatList.
                RemoveAllViews();
                _items = value;
                CreateViews();
                // Queued with Post because the freshly added views have zero width until they are
                // measured, so centring straight away would compute from zeros.
                Post(CenterHorizontalScrolls);
            }
        }

        private void CreateViews()
        {
            // Breadth-first walk: each pass adds one row for the current items, then replaces them
            // with the concatenated Children of all of them, and stops when a level has no
            // children. For a root with one child that has three children, this adds rows of 1, 1
            // and 3 items.
            _flatList = new List<HierarchicalSingleTreeItemModel>();
            var level = 0;
            var items = Items;
            while (items.Count > 0)
            {
                AddView(CreateLevel(level, items));
                level++;
                items = items.SelectMany(x => x.Children).ToList();
            }
        }

        private void CenterHorizontalScrolls()
        {
            for (var i = 0; i < ChildCount; i++)
            {
                var hsv = GetChildAt(i) as HorizontalScrollView;
                if (hsv != null)
                {
                    // Scrolls so the middle of the content lines up with the middle of the
                    // viewport: a 1000px viewport and 1400px content give -(1000 - 1400) / 2 =
                    // 200.
                    hsv.ScrollX = -(hsv.Width - hsv.GetChildAt(0).Width) / 2;
                }
            }
        }

        private View CreateLevel(int level, IList<HierarchicalSingleTreeItemModel> items)
        {
            // Levels at index 0 and 1 must hold exactly one item; any other count, including zero,
            // throws.
            if (level < 2 && items.Count != 1)
            {
                throw new System.ArgumentException("Levels 1 and 2 can only contain 1 item.");
            }

            var margin20px = ViewHelper.DpToPx(20);

            // Inflates and binds one item view 180dp wide with 20dp side margins and 40dp top and
            // bottom margins, and routes its click to this layout. It stores the count of
            // _flatList before adding the item as the view's Tag, so the tag equals the item's
            // index in that list.
            View CreateItem(HierarchicalSingleTreeItemModel item)
            {
                var view = Inflate(Context, Resource.Layout.finalscreens_treeview_item, null);
                TreeViewAdapter.BindData(view, item);
                var p = new LinearLayout.LayoutParams(ViewHelper.DpToPx(180), ViewGroup.LayoutParams.WrapContent);
                p.SetMargins(margin20px, margin20px * 2, margin20px, margin20px * 2);
                view.LayoutParameters = p;
                view.SetOnClickListener(this);
                view.Tag = _flatList.Count;
                _flatList.Add(item);
                return view;
            }

            View container;
            if (items.Count == 1)
            {
                container = CreateItem(items[0]);
                // A single item is widened to 300dp except at level 1, which keeps the 180dp width
                // set in CreateItem.
                if (level != 1)
                {
                    container.LayoutParameters.Width = ViewHelper.DpToPx(300);
                }
                ((LayoutParams)container.LayoutParameters).Gravity = GravityFlags.CenterHorizontal;
            }
            else
            {
                // Several items go into a wrap-content scroll view centred in this layout;
                // FillViewport stretches the row to the viewport width when the row is narrower.
                container = new HorizontalScrollView(Context)
                {
                    LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent),
                    FillViewport = true,
                    HorizontalFadingEdgeEnabled = true,
                    ScrollbarFadingEnabled = false
                };
                ((LayoutParams)container.LayoutParameters).Gravity = GravityFlags.CenterHorizontal;
                container.SetFadingEdgeLength(ViewHelper.DpToPx(15));

                var layout = new HierarchicalRowLayout(Context)
                {
                };

                foreach (var item in items)
                {
                    var v = CreateItem(item);
                    ((LayoutParams)v.LayoutParameters).Gravity = GravityFlags.Top;
                    layout.AddView(v);
                }

                ((HorizontalScrollView)container).AddView(layout);
            }

            return container;
        }

        public void OnClick(View v)
        {
            // The tag is the index assigned in CreateItem; a tap is ignored when _flatList is
            // null, the index is out of range or the item is disabled.
            var position = (int)v.Tag;
            if (_flatList != null && _flatList.Count > position && _flatList[position].Enabled)
            {
                _flatList[position].Click();
            }
        }

        protected override void BuildPaths()
        {
            // Only the first three rows get arrows. With two rows, one arrow runs from row 0 to
            // row 1; with three or more, row 0 also gets two arrows to row 2 at minus and plus
            // offset, and row 1 gets one arrow to row 2.
            if (ChildCount > 1)
            {
                var parent = GetChildAt(0);
                var child = GetChildAt(1);
                var path = new Path();
                AddPoint(path.MoveTo, BottomCenter(parent, 0));
                AddPoint(path.LineTo, TopCenter(child, 0));
                DrawDownwardsArrowTip(path, 16);
                Paths.Add(path);

                if (ChildCount > 2)
                {
                    var child2 = GetChildAt(2);
                    // Worked example with integer division: a parent 300 wide and a child 180 wide
                    // give (300 - (300 - 180) / 3) / 2 = (300 - 40) / 2 = 130.
                    var offset = (parent.Width - (parent.Width - child.Width) / 3) / 2;
                    path = new Path();
                    AddPoint(path.MoveTo, BottomCenter(parent, -offset));
                    AddPoint(path.LineTo, TopCenter(child2, -offset));
                    DrawDownwardsArrowTip(path, 16);
                    AddPoint(path.MoveTo, BottomCenter(parent, offset));
                    AddPoint(path.LineTo, TopCenter(child2, offset));
                    DrawDownwardsArrowTip(path, 16);
                    AddPoint(path.MoveTo, BottomCenter(child, 0));
                    AddPoint(path.LineTo, TopCenter(child2, 0));
                    DrawDownwardsArrowTip(path, 16);
                    Paths.Add(path);
                }
            }
        }
    }
}
