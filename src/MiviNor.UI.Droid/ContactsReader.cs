/*
 * Loads the email addresses from the device contacts through a CursorLoader and publishes them in
 * the Emails list. The constructor registers this object with the activity's LoaderManager under
 * id 0. The loader framework then calls OnCreateLoader to build the query and OnLoadFinished with
 * the result cursor. That cursor is copied into a new list before PropertyChanged is raised for
 * Emails.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Provider;
using Java.Interop;

namespace MiviNor.UI.Droid
{
    class ContactsReader: Java.Lang.Object, LoaderManager.ILoaderCallbacks, INotifyPropertyChanged
    {

        private readonly Activity _activity;
        /// <summary>
        /// Queried columns; only Data1 is read back into Emails.
        /// </summary>
        private readonly string[] _columns = { ContactsContract.CommonDataKinds.Email.InterfaceConsts.Data4, ContactsContract.CommonDataKinds.Email.InterfaceConsts.Data1 };

        /// <summary>
        /// Empty until the first load finishes, then replaced by a new list rather than changed in
        /// place.
        /// </summary>
        public IList<string> Emails { get; private set; } = new List<string>();

        public ContactsReader(Activity ctx)
        {
            this._activity = ctx;
            // Starts or reconnects loader 0, with this object receiving the callbacks.
            ctx.LoaderManager.InitLoader(0, null, this);
        }

        public Loader OnCreateLoader(int id, Bundle args)
        {
            return new CursorLoader(_activity, ContactsContract.CommonDataKinds.Email.ContentUri, _columns, null, null, null);
        }

        public void OnLoaderReset(Loader loader)
        {
        }

        public void OnLoadFinished(Loader loader, Java.Lang.Object data)
        {
            var cursor = data.JavaCast<ICursor>();
            var emails = new List<string>(cursor.Count);
            var emailColIndex = cursor.GetColumnIndex(ContactsContract.CommonDataKinds.Email.InterfaceConsts.Data1);
            // MoveToFirst returns false on an empty cursor, which leaves the list empty.
            if (cursor.MoveToFirst())
            {
                while (!cursor.IsAfterLast)
                {
                    emails.Add(cursor.GetString(emailColIndex));
                    cursor.MoveToNext();
                }
            }
            Emails = emails;
            // Listeners are notified only after Emails points at the complete list.
            OnPropertyChanged(nameof(Emails));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
