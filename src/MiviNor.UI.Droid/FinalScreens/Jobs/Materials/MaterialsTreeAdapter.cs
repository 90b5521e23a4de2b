/*
 * Feeds a two-level material tree to an expandable list. Groups are the top-level nodes and
 * children are each group's Nodes. Both levels render through GetMaterialView with the same layout
 * and differ only in left padding. Item ids come from the hash of the material name. GetGroup and
 * GetChild return null, so the list relies on the view and id callbacks.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MiviNor.Client.Infrastructure.ViewModels.Workpieces;
using MiviNor.UI.Droid.Infrastructure;

namespace MiviNor.UI.Droid.FinalScreens.Jobs.Materials
{
    public class MaterialsTreeAdapter : BaseExpandableListAdapter
    {
        private readonly Activity _context;
        /// <summary>
        /// This is the padding unit, 5 dp converted to pixels once in the constructor.
        /// </summary>
        private int _itemPadding;

        /// <summary>
        /// The adapter holds the caller's list by reference, and only the constructor assigns it.
        /// </summary>
        public IList<WorkpieceMaterialNodeViewModel> Materials { get; private set; }
        

        public MaterialsTreeAdapter(Activity context, IList<WorkpieceMaterialNodeViewModel> materials)
        {
            _context = context;
            Materials = materials;
            _itemPadding = ViewHelper.DpToPx(5);
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            // The id is the hash of the child's name; together with HasStableIds it identifies the
            // item across refreshes.
            return Materials[groupPosition].Nodes[childPosition].MaterialName.GetHashCode();
        }

        public override int GetChildrenCount(int groupPosition)
        {
            return Materials[groupPosition].Nodes.Count;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView,
            ViewGroup parent)
        {
            var childMaterial = Materials[groupPosition].Nodes[childPosition];
            var materialView = GetMaterialView(childMaterial, convertView);
            // Children are indented 12 units, 60 dp at the 5 dp unit, against 30 dp for groups, so
            // they read as nested.
            materialView.SetPadding(_itemPadding * 12, _itemPadding, _itemPadding, _itemPadding);
            return materialView;
        }

        private View GetMaterialView(WorkpieceMaterialNodeViewModel material, View convertView)
        {
            // A recycled convertView is reused when one is given; otherwise material_view is
            // inflated without a parent.
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.material_view, null);

            var materialName = view.FindViewById<TextView>(Resource.Id.MaterialView_NameTextView);
            materialName.Text = material.MaterialName;
            var materialGroup = view.FindViewById<TextView>(Resource.Id.MaterialView_GroupTextView);
            materialGroup.Text = material.Material.MaterialGroup;
            // The group label's background colour is looked up by the material's major material
            // group and converted to an Android colour.
            materialGroup.SetBackgroundColor(MiviNor.CommonMobile.Presenters.ProductView
                .MaterialColorHelper.Colors[material.Material.MajorMaterialGroup].ToAndroidColor());
            return view;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override long GetGroupId(int groupPosition)
        {
            return Materials[groupPosition].MaterialName.GetHashCode();
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            var materialView = GetMaterialView(Materials[groupPosition], convertView);
            materialView.SetPadding(_itemPadding * 6, _itemPadding, _itemPadding, _itemPadding);
            return materialView;
        }

        /// <summary>
        /// Every child can be selected.
        /// </summary>
        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }

        public override int GroupCount => Materials.Count;

        /// <summary>
        /// Reporting stable ids lets the list keep track of items across data changes using the
        /// name-hash ids.
        /// </summary>
        public override bool HasStableIds => true;
    }
}
