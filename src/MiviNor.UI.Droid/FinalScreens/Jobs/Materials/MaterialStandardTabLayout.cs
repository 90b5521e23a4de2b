/*
 * Lets the user pick a material standard, material, hardness and hardness scale inside a custom
 * view. Three spinners report choices through OnItemSelected, which maps the spinner position back
 * to the same index in the view-model list. The material drop-down reports its choice only when it
 * closes. In the other direction, OnModelLoaded binds view-model lists and selections to
 * write-only properties here; these rebuild spinner adapters or move the spinner selection. It
 * also binds each control's Enabled state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System.Collections.ObjectModel;
using MiviNor.Client.Infrastructure.ViewModels.Workpieces;
using MiviNor.Common.ClientLocalizableResources;
using MvvmCross.Binding.BindingContext;

namespace MiviNor.UI.Droid.FinalScreens.Jobs.Materials
{
    /// <summary>
    /// The registered Java name lets layout XML and the Android runtime create this view by that
    /// class name.
    /// </summary>
    [Register("mivinor.ui.droid.finalscreens.jobs.materials.MaterialStandardTabLayout")]
    public class MaterialStandardTabLayout : MaterialsTabLayoutBase, AdapterView.IOnItemSelectedListener
    {
        private Spinner _standardsSpinner;
        private DropDownList _materialsSpinner;
        private Spinner _hardnessSpinner;
        private Spinner _hardnessScaleSpinner;
        private TextView _loadingText;

        public MaterialStandardTabLayout(Context context) : base(context)
        {
            Initialize();
        }

        public MaterialStandardTabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        /// <summary>
        /// This hides the base Model with a typed cast; reading it throws InvalidCastException if
        /// the base holds a different view-model type.
        /// </summary>
        public new MaterialStandardsTabViewModel Model
        {
            get { return (MaterialStandardsTabViewModel) base.Model; }
            set { base.Model = value; }
        }

        protected void Initialize()
        {
            // Inflating with attachToRoot true places the layout's children directly inside this
            // view.
            AndroidBindingContext.BindingInflate(Resource.Layout.fragment_material_standard_tab, this, true);

            _loadingText = FindViewById<TextView>(Resource.Id.LoadingText);
            _loadingText.Text = Resource.LoadingData;
            _loadingText.Visibility = ViewStates.Gone;

            FindViewById<TextView>(Resource.Id.HardnessLabel).Text = Resource.Hardness;
            FindViewById<TextView>(Resource.Id.MaterialLabel).Text = Resource.Material;
            FindViewById<TextView>(Resource.Id.StandardsLabel).Text = Resource.Standard;

            _standardsSpinner = FindViewById<Spinner>(Resource.Id.StandardsSpinner);
            _materialsSpinner = FindViewById<DropDownList>(Resource.Id.MaterialsSpinner);
            _hardnessSpinner = FindViewById<Spinner>(Resource.Id.HardnessSpinner);
            _hardnessScaleSpinner = FindViewById<Spinner>(Resource.Id.HardnessScaleSpinner);

            // This class listens to all three spinners itself and tells them apart in
            // OnItemSelected by parent.Id.
            _standardsSpinner.OnItemSelectedListener = this;
            _hardnessSpinner.OnItemSelectedListener = this;
            _hardnessScaleSpinner.OnItemSelectedListener = this;

            _materialsSpinner.DropDownClosed += MaterialsSpinnerDropDownClosed;
        }

        /// <summary>
        /// The adapter returns null when the view has no Context. Items are shown with the
        /// size_item layout through its text1 TextView.
        /// </summary>
        private ArrayAdapter<string> GetArrayAdapter(IList<string> items)
        {
            return Context != null
                ? new ArrayAdapter<string>(Context, Resource.Layout.size_item, Android.Resource.Id.Text1, items)
                : null;
        }

        /// <summary>
        /// Each position is an index into the model list the spinner's adapter was built from, in
        /// the same order. The count check ignores positions outside the list, so position 3 with
        /// only 3 hardnesses changes nothing.
        /// </summary>
        public void OnItemSelected(AdapterView parent, View view, int position, long id)
        {
            switch (parent.Id)
            {
                case Resource.Id.HardnessSpinner:
                    if (Model.Hardnesses.Count > position) Model.SelectedHardness = Model.Hardnesses[position];
                    break;
                case Resource.Id.HardnessScaleSpinner:
                    if (Model.HardnessScale.Count > position)
                        Model.SelectedHardnessScale = Model.HardnessScale[position];
                    break;
                case Resource.Id.StandardsSpinner:
                    if (Model.MaterialStandards.Count > position)
                        Model.SelectedStandard = Model.MaterialStandards[position];
                    break;
            }
        }

        /// <summary>
        /// Clearing the spinner leaves the model's current selection as it was.
        /// </summary>
        public void OnNothingSelected(AdapterView parent)
        {
        }

        protected override void OnModelLoaded()
        {
            DataContext = Model;

            var set = this.CreateBindingSet<MaterialStandardTabLayout, MaterialStandardsTabViewModel>();
            // Bind() with no target binds to this view's own properties, whose setters then update
            // the spinners.
            set.Bind().For(v => v.MaterialStandards).To(m => m.MaterialStandards);
            set.Bind().For(v => v.SelectedStandard).To(m => m.SelectedStandard);
            set.Bind().For(v => v.Materials).To(m => m.HierarchicalSelectableValues);
            set.Bind().For(v => v.Hardnesses).To(m => m.Hardnesses);
            set.Bind().For(v => v.SelectedHardness).To(m => m.SelectedHardness);
            set.Bind(_hardnessSpinner).For(v => v.Enabled).To(m => m.HardnessesEnabled);
            set.Bind(_hardnessScaleSpinner).For(v => v.Enabled).To(m => m.HardnessScalesEnabled);
            set.Bind(_materialsSpinner).For(v => v.Enabled).To(m => m.MaterialsEnabled);
            set.Bind(_standardsSpinner).For(v => v.Enabled).To(m => m.StandardsEnabled);
            set.Apply();

            // The hardness scale adapter is assigned directly from the list present at load time
            // rather than through a binding.
            _hardnessScaleSpinner.Adapter = GetArrayAdapter(Model.HardnessScale);
        }

        /// <summary>
        /// The getter always returns null, so this property only serves as a target the binding
        /// writes into. Each assigned collection builds a new adapter.
        /// </summary>
        public ObservableCollection<string> MaterialStandards
        {
            get => null;
            set => _standardsSpinner.Adapter = GetArrayAdapter(value);
        }

        public string SelectedStandard
        {
            get => null;
            // The spinner is moved to the value's index in the model's list, which matches the
            // adapter order.
            set => _standardsSpinner.SetSelection(Model.MaterialStandards.IndexOf(value));
        }

        public BindingList<ISelectableObject<IObjectDisplayInfo<string>>> Materials

        {
            get => null;
            set
            {
                // The new adapter gets a copy of the values made by ToList, starts with its groups
                // expanded, shows an edit box and does not allow the root to be selected. A null
                // value makes ToList throw ArgumentNullException.
                _materialsSpinner.DropDownAdapter = new DropDownListMaterialStandardsAdapter()
                {
                    GroupsExpandedByDefault = true, ShowsEditbox = true, IsRootSelectable = false,
                    AllValues = value.ToList()
                };
            }
        }

        private void MaterialsSpinnerDropDownClosed(object sender, EventArgs e)
        {
            // The handler locks on the standards spinner object while it reads the choice and
            // writes it to the model.
            lock (_standardsSpinner)
            {
                var selectedValue = ((DropDownListMaterialStandardsAdapter) _materialsSpinner.DropDownAdapter)
                    .SelectedValue;
                // If nothing was chosen when the drop-down closed, the model's material stays
                // unchanged.
                if (selectedValue != null) Model.SelectedMaterialObject = selectedValue;
            }
        }

        public ObservableCollection<Hardness> Hardnesses
        {
            get => null;
            // The spinner shows only each hardness's HardnessValue, in list order, so positions
            // still line up with Model.Hardnesses.
            set => _hardnessSpinner.Adapter = GetArrayAdapter(value.Select(hardness => hardness.HardnessValue).ToList());
        }

        public Hardness SelectedHardness
        {
            get => null;
            // IndexOf finds the position using the Hardness type's equality.
            set => _hardnessSpinner.SetSelection(Model.Hardnesses.IndexOf(value));
        }
    }
}
