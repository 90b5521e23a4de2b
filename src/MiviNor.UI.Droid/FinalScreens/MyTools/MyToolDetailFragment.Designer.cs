using Android.App;
using Android.Widget;
using MiviNor.UI.Droid.Extensions;

namespace MiviNor.UI.Droid.FinalScreens.MyTools
{
    internal partial class MyToolDetailFragment
	{
		private TextView _createdByLabel;
		private TextView _createdByValue;
		private TextView _lastModifiedByLabel;
		private TextView _lastModifiedByValue;
		private TextView _notesLabel;
		private ScrollView _notesScrollView;
		private EditText _notesValue;

		public TextView CreatedByLabel
		{
		    get { return _createdByLabel ?? (_createdByLabel = this.FindViewById<TextView>(Resource.Id.createdByLabel)); }
        }

		public TextView CreatedByValue
		{
		    get { return _createdByValue ?? (_createdByValue = this.FindViewById<TextView>(Resource.Id.createdByValue)); }
        }

		public TextView LastModifiedByLabel
		{
		    get { return _lastModifiedByLabel ?? (_lastModifiedByLabel = this.FindViewById<TextView>(Resource.Id.lastModifiedByLabel)); }
        }

		public TextView LastModifiedByValue
		{
		    get { return _lastModifiedByValue ?? (_lastModifiedByValue = this.FindViewById<TextView>(Resource.Id.lastModifiedByValue)); }
        }

		public TextView NotesLabel
		{
		    get { return _notesLabel ?? (_notesLabel = this.FindViewById<TextView>(Resource.Id.notesLabel)); }
        }

		public ScrollView NotesScrollView
		{
		    get { return _notesScrollView ?? (_notesScrollView = this.FindViewById<ScrollView>(Resource.Id.notesScrollView)); }
        }

		public EditText NotesValue
		{
		    get { return _notesValue ?? (_notesValue = this.FindViewById<EditText>(Resource.Id.notesValue)); }
        }

        public override void OnDestroyView()
		{
			OnDestroyViewSpecific();

			_createdByLabel = null;
			_createdByValue = null;
			_lastModifiedByLabel = null;
			_lastModifiedByValue = null;
			_notesLabel = null;
			_notesScrollView = null;
			_notesValue = null;

			base.OnDestroyView();
		}
	}
}
