// Stand-in of Xamarin.Android's OpenTK-1.0 Android part (OpenTK.Platform.Android.AndroidGameView and
// the Android.Views.SurfaceView it builds on) for running the app on this machine. There is no GPU
// or EGL here: the view never gets a surface, so OnLoad, OnResize and OnRenderFrame are never
// raised and no GL call is made through it; Run and Stop only record whether frames are wanted.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	public class SurfaceView : View
	{
		public SurfaceView(Context context) : base(context) { }
		public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected SurfaceView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}
}

namespace OpenTK.Graphics
{
	public enum GLVersion { ES1 = 1, ES2 = 2, ES3 = 3 }
}

namespace OpenTK.Platform.Android
{
	public class AndroidGameView : global::Android.Views.SurfaceView
	{
		public AndroidGameView(Context context) : base(context) { }
		public AndroidGameView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected AndroidGameView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public OpenTK.Graphics.GLVersion ContextRenderingApi { get; set; } = OpenTK.Graphics.GLVersion.ES1;
		public bool RenderOnUIThread { get; set; } = true;
		/// <summary>True between Run and Stop.</summary>
		public bool IsRunning { get; private set; }

		protected virtual void CreateFrameBuffer() { }
		protected virtual void OnLoad(EventArgs e) { }
		protected virtual void OnUnload(EventArgs e) { }
		protected virtual void OnResize(EventArgs e) { }
		protected virtual void OnRenderFrame(FrameEventArgs e) { }

		public void Run() => IsRunning = true;
		public void Run(double updatesPerSecond) => IsRunning = true;
		public void Stop() => IsRunning = false;
		public void MakeCurrent() => throw new InvalidOperationException("No GL context on this machine.");
		public void SwapBuffers() => throw new InvalidOperationException("No GL context on this machine.");
	}
}
