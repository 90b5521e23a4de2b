/*
 * Shows a two-level material tree in an expandable list and keeps exactly one node marked as
 * selected in the view model. When the base class hands over a model, OnModelLoaded takes the
 * description tab's Materials list and builds the adapter from it. The same list is kept so the
 * click handlers can map group and child positions back to nodes. Both handlers first mark the
 * clicked row as checked, then call SelectMaterial, which sets IsSelected on the chosen node and
 * clears it on every other group and child.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MiviNor.Client.Infrastructure.ViewModels.Workpieces;
using MiviNor.UI.Droid.FinalScreens.Jobs.Materials;

namespace MiviNor.UI.Droid.FinalScreens.Jobs.Materials
{
    [Register("mivinor.ui.droid.finalscreens.jobs.materials.MaterialGroupTabLayout")]
    public class MaterialGroupTabLayout : MaterialsTabLayoutBase, ExpandableListView.IOnChildClickListener, ExpandableListView.IOnGroupClickListener
    {
        private ExpandableListView _materials;
        private IList<WorkpieceMaterialNodeViewModel> _materialsSource;

        public MaterialGroupTabLayout(Context context)
            : base(context)
        {
            Initialize();
        }

        public MaterialGroupTabLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }

        public bool AllowMajorMaterialSelection { get; set; }

        protected void Initialize()
        {
            // The layout is attached to this view, so the ExpandableListView lookup below only
            // works after this call.
            LayoutInflater.From(Context).Inflate(Resource.Layout.MaterialGroupView, this, true);

            _materials = FindViewById<ExpandableListView>(Resource.Id.materials);

            _materials.SetOnChildClickListener(this);
            _materials.SetOnGroupClickListener(this);
        }

        protected override void OnModelLoaded()
        {
            _materialsSource = ((MaterialDescriptionTabViewModel)Model).Materials;

            // Context must be an Activity, because the cast throws for any other context.
            _materials.SetAdapter(new MaterialsTreeAdapter((Android.App.Activity)Context, _materialsSource));
        }

        public bool OnChildClick(ExpandableListView parent, View clickedView, int groupPosition, int childPosition,
            long id)
        {
            long flatPosition = ExpandableListView.GetPackedPositionForChild(groupPosition, childPosition);
            // The flat index counts every visible row above, including the children of expanded
            // groups. With group 0 expanded and showing three children, group 1 child 0 is flat
            // row 5.
            int flatIndex = parent.GetFlatListPosition(flatPosition);
            parent.SetItemChecked(flatIndex, true);

            SelectMaterial(_materialsSource[groupPosition].Nodes[childPosition]);

            // Returning true consumes the child click.
            return true;
        }

        public bool OnGroupClick(ExpandableListView parent, View clickedView, int groupPosition, long id)
        {
            long flatPosition = ExpandableListView.GetPackedPositionForGroup(groupPosition);
            int flatIndex = parent.GetFlatListPosition(flatPosition);
            parent.SetItemChecked(flatIndex, true);

            SelectMaterial(_materialsSource[groupPosition]);

            // Returning false lets the list still expand or collapse the group after it has been
            // selected.
            return false;
        }

        private void SelectMaterial(WorkpieceMaterialNodeViewModel selectedMaterial)
        {
            selectedMaterial.IsSelected = true;
            // Only top-level groups and their direct children are cleared. For groups A (a1, a2)
            // and B (b1), selecting a2 leaves A, a1, B and b1 false.
            foreach (WorkpieceMaterialNodeViewModel model in _materialsSource.Concat(_materialsSource.SelectMany(model => model.Nodes)).Where(model => model != selectedMaterial))
            {
                model.IsSelected = false;
            }
        }
    }
}
