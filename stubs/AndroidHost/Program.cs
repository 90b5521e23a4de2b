// A stand-in for Android's part in running the app: it is the device's launcher and the person's screen.
// It starts the app as a launcher does (Application.OnCreate, then the MainLauncher activity), runs the
// UI thread's queue of the Xamarin.Android stand-in (stubs/Android) and reads what the person does from
// standard input, one command a line; after each command it runs the queue until idle and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.UI.Droid;

namespace AndroidHost
{
	static class Program
	{
		const string Help = "commands: tap <id> [index], type <id>[#n] <text>, key <id> <action> (the keyboard's action key: done, next, go ...), choose <id> <index> (or i.j.k), check <id>, pick <image file> (picked in the camera/gallery chooser the app opened), drag <id>[#n] <id>[#m] (long-pressed on the first, dropped on the second), back, screen, wait [seconds], quit";

		static int Main()
		{
			var resources = Environment.GetEnvironmentVariable("ANDROID_RESOURCES_DIR") ?? FindResources();
			if (resources == null || !Directory.Exists(Path.Combine(resources, "layout")))
			{
				Console.Error.WriteLine("The app's resources (src/MiviNor.UI.Droid/Resources) were not found; set ANDROID_RESOURCES_DIR.");
				return 2;
			}
			Environment.SetEnvironmentVariable("ANDROID_RESOURCES_DIR", resources);
			ResourceRegistry.ResourceDirectory = resources;
			// As in a Xamarin project, the app's assets stand beside its resources.
			ResourceRegistry.AssetsDirectory ??= Path.Combine(Path.GetDirectoryName(Path.GetFullPath(resources).TrimEnd('/')), "Assets");
			// On a device the app's private files folder (SpecialFolder.Personal) always exists; here .NET gives
			// an empty path for it until it does.
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));
			Console.Error.WriteLine("server: " + (Environment.GetEnvironmentVariable("MIVINOR_SERVER_URI") ?? "(MIVINOR_SERVER_URI is not set)"));

			// The app's trace log goes to standard error, as a device's log would.
			System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.TextWriterTraceListener(Console.Error));
			System.Diagnostics.Trace.AutoFlush = true;
			StandInDevice.BecomeUiThread();
			var app = new MainApplication();
			Run(app.OnCreate);
			var launcher = typeof(MainApplication).Assembly.GetTypes().FirstOrDefault(t =>
				t.GetCustomAttributes(typeof(ActivityAttribute), false).OfType<ActivityAttribute>().Any(a => a.MainLauncher));
			if (launcher == null)
			{
				Console.Error.WriteLine("The app has no MainLauncher activity.");
				return 2;
			}
			var intent = new Intent(app, launcher) { Action = Intent.ActionMain }.AddCategory(Intent.CategoryLauncher).AddFlags(ActivityFlags.NewTask);
			Run(() => app.StartActivity(intent));
			Settle(30, quiet: 2);
			Screen.Print();

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				var parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
				var command = parts[0].ToLowerInvariant();
				if (command == "quit") break;
				if (command == "screen") { Screen.Print(); continue; }
				if (command == "wait")
				{
					var seconds = parts.Length > 1 && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var given) ? given : 2;
					Settle(seconds, quiet: seconds);
					Screen.Print();
					continue;
				}
				Run(() => Do(command, parts));
				Settle(10, quiet: 0.5);
				Screen.Print();
			}
			// Background threads of the app must not keep the process alive once the person is done.
			Environment.Exit(0);
			return 0;
		}

		/// <summary>Carries out one command of the person; wrong input gets a message, the app is not touched.</summary>
		static void Do(string command, string[] parts)
		{
			if (command == "back") { StandInDevice.Back(); return; }
			if (command == "pick") { Pick(string.Join(" ", parts.Skip(1))); return; }
			if (command != "tap" && command != "type" && command != "choose" && command != "check" && command != "key" && command != "drag")
			{
				Console.WriteLine("unknown command '" + command + "'; " + Help);
				return;
			}
			if (parts.Length < 2) { Console.WriteLine(command + " needs an id name; " + Help); return; }
			// "tap <id> <n>" taps the n-th shown view of that id (from 0), e.g. a cell of a table's n-th row.
			// "type <id>#<n> <text>" (and key) acts on the n-th one.
			// "type <id>.0.1 <text>" (and tap, key, check) acts on the view at child 1 of child 0 of that view, for fields without ids.
			var path = parts[1].Split('.');
			var named = path[0].Split('#');
			parts[1] = named[0];
			var view = Screen.Find(parts[1], command == "tap" && parts.Length > 2 && int.TryParse(parts[2], out var nth) ? nth
				: named.Length > 1 && int.TryParse(named[1], out nth) ? nth : 0);
			foreach (var step in path.Skip(1))
				view = view is ViewGroup inside && int.TryParse(step, out var at) && at < inside.ChildCount ? inside.GetChildAt(at) : view;
			if (view == null) return;
			if (!view.Enabled) { Console.WriteLine("'" + parts[1] + "' is disabled"); return; }
			switch (command)
			{
				case "tap":
					// A text with a link (LinkMovementMethod): the touch lands on the link, whose span acts on it.
					if (view is TextView linked && linked.MovementMethod is Android.Text.Method.LinkMovementMethod
						&& linked.TextFormatted is Android.Text.SpannableStringInternal spanned
						&& spanned.GetSpans<Android.Text.Style.ClickableSpan>(0, spanned.Length()).FirstOrDefault() is Android.Text.Style.ClickableSpan link)
					{ link.OnClick(view); break; }
					// As a touch does, a view that takes no taps passes it to the nearest view group around it that does (a spinner takes it: it opens).
					for (var around = view; !view.HasOnClickListeners && !(view is Spinner) && around.Parent is View up; around = up)
						if (up.HasOnClickListeners) view = up;
					if (!view.PerformClick()) Console.WriteLine("'" + parts[1] + "' does nothing when tapped");
					break;
				case "type":
					// As a person's tap into the field does, it takes the focus first (the field that had it loses it).
					if (view is TextView text) { if (text.Focusable && text.FocusableInTouchMode) text.RequestFocus(); text.Text = parts.Length > 2 ? parts[2] : ""; }
					else Console.WriteLine("'" + parts[1] + "' is a " + view.GetType().Name + ", not a text field");
					break;
				case "check":
					if (view is ICheckable) view.PerformClick();
					else Console.WriteLine("'" + parts[1] + "' is a " + view.GetType().Name + ", not a check box or switch");
					break;
				case "key":
					// The keyboard's action key in a text field, as the soft keyboard sends it.
					if (view is TextView field && parts.Length > 2 && Enum.TryParse<Android.Views.InputMethods.ImeAction>(parts[2], true, out var action)) field.OnEditorAction(action);
					else Console.WriteLine("key needs a text field and an action: key <id> done");
					break;
				case "drag":
					// "drag <id>#n <id>#m": the finger rests on the first view until it is long-pressed, slides onto the upper part of the second and lifts there.
					var to = parts.Length > 2 ? parts[2].Split('#') : null;
					var target = to == null ? null : Screen.Find(to[0], to.Length > 1 && int.TryParse(to[1], out nth) ? nth : 0);
					if (target == null) { Console.WriteLine("drag needs the view to drop on: drag <id>[#n] <id>[#m]"); return; }
					Drag(view, target);
					break;
				case "choose":
					// "choose <id> 0.1.2": item 2 of the view group at child 1 of child 0, for rows nested without ids.
					var steps = parts.Length > 2 ? parts[2].Split('.') : new[] { "" };
					foreach (var step in steps.Take(steps.Length - 1))
						view = view is ViewGroup group && int.TryParse(step, out var child) && child < group.ChildCount ? group.GetChildAt(child) : view;
					if (parts.Length < 3 || !int.TryParse(steps.Last(), out var index)) { Console.WriteLine("choose needs an item index: choose <id> <index>"); return; }
					Choose(parts[1], view, index);
					break;
			}
		}

		/// <summary>
		/// The gallery's part in the camera/gallery chooser the app started for a result: the image file the person
		/// picks goes back to the app as the chosen content (its uri), as a gallery returns it.
		/// </summary>
		static void Pick(string file)
		{
			if (!File.Exists(file)) { Console.WriteLine("no image file '" + file + "' to pick"); return; }
			var picked = new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(Path.GetFullPath(file))));
			if (!Activity.AnswerRequestForResult(i => i.Action == Intent.ActionChooser || i.Action == Intent.ActionGetContent, Result.Ok, picked))
				Console.WriteLine("no camera/gallery chooser is open to pick '" + file + "' in");
		}

		/// <summary>
		/// A touch gesture on the window: down on the view, held until the device long-presses the view under the finger that
		/// takes long presses, a slide past the touch slop, a move onto the upper quarter of the target and the finger lifted.
		/// </summary>
		static void Drag(View from, View to)
		{
			var window = StandInDevice.CurrentActivity;
			var (x, y) = At(from, 0.5f);
			var (toX, toY) = At(to, 0.25f);
			var down = Android.OS.SystemClock.UptimeMillis();
			var held = down + ViewConfiguration.LongPressTimeout;
			window.DispatchTouchEvent(MotionEvent.Obtain(down, down, MotionEventActions.Down, x, y, 0));
			for (var pressed = from; pressed != null; pressed = pressed.Parent as View)
				if (pressed.LongClickable) { pressed.PerformLongClick(); break; }
			window.DispatchTouchEvent(MotionEvent.Obtain(down, held, MotionEventActions.Move, x + 4 * ViewConfiguration.Get(from.Context).ScaledTouchSlop, y, 0));
			window.DispatchTouchEvent(MotionEvent.Obtain(down, held + 100, MotionEventActions.Move, toX, toY, 0));
			window.DispatchTouchEvent(MotionEvent.Obtain(down, held + 200, MotionEventActions.Up, toX, toY, 0));
		}

		/// <summary>A point of the view (across its middle, at the height given as a share of it) in its window's coordinates.</summary>
		static (float x, float y) At(View view, float down)
		{
			float x = view.Width / 2f, y = view.Height * down;
			for (var v = view; v.Parent is View parent; v = parent)
			{
				x += v.Left - parent.ScrollX;
				y += v.Top - parent.ScrollY;
			}
			return (x, y);
		}

		/// <summary>Picks an item of a spinner, or taps a row of a list (or of any view group) by its index.</summary>
		static void Choose(string name, View view, int index)
		{
			// A view that holds lists without being one (a spreadsheet: its headers, then its rows): its last list.
			if (!(view is AdapterView) && !(view is Android.Support.V7.Widget.RecyclerView) && Lists(view).LastOrDefault() is View inner) view = inner;
			var count = view is AdapterView a ? a.Count : view is ViewGroup g ? g.ChildCount : 0;
			if (!(view is ViewGroup) || index < 0 || index >= count)
			{
				Console.WriteLine("'" + name + "' has no item " + index + " (it has " + count + ")");
				return;
			}
			if (view is AbsSpinner spinner) spinner.SetSelection(index);
			// A row that takes taps itself (a drop-down's row) gets the tap, as on a device; else the list's item click.
			else if (view is AdapterView list && list.GetChildAt(index) is View row && row.HasOnClickListeners) row.PerformClick();
			else if (view is AdapterView list2) list2.PerformItemClick(list2.GetChildAt(index), index, list2.GetItemIdAtPosition(index));
			else if (!Tap(((ViewGroup)view).GetChildAt(index))) Console.WriteLine("item " + index + " of '" + name + "' does nothing when tapped");
		}

		/// <summary>Taps the item, or else the first view inside it that reacts (a menu element's button).</summary>
		static bool Tap(View item)
		{
			if (item.PerformClick()) return true;
			if (item is ViewGroup group)
				for (int i = 0; i < group.ChildCount; i++)
					if (group.GetChildAt(i).Enabled && Tap(group.GetChildAt(i))) return true;
			return false;
		}

		static IEnumerable<View> Lists(View v) => v is AdapterView || v is Android.Support.V7.Widget.RecyclerView ? new[] { v }
			: v is ViewGroup g ? Enumerable.Range(0, g.ChildCount).SelectMany(i => Lists(g.GetChildAt(i))) : Enumerable.Empty<View>();

		/// <summary>
		/// Runs the app's code; an exception it throws goes to the app's unhandled-exception handlers first, as
		/// Xamarin's runtime does; one none handled is told, as a crash dialog would, and the device goes on.
		/// </summary>
		static bool Run(Action work)
		{
			try { work(); return true; }
			catch (Exception e)
			{
				if (!AndroidEnvironment.RaiseUnhandled(e))
					Console.WriteLine("app error: " + e.GetType().Name + ": " + e.Message);
				Console.Error.WriteLine(e);
				return false;
			}
		}

		/// <summary>
		/// Runs the UI queue until nothing has come for a short while (work that the app's background tasks post
		/// arrives late) and nothing is waiting, or the time is up.
		/// </summary>
		static void Settle(double seconds, double quiet)
		{
			var end = DateTime.UtcNow.AddSeconds(seconds);
			var quietSince = DateTime.UtcNow;
			while (DateTime.UtcNow < end)
			{
				var ran = 0;
				if (!Run(() => ran = StandInDevice.Pump()) || ran > 0) quietSince = DateTime.UtcNow;
				else if (StandInDevice.PendingCount == 0 && DateTime.UtcNow - quietSince >= TimeSpan.FromSeconds(quiet)) return;
				else System.Threading.Thread.Sleep(10);
			}
		}

		/// <summary>The repository's src/MiviNor.UI.Droid/Resources, looked for upwards from the program's folder.</summary>
		static string FindResources()
		{
			for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			{
				var path = Path.Combine(dir.FullName, "src", "MiviNor.UI.Droid", "Resources");
				if (Directory.Exists(path)) return path;
			}
			return null;
		}
	}
}
