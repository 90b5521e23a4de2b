using Android.Views;
using Android.Widget;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;

namespace MiviNor.UI.Droid.FinalScreens.MyTools
{
    public partial class MyToolsFragment
    {
        private FlowLayout _menuLayoutTop;
        private TextView _switchCaption;
        private Infrastructure.Switch _spreadsheetSwitch;
        private SpreadSheetView _spreadSheetItemsContent;
        private SpreadSheetView _spreadSheetAssembliesContent;
        private View _bottomBorder;
        private TextView _notIncludedItemsNote;
        private FrameLayout _progressBar;
        private TextView _loadingMessage;

        public FlowLayout MenuLayoutTop
        {
            get { return _menuLayoutTop ?? (_menuLayoutTop = this.FindViewById<FlowLayout>(Resource.Id.menuLayoutTop)); }
        }

        public TextView SwitchCaption
        {
            get { return _switchCaption ?? (_switchCaption = this.FindViewById<TextView>(Resource.Id.switchCaption)); }
        }

        public Infrastructure.Switch SpreadsheetSwitch
        {
            get { return _spreadsheetSwitch ?? (_spreadsheetSwitch = this.FindViewById<Infrastructure.Switch>(Resource.Id.spreadsheetSwitch)); }
        }

        public SpreadSheetView SpreadSheetItemsContent
        {
            get { return _spreadSheetItemsContent ?? (_spreadSheetItemsContent = this.FindViewById<SpreadSheetView>(Resource.Id.spreadSheetItemsContent)); }
        }

        public SpreadSheetView SpreadSheetAssembliesContent
        {
            get { return _spreadSheetAssembliesContent ?? (_spreadSheetAssembliesContent = this.FindViewById<SpreadSheetView>(Resource.Id.spreadSheetAssembliesContent)); }
        }

        public View BottomBorder
        {
            get { return _bottomBorder ?? (_bottomBorder = this.FindViewById<View>(Resource.Id.bottomBorder)); }
        }

        public TextView NotIncludedItemsNote
        {
            get { return _notIncludedItemsNote ?? (_notIncludedItemsNote = this.FindViewById<TextView>(Resource.Id.notIncludedItemsNote)); }
        }

        public FrameLayout ProgressBar
        {
            get { return _progressBar ?? (_progressBar = this.FindViewById<FrameLayout>(Resource.Id.progressBar)); }
        }

        public TextView LoadingMessage
        {
            get { return _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.loadingMessage)); }
        }

        public override void OnDestroyView()
        {
            OnDestroyViewSpecific();

            _menuLayoutTop = null;
            _switchCaption = null;
            _spreadsheetSwitch = null;
            _spreadSheetItemsContent = null;
            _spreadSheetAssembliesContent = null;
            _bottomBorder = null;
            _notIncludedItemsNote = null;
            _progressBar = null;
            _loadingMessage = null;

            base.OnDestroyView();
        }
    }
}
