/*
 * Builds the parameter panel of the generic feeds-and-speeds screen from a fresh layout. Each
 * optional section's visibility and header text follow flags and strings on
 * GenericFeedsSpeedsViewModel. Its inputs are bound to the view model: spinners to key/value lists
 * and selected ids, and edit texts through number converters. Four FeedsAndSpeedsRange controls
 * are initialized and listed in SuspendableViews, and the panel is added to ParametersContainer
 * last.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Presenters.FeedsAndSpeeds;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.DalExtensions;
using MiviNor.Interface;
using MiviNor.UI.Droid.Infrastructure.Bindings.Converters;

namespace MiviNor.UI.Droid.FinalScreens.FeedsAndSpeeds
{
    /// <summary>
    /// Fixes the base fragment to the generic presenter model, view model and data model, and
    /// supplies only the parameter panel.
    /// </summary>
    internal class GenericFeedsAndSpeedsFragment : FeedsAndSpeedsFragmentBase<GenericFeedsAndSpeedsPresenter.Model, GenericFeedsSpeedsViewModel, IGenericFeedAndSpeedDataModel>
    {
        /// <summary>
        /// A single converter instance turns every bound bool into a View visibility value for all
        /// the bindings below.
        /// </summary>
        private BoolToVisibilityConverter _visConv = new BoolToVisibilityConverter();
        public GenericFeedsAndSpeedsFragment(Task<GenericFeedsAndSpeedsPresenter.Model> modelTask) : base(modelTask)
        {

        }

        /// <summary>
        /// Looks up the group and label ids inside the given view, so the ids must belong to that
        /// view's layout. The group's visibility then follows the bool expression through _visConv,
        /// and the label text follows the string expression.
        /// </summary>
        protected void BindVisAndTitle(View view, int group, int label, System.Linq.Expressions.Expression<Func<GenericFeedsSpeedsViewModel, bool>> vis, System.Linq.Expressions.Expression<Func<GenericFeedsSpeedsViewModel, string>> title)
        {
            ViewModelBinder.BindOneWay(view.FindViewById(group), (View v) => v.Visibility, vis, _visConv);
            ViewModelBinder.BindOneWay(view.FindViewById<TextView>(label), (TextView v) => v.Text, title);
        }

        protected override void InitializeParameters(MiviNor.CommonMobile.Presenters.FeedsAndSpeeds.GenericFeedsAndSpeedsPresenter.Model model)
        {
            // Inflating with a null root keeps the panel detached until AddView at the end, so all
            // bindings are set up before it is shown.
            var con = Android.Views.View.Inflate(Activity, Resource.Layout.LayoutFeedsAndSpeedsGenericParameters, null );

            // MaterialBlock is a fragment view outside the inflated panel, so it is bound directly
            // rather than through BindVisAndTitle.
            ViewModelBinder.BindOneWay(MaterialBlock, (LinearLayout v) => v.Visibility, m => m.ShowMaterialGroup, _visConv);
                        
            // Each call pairs a section container and its label with one visibility flag and one
            // header string.
            BindVisAndTitle(con, Resource.Id.section1, Resource.Id.section1Label, m=>m.IsMaterialSubGroupsVisible, m=>m.MaterialSubGroupHeader);
            BindVisAndTitle(con,Resource.Id.section3, Resource.Id.section3Label, m => m.IsCutTypesVisible, m => m.CutTypeHeader);
            BindVisAndTitle(con,Resource.Id.section4, Resource.Id.section4Label, m => m.IsHardnessesVisible, m => m.HardnessHeader);
            BindVisAndTitle(con,Resource.Id.section5, Resource.Id.section5Label, m => m.IsApplicationsVisible, m => m.ApplicationHeader);
            BindVisAndTitle(con,Resource.Id.section6, Resource.Id.section6Label, m => m.IsThreadTypesVisible, m => m.ThreadTypeHeader);
            BindVisAndTitle(con,Resource.Id.section7, Resource.Id.section7Label, m => m.IsWorkpieceDiameterVisible, m => m.WorkpieceDiameterHeader);
            BindVisAndTitle(con,Resource.Id.section8, Resource.Id.section8Label, m => m.IsCuttingDiameterVisible, m => m.CuttingDiameterHeader);
            BindVisAndTitle(con,Resource.Id.section9, Resource.Id.section9Label, m => m.IsNumberOfFlutesVisible, m => m.NumberOfFlutesHeader);
            BindVisAndTitle(con,Resource.Id.sectionA, Resource.Id.sectionALabel, m => m.IsThreadDiaVisible, m => m.ThreadDiameterHeader);
            BindVisAndTitle(con,Resource.Id.sectionB, Resource.Id.sectionBLabel, m => m.IsThreadPitchVisible, m => m.ThreadPitchHeader);
            
            // Each spinner item displays its Value and is identified by its Key. The Key
            // corresponds to the view model's selected id property for that list.
            ViewModelBinder.BindSpinner(con.FindViewById<Spinner>(Resource.Id.section1Container), vm => vm.MaterialSubGroups, i => i.Value, i => i.Key, vm => vm.SelectedMaterilSubGroupId);
            ViewModelBinder.BindSpinner(con.FindViewById<Spinner>(Resource.Id.section3Container), vm => vm.CutTypes, i => i.Value, i => i.Key, vm => vm.SelectedCutTypeId);
            ViewModelBinder.BindSpinner(con.FindViewById<Spinner>(Resource.Id.section4Container), vm => vm.Hardnesses, i => i.Value, i => i.Key, vm => vm.SelectedHardnessId);
            ViewModelBinder.BindSpinner(con.FindViewById<Spinner>(Resource.Id.section5Container), vm => vm.Applications, i => i.Value, i => i.Key, vm => vm.SelectedApplicationId);
            ViewModelBinder.BindSpinner(con.FindViewById<Spinner>(Resource.Id.section6Container), vm => vm.ThreadTypes, i => i.Value, i => i.Key, vm => vm.SelectedThreadTypeId);


            // The workpiece diameter takes its format from the model, unlike the fixed formats
            // used below.
            var valCon = new MiviNor.UI.Droid.Infrastructure.Bindings.Converters.EditTextConverter<decimal>(model.WorkpieceDiameterFormat.ToStringFormat(0));
            ViewModelBinder.BindTextOnExit(con.FindViewById<EditText>(Resource.Id.section7Container), vm => vm.WorkpieceDiameter, valCon);
                                                                                                                              
            // "{0:0.####}" shows at most four decimals and drops trailing zeros: 12.50 displays as
            // "12.5", and 3.14159 as "3.1416".
            ViewModelBinder.BindTextOnExit(con.FindViewById<EditText>(Resource.Id.section8Container), vm => vm.CuttingDiameter, new MiviNor.UI.Droid.Infrastructure.Bindings.Converters.EditTextConverter<decimal>("{0:0.####}"));
            
            // The flute count is a short with format "{0:0}", so it is shown without decimals.
            ViewModelBinder.BindTextOnExit(con.FindViewById<EditText>(Resource.Id.section9Container), vm => vm.NumberOfFlutes, new MiviNor.UI.Droid.Infrastructure.Bindings.Converters.EditTextConverter<short>("{0:0}"));
            ViewModelBinder.BindTextOnExit(con.FindViewById<EditText>(Resource.Id.sectionAContainer), vm => vm.ThreadDiameter, new MiviNor.UI.Droid.Infrastructure.Bindings.Converters.EditTextConverter<decimal>("{0:0.####}"));
            ViewModelBinder.BindTextOnExit(con.FindViewById<EditText>(Resource.Id.sectionBContainer), vm => vm.ThreadPitch, new MiviNor.UI.Droid.Infrastructure.Bindings.Converters.EditTextConverter<decimal>("{0:0.####}"));


            // The list is emptied first so that a repeated call does not keep range controls from
            // an earlier panel.
            SuspendableViews.Clear();
            //FeedsAndSpeedsRange
            var value = con.FindViewById<FeedsAndSpeedsRange>(Resource.Id.axialRadialDepth);
            // Each range control gets its own view-model value, its display format and the whole
            // view model. Each one is then added to SuspendableViews.
            value.Initialize(model.ViewModel.AxialDepthOfCut, model.AxialDepthFormat, feedsAndSpeedsViewModel: model.ViewModel);
            SuspendableViews.Add(value);

            value = con.FindViewById<FeedsAndSpeedsRange>(Resource.Id.radialWidth);
            value.Initialize(model.ViewModel.RadialDepthOfCut, model.RadialWidthFormat, feedsAndSpeedsViewModel: model.ViewModel);
            SuspendableViews.Add(value);

            value = con.FindViewById<FeedsAndSpeedsRange>(Resource.Id.feedsRange);
            value.Initialize(model.ViewModel.Feed, model.StartingFeedFormat, feedsAndSpeedsViewModel: model.ViewModel);
            SuspendableViews.Add(value);

            value = con.FindViewById<FeedsAndSpeedsRange>(Resource.Id.speedsRange);
            value.Initialize(model.ViewModel.Speed, model.StartingSpeedFormat, feedsAndSpeedsViewModel: model.ViewModel);
            SuspendableViews.Add(value);


            // The panel is attached only after every binding and range control is set up.
            this.ParametersContainer.AddView(con);
        }
    }

   
}
