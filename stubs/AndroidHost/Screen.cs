// A stand-in for Android's part in running the app: it is the device's launcher and the person's screen.
// This part is the screen: it prints what the person would see (the top activity's shown views with their
// id names and texts, the pictures they show, open popups and dialogs, new toasts and what the app handed to the system) and finds
// the shown view a command names; while a dialog is open, the activity behind it cannot be touched.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content.Res;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
	static class Screen
	{
		static int _toasts, _intents;

		public static void Print()
		{
			var activity = StandInDevice.CurrentActivity;
			Console.WriteLine(activity == null ? "== (home screen: the app has no activity open)" : "== " + activity.GetType().Name);
			if (activity != null) Walk(activity.Window.DecorView, "  ", "");
			foreach (var popup in Popups())
			{
				Console.WriteLine("-- popup");
				Walk(popup, "  ", "");
			}
			foreach (var dialog in StandInDevice.OpenDialogs)
			{
				Console.WriteLine("-- dialog " + dialog.GetType().Name + (dialog.TitleText != null ? " \"" + dialog.TitleText + "\"" : ""));
				Walk(dialog.Window.DecorView, "  ", "");
			}
			for (; _toasts < StandInDevice.ShownToasts.Count; _toasts++) Console.WriteLine("toast: " + StandInDevice.ShownToasts[_toasts].Text);
			for (; _intents < StandInDevice.SystemIntents.Count; _intents++)
			{
				var intent = StandInDevice.SystemIntents[_intents];
				Console.WriteLine("handed to the system: " + intent.Action + " " + intent.Data);
			}
		}

		/// <summary>The shown view of that id name (the index-th of them) on the top dialog, a popup or else the activity; null with a message if none.</summary>
		public static View Find(string name, int index = 0)
		{
			if (ResourceRegistry.GetId("id", name) == 0 && !int.TryParse(name, out _))
			{
				Console.WriteLine("unknown id '" + name + "': the app has no view id of that name");
				return null;
			}
			foreach (var root in StandInDevice.OpenDialogs.Reverse().Select(d => d.Window.DecorView).Concat(Popups()))
			{
				var found = FindIn(root, name).ElementAtOrDefault(index);
				if (found != null) return found;
			}
			var activity = StandInDevice.CurrentActivity;
			var view = activity == null ? null : FindIn(activity.Window.DecorView, name).ElementAtOrDefault(index);
			if (view != null && StandInDevice.OpenDialogs.Any())
			{
				Console.WriteLine("'" + name + "' is behind the open dialog");
				return null;
			}
			if (view == null) Console.WriteLine("no view '" + name + "' is shown on the screen now (see 'screen')");
			return view;
		}

		static IEnumerable<View> Popups() => PopupWindow.OpenPopups.Where(p => p.IsShowing && p.ContentView != null).Select(p => p.ContentView).ToList();

		// A view that the app's code numbers itself (not from a resource) goes by its number.
		static string Name(View v) => v.Id == View.NoId || v.Id == 0 ? null : ResourceRegistry.GetName(v.Id) ?? v.Id.ToString();

		static IEnumerable<View> FindIn(View v, string name)
		{
			if (v.Visibility != ViewStates.Visible) yield break;
			if (Name(v) == name) yield return v;
			if (v is ViewGroup g)
				for (int i = 0; i < g.ChildCount; i++)
					foreach (var found in FindIn(g.GetChildAt(i), name))
						yield return found;
		}

		/// <summary>One line per view the person can read or touch; plain containers only hold their children.</summary>
		static void Walk(View v, string indent, string row)
		{
			if (v.Visibility != ViewStates.Visible) return;
			var name = Name(v);
			var text = (v as TextView)?.Text;
			var shown = row != "" || (v is ViewGroup ? v is AdapterView || v.HasOnClickListeners : name != null || !string.IsNullOrEmpty(text));
			if (shown)
			{
				var line = indent + row + (name != null ? "[" + name + "] " : "") + v.GetType().Name;
				if (text != null) line += " \"" + text + "\"";
				else if (v.HasOnClickListeners && v.Tag != null) line += " tag \"" + v.Tag + "\"";
				if (v is EditText edit && text == "" && edit.Hint != null) line += " hint \"" + edit.Hint + "\"";
				// A picture: one the app set from the device (its size), or one it loads from an address (the address).
				if (v is ImageView picture && picture.Drawable is Android.Graphics.Drawables.BitmapDrawable { ResourceName: null, Bitmap: Android.Graphics.Bitmap bitmap }) line += " bitmap " + bitmap.Width + "x" + bitmap.Height;
				else if (v is FFImageLoading.Views.ImageViewAsync loaded && loaded.LoadedRequest?.Source == FFImageLoading.Work.ImageSource.Url) line += " image \"" + loaded.LoadedRequest.Path + "\"";
				if (v is ICheckable box) line += box.Checked ? " (on)" : " (off)";
				if (v is AdapterView list) line += " (" + list.Count + " items" + (v is AbsSpinner && list.SelectedItemPosition >= 0 ? ", #" + list.SelectedItemPosition + " chosen" : "") + ")";
				if (!v.Enabled) line += " (disabled)";
				Console.WriteLine(line);
				indent += "  ";
			}
			if (v is ViewGroup g)
				for (int i = 0; i < g.ChildCount; i++)
					Walk(g.GetChildAt(i), indent, v is AdapterView && !(v is AbsSpinner) || v is Android.Support.V7.Widget.RecyclerView ? "#" + i + " " : "");
		}
	}
}
