using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.ES20;
using OpenTK.Platform.Android;
using MiviNor.CommonMobile.Helpers;
using MiviNor.ThreeDCore.Droid;

namespace MiviNor.ThreeDCore
{
	/// <summary>
	/// The 3D viewer: a GL ES 2.0 view that draws the loaded model with ThreeDCore. GL runs on the
	/// UI thread, so LoadStl's uploads happen there too; a model given before the surface exists
	/// is loaded once it does. Frames are drawn only while ShouldRender is true.
	/// </summary>
	public class PaintingView : AndroidGameView
	{
		private const double FramesPerSecond = 30;

		private readonly ViewCore _core;
		private bool _glReady;
		private bool _shouldRender;
		private string _modelFile;

		public PaintingView(Context context) : base(context)
		{
			_core = new ViewCore(this);
		}

		public PaintingView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			_core = new ViewCore(this);
		}

		protected PaintingView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			_core = new ViewCore(this);
		}

		public bool Visible => Visibility == ViewStates.Visible;

		public bool ShouldRender
		{
			get => _shouldRender;
			set
			{
				_shouldRender = value;
				if (!_glReady)
					return;
				if (value)
					Run(FramesPerSecond);
				else
					Stop();
			}
		}

		public Task LoadStl(string fileName)
		{
			_modelFile = fileName;
			return _glReady ? _core.LoadStl(fileName) : Task.CompletedTask;
		}

		public void ClearModel()
		{
			_modelFile = null;
			if (_glReady)
				_core.ClearModel();
		}

		public void Set3DView(CameraAngle angle)
		{
			_core.ResetCameraView(angle);
		}

		/// <summary>
		/// Draws one frame and returns it as a bitmap of the view's size; blank while there is no
		/// GL surface yet.
		/// </summary>
		public Bitmap Capture2DModel()
		{
			int width = Math.Max(1, Width), height = Math.Max(1, Height);
			if (!_glReady)
				return Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);

			MakeCurrent();
			_core.Draw();
			var rgba = new int[width * height];
			GL.ReadPixels(0, 0, width, height, PixelFormat.Rgba, PixelType.UnsignedByte, rgba);

			// GL rows start at the bottom and hold R, G, B, A bytes; the bitmap wants top-down ARGB.
			var argb = new int[rgba.Length];
			for (var y = 0; y < height; y++)
			{
				for (var x = 0; x < width; x++)
				{
					var p = rgba[(height - 1 - y) * width + x];
					argb[y * width + x] = (int)((p & 0xFF00FF00) | ((p & 0xFF) << 16) | ((p >> 16) & 0xFF));
				}
			}
			return Bitmap.CreateBitmap(argb, width, height, Bitmap.Config.Argb8888);
		}

		protected override void CreateFrameBuffer()
		{
			ContextRenderingApi = GLVersion.ES2;
			base.CreateFrameBuffer();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_core.Setup();
			_glReady = true;
			if (_modelFile != null)
				_core.LoadStl(_modelFile).AndDoNothing();
			ShouldRender = _shouldRender;
		}

		protected override void OnUnload(EventArgs e)
		{
			_glReady = false;
			base.OnUnload(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			GL.Viewport(0, 0, Width, Height);
			if (Height > 0)
				_core.Aspect = (float)Width / Height;
		}

		protected override void OnRenderFrame(FrameEventArgs e)
		{
			base.OnRenderFrame(e);
			_core.Draw();
			SwapBuffers();
		}
	}
}

namespace MiviNor.ThreeDCore.Droid
{
	/// <summary>
	/// ThreeDCore for a PaintingView: when the GL programs fail to link, the view stops asking for
	/// frames.
	/// </summary>
	internal class ViewCore : ThreeDCore
	{
		private readonly PaintingView _view;

		public ViewCore(PaintingView view)
		{
			_view = view;
		}

		protected override void StopAnimation()
		{
			_view.ShouldRender = false;
		}
	}
}
