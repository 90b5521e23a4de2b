using Android.Graphics;
using Android.Graphics.Drawables;

namespace MiviNor.AndroidViews
{
	/// <summary>
	/// A GradientDrawable whose linear gradient places each color at its own offset (0 to 1 along
	/// the orientation), as a brush with gradient stops does; without offsets it draws as a plain
	/// GradientDrawable.
	/// </summary>
	public class GradientDrawable2 : GradientDrawable
	{
		private readonly Orientation _orientation;
		private readonly int[] _colors;
		private readonly float[] _offsets;
		private readonly Paint _fill = new Paint { AntiAlias = true };
		private Paint _stroke;

		public GradientDrawable2()
		{
		}

		public GradientDrawable2(Orientation orientation, int[] colors, float[] offsets) : base(orientation, colors)
		{
			_orientation = orientation;
			_colors = colors;
			_offsets = offsets;
		}

		public void SetStroke(int width, int color)
		{
			base.SetStroke(width, new Color(color));
			_stroke = new Paint { AntiAlias = true, Color = new Color(color), StrokeWidth = width };
			_stroke.SetStyle(Paint.Style.Stroke);
		}

		public override void Draw(Canvas canvas)
		{
			if (_offsets == null)
			{
				base.Draw(canvas);
				return;
			}

			var r = Bounds;
			float x0 = r.Left, y0 = r.Top, x1 = r.Left, y1 = r.Bottom;
			if (_orientation == Orientation.BottomTop) { y0 = r.Bottom; y1 = r.Top; }
			else if (_orientation == Orientation.LeftRight) { x1 = r.Right; y1 = r.Top; }
			else if (_orientation == Orientation.RightLeft) { x0 = r.Right; y1 = r.Top; }
			else if (_orientation == Orientation.TlBr) { x1 = r.Right; }
			else if (_orientation == Orientation.BrTl) { x0 = r.Right; y0 = r.Bottom; y1 = r.Top; }
			else if (_orientation == Orientation.BlTr) { y0 = r.Bottom; x1 = r.Right; y1 = r.Top; }
			else if (_orientation == Orientation.TrBl) { x0 = r.Right; }

			_fill.SetShader(new LinearGradient(x0, y0, x1, y1, _colors, _offsets, Shader.TileMode.Clamp));
			canvas.DrawRect(r, _fill);
			if (_stroke != null)
			{
				// The stroke is centred on its line, so it is inset by half its width to stay inside.
				var half = _stroke.StrokeWidth / 2;
				canvas.DrawRect(r.Left + half, r.Top + half, r.Right - half, r.Bottom - half, _stroke);
			}
		}
	}
}
