// Stand-in of Xamarin.Android (Mono.Android) for running the app on this machine:
// Android.Graphics, Android.Graphics.Drawables and Android.Animation. There is no screen: a Canvas
// draws nothing, drawables keep their settings, bitmaps keep size and pixels (PNG read/write of
// sizes and pixels only), animators jump to their end values on the UI queue.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Graphics
{
	public struct Color : IEquatable<Color>
	{
		readonly int _argb;
		public Color(int argb) { _argb = argb; }
		public Color(int r, int g, int b) : this(255, r, g, b) { }
		public Color(int r, int g, int b, int a) : this(a, r, g, b, true) { }
		Color(int a, int r, int g, int b, bool _ = false) { _argb = (a & 255) << 24 | (r & 255) << 16 | (g & 255) << 8 | (b & 255); }
		public byte A => (byte)(_argb >> 24);
		public byte R => (byte)(_argb >> 16);
		public byte G => (byte)(_argb >> 8);
		public byte B => (byte)_argb;
		public int ToArgb() => _argb;
		public static Color Argb(int alpha, int red, int green, int blue) => new Color(alpha, red, green, blue, true);
		public static Color Rgb(int red, int green, int blue) => new Color(255, red, green, blue, true);
		public static int GetAlphaComponent(int color) => (color >> 24) & 255;
		public static int GetRedComponent(int color) => (color >> 16) & 255;
		public static int GetGreenComponent(int color) => (color >> 8) & 255;
		public static int GetBlueComponent(int color) => color & 255;

		/// <summary>"#RGB", "#ARGB", "#RRGGBB", "#AARRGGBB" or a colour name.</summary>
		public static Color ParseColor(string colorString)
		{
			if (string.IsNullOrEmpty(colorString)) throw new Java.Lang.IllegalArgumentException("Unknown color");
			if (colorString[0] == '#')
			{
				var h = colorString.Substring(1);
				// #RGB and #ARGB are accepted here by doubling each digit, so #F0A becomes
				// #FF00AA. Android's parseColor takes only 6 or 8 hex digits. A bad hex digit
				// throws .NET's FormatException here, not Android's IllegalArgumentException.
				if (h.Length == 3 || h.Length == 4) h = string.Concat(h.Select(c => new string(c, 2)));
				var v = Convert.ToUInt32(h, 16);
				if (h.Length == 6) v |= 0xff000000;
				else if (h.Length != 8) throw new Java.Lang.IllegalArgumentException("Unknown color");
				return new Color(unchecked((int)v));
			}
			// Only these names are known here; Android also accepts names such as lightgray,
			// darkgray, aqua or navy, which throw here.
			switch (colorString.ToLowerInvariant())
			{
				case "black": return Black; case "white": return White; case "red": return Red; case "green": return Green;
				case "blue": return Blue; case "gray": case "grey": return Gray; case "transparent": return Transparent;
				case "yellow": return Yellow; case "cyan": return Cyan; case "magenta": return Magenta;
			}
			throw new Java.Lang.IllegalArgumentException("Unknown color");
		}

		public static Color Transparent => new Color(0);
		public static Color Black => new Color(unchecked((int)0xff000000));
		public static Color White => new Color(unchecked((int)0xffffffff));
		public static Color Red => new Color(unchecked((int)0xffff0000));
		public static Color Green => new Color(unchecked((int)0xff00ff00));
		public static Color Blue => new Color(unchecked((int)0xff0000ff));
		public static Color Gray => new Color(unchecked((int)0xff888888));
		public static Color DarkGray => new Color(unchecked((int)0xff444444));
		public static Color LightGray => new Color(unchecked((int)0xffcccccc));
		public static Color Yellow => new Color(unchecked((int)0xffffff00));
		public static Color Cyan => new Color(unchecked((int)0xff00ffff));
		public static Color Magenta => new Color(unchecked((int)0xffff00ff));
		public static Color Orange => new Color(unchecked((int)0xffffa500));

		public static implicit operator int(Color c) => c._argb;
		public static bool operator ==(Color a, Color b) => a._argb == b._argb;
		public static bool operator !=(Color a, Color b) => a._argb != b._argb;
		public bool Equals(Color other) => _argb == other._argb;
		public override bool Equals(object obj) => obj is Color c && c._argb == _argb;
		public override int GetHashCode() => _argb;
		public override string ToString() => "#" + ((uint)_argb).ToString("X8");
	}

	public class Rect : Java.Lang.Object
	{
		public int Left, Top, Right, Bottom;
		public Rect() { }
		public Rect(int left, int top, int right, int bottom) { Set(left, top, right, bottom); }
		public Rect(Rect r) { Set(r.Left, r.Top, r.Right, r.Bottom); }
		public void Set(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
		public void Set(Rect r) => Set(r.Left, r.Top, r.Right, r.Bottom);
		public int Width() => Right - Left;
		public int Height() => Bottom - Top;
		public int CenterX() => (Left + Right) / 2;
		public int CenterY() => (Top + Bottom) / 2;
		public bool IsEmpty => Left >= Right || Top >= Bottom;
		public bool Contains(int x, int y) => x >= Left && x < Right && y >= Top && y < Bottom;
		public void Offset(int dx, int dy) { Left += dx; Right += dx; Top += dy; Bottom += dy; }
		public void OffsetTo(int x, int y) => Offset(x - Left, y - Top);
		public void Inset(int dx, int dy) { Left += dx; Right -= dx; Top += dy; Bottom -= dy; }
		public bool Intersect(Rect r)
		{
			if (Left < r.Right && r.Left < Right && Top < r.Bottom && r.Top < Bottom)
			{
				Set(Math.Max(Left, r.Left), Math.Max(Top, r.Top), Math.Min(Right, r.Right), Math.Min(Bottom, r.Bottom));
				return true;
			}
			return false;
		}
		/// <summary>
		/// Unlike Android, an empty r is not skipped and an empty this is not replaced by r. Union
		/// with SetEmpty's 0,0,0,0 stretches the rectangle to the origin.
		/// </summary>
		public void Union(Rect r) => Set(Math.Min(Left, r.Left), Math.Min(Top, r.Top), Math.Max(Right, r.Right), Math.Max(Bottom, r.Bottom));
		public void SetEmpty() => Set(0, 0, 0, 0);
		public override string ToString() => $"Rect({Left}, {Top} - {Right}, {Bottom})";
	}

	public class RectF : Java.Lang.Object
	{
		public float Left, Top, Right, Bottom;
		public RectF() { }
		public RectF(float left, float top, float right, float bottom) { Set(left, top, right, bottom); }
		public RectF(Rect r) { Set(r.Left, r.Top, r.Right, r.Bottom); }
		public void Set(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
		public float Width() => Right - Left;
		public float Height() => Bottom - Top;
		public float CenterX() => (Left + Right) / 2;
		public float CenterY() => (Top + Bottom) / 2;
		public bool Contains(float x, float y) => x >= Left && x < Right && y >= Top && y < Bottom;
		public void Offset(float dx, float dy) { Left += dx; Right += dx; Top += dy; Bottom += dy; }
	}

	public class Point : Java.Lang.Object
	{
		public int X, Y;
		public Point() { }
		public Point(int x, int y) { X = x; Y = y; }
		public void Set(int x, int y) { X = x; Y = y; }
	}

	public class PointF : Java.Lang.Object
	{
		public float X, Y;
		public PointF() { }
		public PointF(float x, float y) { X = x; Y = y; }
		public void Set(float x, float y) { X = x; Y = y; }
		public float Length() => (float)Math.Sqrt(X * X + Y * Y);
	}

	public class Path : Java.Lang.Object
	{
		readonly List<(char op, float x, float y)> _ops = new List<(char, float, float)>();
		public void MoveTo(float x, float y) => _ops.Add(('M', x, y));
		public void LineTo(float x, float y) => _ops.Add(('L', x, y));
		public void RLineTo(float dx, float dy) => _ops.Add(('l', dx, dy));
		public void RMoveTo(float dx, float dy) => _ops.Add(('m', dx, dy));
		public void QuadTo(float x1, float y1, float x2, float y2) { _ops.Add(('Q', x1, y1)); _ops.Add(('q', x2, y2)); }
		public void Close() => _ops.Add(('Z', 0, 0));
		public void Reset() => _ops.Clear();
		public void Rewind() => _ops.Clear();
		public bool IsEmpty => _ops.Count == 0;
		public void AddRect(float left, float top, float right, float bottom, Direction dir) { MoveTo(left, top); LineTo(right, top); LineTo(right, bottom); LineTo(left, bottom); Close(); }
		/// <summary>
		/// Only a start point and a close are recorded, not a circle contour as on Android; dir is
		/// ignored here and in AddRect.
		/// </summary>
		public void AddCircle(float x, float y, float radius, Direction dir) { MoveTo(x - radius, y); Close(); }
		public enum Direction { Cw = 0, Ccw = 1 }
	}

	public class Matrix : Java.Lang.Object
	{
		public float[] Values = { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
		public void Reset() => Values = new float[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
		/// <summary>
		/// Rotation is only summed and Values stays unchanged, and PreRotate adds in the same way;
		/// Android multiplies the matrix in the given order. Of the code shown, only CreateBitmap
		/// reads Rotation.
		/// </summary>
		public bool PostRotate(float degrees) { Rotation += degrees; return true; }
		public bool PreRotate(float degrees) => PostRotate(degrees);
		/// <summary>
		/// Only the two diagonal entries are scaled; Android's postScale also scales the
		/// translation. SetScale and SetTranslate overwrite only their own entries, where Android
		/// resets the whole matrix first.
		/// </summary>
		public bool PostScale(float sx, float sy) { Values[0] *= sx; Values[4] *= sy; return true; }
		public void SetScale(float sx, float sy) { Values[0] = sx; Values[4] = sy; }
		public bool PostTranslate(float dx, float dy) { Values[2] += dx; Values[5] += dy; return true; }
		public void SetTranslate(float dx, float dy) { Values[2] = dx; Values[5] = dy; }
		public float Rotation { get; private set; }
		public void GetValues(float[] values) => Array.Copy(Values, values, 9);
	}

	public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

	public class Typeface : Java.Lang.Object
	{
		Typeface(string family, TypefaceStyle style) { Family = family; Style = style; }
		public string Family { get; }
		public TypefaceStyle Style { get; }
		public bool IsBold => (Style & TypefaceStyle.Bold) != 0;
		public bool IsItalic => (Style & TypefaceStyle.Italic) != 0;
		public static Typeface Default { get; } = new Typeface("sans-serif", TypefaceStyle.Normal);
		public static Typeface DefaultBold { get; } = new Typeface("sans-serif", TypefaceStyle.Bold);
		public static Typeface SansSerif => Default;
		public static Typeface Serif { get; } = new Typeface("serif", TypefaceStyle.Normal);
		public static Typeface Monospace { get; } = new Typeface("monospace", TypefaceStyle.Normal);
		public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface(family?.Family ?? "sans-serif", style);
		public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface(familyName, style);
		public static Typeface DefaultFromStyle(TypefaceStyle style) => new Typeface("sans-serif", style);
		/// <summary>
		/// The asset is never opened: any path gives a typeface named after the file, where Android
		/// throws for a missing asset.
		/// </summary>
		public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => new Typeface(System.IO.Path.GetFileNameWithoutExtension(path), TypefaceStyle.Normal);
	}

	[Flags]
	public enum PaintFlags { AntiAlias = 1, FilterBitmap = 2, Dither = 4, UnderlineText = 8, StrikeThruText = 16, FakeBoldText = 32, LinearText = 64, SubpixelText = 128 }

	public class Paint : Java.Lang.Object
	{
		public enum Style { Fill = 0, Stroke = 1, FillAndStroke = 2 }
		public enum Cap { Butt = 0, Round = 1, Square = 2 }
		public enum Join { Miter = 0, Round = 1, Bevel = 2 }
		public enum Align { Left = 0, Center = 1, Right = 2 }

		public Paint() { }
		public Paint(PaintFlags flags) { Flags = flags; }
		/// <summary>
		/// Only flags, colour, stroke width and text size are copied. Typeface, style, cap, join,
		/// align, shader and filter return to their defaults, where Android copies every setting.
		/// </summary>
		public Paint(Paint paint) { Flags = paint.Flags; Color = paint.Color; StrokeWidth = paint.StrokeWidth; TextSize = paint.TextSize; }
		public PaintFlags Flags { get; set; }
		public Color Color { get; set; } = Color.Black;
		public float StrokeWidth { get; set; }
		public float TextSize { get; set; } = 12f;
		public int Alpha { get => Color.A; set => Color = Color.Argb(value, Color.R, Color.G, Color.B); }
		public bool AntiAlias { get => (Flags & PaintFlags.AntiAlias) != 0; set => Flags = value ? Flags | PaintFlags.AntiAlias : Flags & ~PaintFlags.AntiAlias; }
		public bool UnderlineText { get => (Flags & PaintFlags.UnderlineText) != 0; set => Flags = value ? Flags | PaintFlags.UnderlineText : Flags & ~PaintFlags.UnderlineText; }
		/// <summary>
		/// Kept apart from Flags, so setting it leaves PaintFlags.FakeBoldText unchanged; on
		/// Android the property and the flag are the same bit.
		/// </summary>
		public bool FakeBoldText { get; set; }
		public Typeface Typeface { get; private set; } = Typeface.Default;
		public Typeface SetTypeface(Typeface typeface) => Typeface = typeface;
		public Style GetStyle() => _style;
		Style _style;
		public void SetStyle(Style style) => _style = style;
		public Cap StrokeCap { get; set; }
		public Join StrokeJoin { get; set; }
		public Align TextAlign { get; set; }
		public ColorFilter ColorFilter { get; private set; }
		public ColorFilter SetColorFilter(ColorFilter filter) => ColorFilter = filter;
		public Shader Shader { get; private set; }
		public Shader SetShader(Shader shader) => Shader = shader;
		public void SetARGB(int a, int r, int g, int b) => Color = Color.Argb(a, r, g, b);
		public void SetShadowLayer(float radius, float dx, float dy, Color shadowColor) { }
		/// <summary>Text width estimated from the text size (no fonts on this machine).</summary>
		public float MeasureText(string text) => (text?.Length ?? 0) * TextSize * 0.55f;
		public void GetTextBounds(string text, int start, int end, Rect bounds) => bounds.Set(0, (int)-TextSize, (int)MeasureText(text.Substring(start, end - start)), (int)(TextSize * 0.2f));
		public float Ascent() => -TextSize * 0.9f;
		public float Descent() => TextSize * 0.25f;
	}

	public class ColorFilter : Java.Lang.Object { }
	public class PorterDuff : Java.Lang.Object
	{
		public enum Mode { Clear = 0, Src = 1, Dst = 2, SrcOver = 3, DstOver = 4, SrcIn = 5, DstIn = 6, SrcOut = 7, DstOut = 8, SrcAtop = 9, DstAtop = 10, Xor = 11, Darken = 16, Lighten = 17, Multiply = 13, Screen = 14, Add = 12, Overlay = 15 }
	}

	/// <summary>Drawing surface with no pixels behind it: draw calls change nothing.</summary>
	public class Canvas : Java.Lang.Object
	{
		readonly Stack<int> _saves = new Stack<int>();
		public Canvas() { }
		public Canvas(Bitmap bitmap) { Width = bitmap.Width; Height = bitmap.Height; }
		public int Width { get; }
		public int Height { get; }
		public int Save() { _saves.Push(_saves.Count); return _saves.Count; }
		/// <summary>
		/// A restore with no save left is silently ignored here; Android throws
		/// IllegalStateException on that underflow.
		/// </summary>
		public void Restore() { if (_saves.Count > 0) _saves.Pop(); }
		public void RestoreToCount(int saveCount) { while (_saves.Count >= saveCount && _saves.Count > 0) _saves.Pop(); }
		public void Translate(float dx, float dy) { }
		public void Scale(float sx, float sy) { }
		public void Rotate(float degrees) { }
		/// <summary>
		/// Every clip returns true and clips nothing; Android returns false when the clip becomes
		/// empty.
		/// </summary>
		public bool ClipRect(Rect rect) => true;
		public bool ClipRect(RectF rect) => true;
		public bool ClipRect(float left, float top, float right, float bottom) => true;
		public bool ClipRect(int left, int top, int right, int bottom) => true;
		public bool ClipPath(Path path) => true;
		public bool GetClipBounds(Rect bounds) { bounds.Set(0, 0, Width, Height); return true; }
		public void DrawColor(Color color) { }
		public void DrawColor(Color color, PorterDuff.Mode mode) { }
		public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) { }
		public void DrawLines(float[] pts, Paint paint) { }
		public void DrawRect(Rect r, Paint paint) { }
		public void DrawRect(RectF r, Paint paint) { }
		public void DrawRect(float left, float top, float right, float bottom, Paint paint) { }
		public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint) { }
		public void DrawCircle(float cx, float cy, float radius, Paint paint) { }
		public void DrawOval(RectF oval, Paint paint) { }
		public void DrawArc(RectF oval, float startAngle, float sweepAngle, bool useCenter, Paint paint) { }
		public void DrawPath(Path path, Paint paint) { }
		public void DrawText(string text, float x, float y, Paint paint) { }
		public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) { }
		public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint) { }
		public void DrawBitmap(Bitmap bitmap, Rect src, RectF dst, Paint paint) { }
		public void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint paint) { }
		public void DrawPaint(Paint paint) { }
	}

	/// <summary>Pixels in memory (ARGB); PNG files are read for their size and written with the pixels.</summary>
	public sealed class Bitmap : Java.Lang.Object
	{
		public enum CompressFormat { Jpeg = 0, Png = 1, Webp = 2 }
		public enum Config { Alpha8 = 1, Rgb565 = 3, Argb4444 = 4, Argb8888 = 5 }

		int[] _pixels;
		Bitmap(int w, int h, Config config) { Width = w; Height = h; BitmapConfig = config; _pixels = new int[w * h]; }
		public int Width { get; private set; }
		public int Height { get; private set; }
		public Config BitmapConfig { get; }
		/// <summary>
		/// Every config is stored as four bytes a pixel and HasAlpha is always true, so an Rgb565
		/// bitmap reports twice the byte count Android gives it.
		/// </summary>
		public int ByteCount => Width * Height * 4;
		public int RowBytes => Width * 4;
		public bool IsRecycled { get; private set; }
		public bool HasAlpha => true;
		public int Density { get; set; } = 160;

		public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height, config);
		public static Bitmap CreateBitmap(int[] colors, int width, int height, Config config) { var r = new Bitmap(width, height, config); Array.Copy(colors, r._pixels, width * height); return r; }
		public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
		{
			// Only a rotation of 90 or 270 degrees is honoured, and both turn the pixels
			// clockwise; Android turns 270 the other way. It also applies 180, scale and
			// translation, which are ignored here.
			var rotate = m != null && ((int)Math.Round(m.Rotation) % 180 + 180) % 180 == 90;
			var r = new Bitmap(rotate ? height : width, rotate ? width : height, source.BitmapConfig);
			if (!rotate) for (int j = 0; j < height; j++) Array.Copy(source._pixels, (y + j) * source.Width + x, r._pixels, j * width, width);
			else for (int j = 0; j < height; j++) for (int i = 0; i < width; i++) r._pixels[i * r.Width + (r.Width - 1 - j)] = source._pixels[(y + j) * source.Width + x + i];
			return r;
		}
		public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
		{
			var r = new Bitmap(dstWidth, dstHeight, src.BitmapConfig);
			for (int j = 0; j < dstHeight; j++) for (int i = 0; i < dstWidth; i++) r._pixels[j * dstWidth + i] = src._pixels[(j * src.Height / dstHeight) * src.Width + i * src.Width / dstWidth];
			return r;
		}
		/// <summary>
		/// There is no bounds check. An x past Width reads the next row, and only an index past the
		/// array throws IndexOutOfRangeException; Android throws IllegalArgumentException.
		/// </summary>
		public int GetPixel(int x, int y) => _pixels[y * Width + x];
		public void SetPixel(int x, int y, Color color) => _pixels[y * Width + x] = color;
		public void EraseColor(Color c) { for (int i = 0; i < _pixels.Length; i++) _pixels[i] = c; }
		public void Recycle() { IsRecycled = true; _pixels = new int[0]; }

		/// <summary>Writes the pixels as PNG, or as JPEG of that quality (LibJpeg.NET); a WEBP encoder is not on this machine.</summary>
		public bool Compress(CompressFormat format, int quality, Stream stream)
		{
			if (format == CompressFormat.Jpeg)
			{
				var rows = Enumerable.Range(0, Height).Select(y => new BitMiracle.LibJpeg.SampleRow(Enumerable.Range(0, Width)
					.SelectMany(x => new[] { (byte)(_pixels[y * Width + x] >> 16), (byte)(_pixels[y * Width + x] >> 8), (byte)_pixels[y * Width + x] }).ToArray(), Width, 8, 3)).ToArray();
				using (var jpeg = new BitMiracle.LibJpeg.JpegImage(rows, BitMiracle.LibJpeg.Colorspace.RGB))
					jpeg.WriteJpeg(stream, new BitMiracle.LibJpeg.CompressionParameters { Quality = quality });
				return true;
			}
			// WEBP throws here, where Android encodes it.
			if (format != CompressFormat.Png) throw new NotSupportedException("Only PNG and JPEG encoding are available on this machine");
			using (var ms = new MemoryStream())
			{
				using (var z = new System.IO.Compression.ZLibStream(ms, System.IO.Compression.CompressionLevel.Optimal, true))
					for (int y = 0; y < Height; y++)
					{
						z.WriteByte(0);
						for (int x = 0; x < Width; x++) { var p = _pixels[y * Width + x]; z.WriteByte((byte)(p >> 16)); z.WriteByte((byte)(p >> 8)); z.WriteByte((byte)p); z.WriteByte((byte)(p >> 24)); }
					}
				stream.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
				var ihdr = new byte[13];
				BE(ihdr, 0, Width); BE(ihdr, 4, Height); ihdr[8] = 8; ihdr[9] = 6;
				Chunk(stream, "IHDR", ihdr);
				Chunk(stream, "IDAT", ms.ToArray());
				Chunk(stream, "IEND", new byte[0]);
			}
			return true;
		}
		public Task<bool> CompressAsync(CompressFormat format, int quality, Stream stream) => Task.FromResult(Compress(format, quality, stream));

		static void BE(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var len = new byte[4]; BE(len, 0, data.Length); s.Write(len, 0, 4);
			var t = System.Text.Encoding.ASCII.GetBytes(type);
			s.Write(t, 0, 4); s.Write(data, 0, data.Length);
			uint crc = 0xffffffff;
			foreach (var b in t.Concat(data)) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1; }
			var c = new byte[4]; BE(c, 0, (int)~crc); s.Write(c, 0, 4);
		}

		internal static (int w, int h) ReadSize(Stream s)
		{
			var head = new byte[26];
			var n = s.Read(head, 0, head.Length);
			if (n >= 24 && head[0] == 137 && head[1] == 80) return (head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19], head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23]);
			if (n >= 2 && head[0] == 0xff && head[1] == 0xd8)
			{
				s.Position = 2;
				while (true)
				{
					int m1 = s.ReadByte(), marker = s.ReadByte();
					if (m1 != 0xff || marker < 0) break;
					int len = s.ReadByte() << 8 | s.ReadByte();
					if (marker >= 0xc0 && marker <= 0xc3)
					{
						s.ReadByte();
						int h = s.ReadByte() << 8 | s.ReadByte(), w = s.ReadByte() << 8 | s.ReadByte();
						return (w, h);
					}
					s.Position += len - 2;
				}
			}
			return (-1, -1);
		}
	}

	public static class BitmapFactory
	{
		public class Options : Java.Lang.Object
		{
			public bool InJustDecodeBounds;
			public int InSampleSize = 1;
			public int OutWidth, OutHeight;
			public string OutMimeType;
			public Bitmap.Config InPreferredConfig = Bitmap.Config.Argb8888;
			public bool InPurgeable, InInputShareable, InScaled;
			public int InDensity, InTargetDensity;
		}

		/// <summary>Reads the image size from the file (PNG or JPEG); the pixels are not decoded on this machine.</summary>
		public static Bitmap DecodeFile(string pathName, Options opts)
		{
			if (!File.Exists(pathName)) return null;
			using (var s = File.OpenRead(pathName)) return Decode(s, opts);
		}
		public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);
		public static Bitmap DecodeStream(Stream s) => Decode(s, null);
		public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => Decode(new MemoryStream(data, offset, length), null);
		/// <summary>
		/// Always null here; Android decodes the resource.
		/// </summary>
		public static Bitmap DecodeResource(Resources res, int id) => null;

		static Bitmap Decode(Stream s, Options opts)
		{
			var (w, h) = Bitmap.ReadSize(s);
			if (w < 0) return null;
			// Any sample size is used as given, so 3 divides by 3; Android rounds it down to a
			// power of two.
			var sample = Math.Max(1, opts?.InSampleSize ?? 1);
			if (opts != null) { opts.OutWidth = w / sample; opts.OutHeight = h / sample; }
			if (opts?.InJustDecodeBounds == true) return null;
			return Bitmap.CreateBitmap(Math.Max(1, w / sample), Math.Max(1, h / sample), Bitmap.Config.Argb8888);
		}
	}

	public class Shader : Java.Lang.Object { public enum TileMode { Clamp = 0, Repeat = 1, Mirror = 2 } }

	public class LinearGradient : Shader
	{
		public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, TileMode tile)
		{
			X0 = x0; Y0 = y0; X1 = x1; Y1 = y1; Colors = colors; Positions = positions; Tile = tile;
		}
		public float X0 { get; } public float Y0 { get; } public float X1 { get; } public float Y1 { get; }
		public int[] Colors { get; } public float[] Positions { get; } public TileMode Tile { get; }
	}
}

namespace Android.Graphics.Drawables
{
	public abstract class Drawable : Java.Lang.Object
	{
		public interface ICallback : IJavaObject
		{
			void InvalidateDrawable(Drawable who);
			void ScheduleDrawable(Drawable who, Java.Lang.IRunnable what, long when);
			void UnscheduleDrawable(Drawable who, Java.Lang.IRunnable what);
		}
		public abstract class ConstantState : Java.Lang.Object
		{
			public abstract Drawable NewDrawable();
			public virtual Drawable NewDrawable(Resources res) => NewDrawable();
		}
		sealed class State : ConstantState
		{
			readonly Drawable _d;
			public State(Drawable d) { _d = d; }
			/// <summary>
			/// The copy is shallow and shares the original's Bounds Rect.
			/// </summary>
			public override Drawable NewDrawable() => (Drawable)_d.MemberwiseClone();
		}

		protected Drawable() { }
		protected Drawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		Rect _bounds = new Rect();
		public Rect Bounds { get => _bounds; set => _bounds = value; }
		/// <summary>
		/// A new Rect replaces the old one, so a Rect taken earlier from Bounds no longer follows;
		/// Android updates its bounds object in place.
		/// </summary>
		public void SetBounds(int left, int top, int right, int bottom) => _bounds = new Rect(left, top, right, bottom);
		public void SetBounds(Rect bounds) => _bounds = new Rect(bounds);
		public virtual int IntrinsicWidth => -1;
		public virtual int IntrinsicHeight => -1;
		public virtual int MinimumWidth => Math.Max(0, IntrinsicWidth);
		public virtual int MinimumHeight => Math.Max(0, IntrinsicHeight);
		public virtual int Alpha { get; set; } = 255;
		public virtual void SetAlpha(int alpha) => Alpha = alpha;
		public virtual int Opacity => -3;
		public ICallback Callback { get; set; }
		public void SetCallback(ICallback cb) => Callback = cb;
		public int[] GetState() => _state;
		int[] _state = new int[0];
		/// <summary>
		/// OnStateChange runs even for an equal state set; Android skips the call and returns false
		/// when the set is unchanged.
		/// </summary>
		public virtual bool SetState(int[] stateSet) { _state = stateSet; return OnStateChange(stateSet); }
		protected virtual bool OnStateChange(int[] state) => false;
		public virtual bool IsStateful => false;
		public virtual Drawable Current => this;
		/// <summary>
		/// Android's base class returns null here; this returns a state that clones the drawable.
		/// </summary>
		public virtual ConstantState GetConstantState() => new State(this);
		public virtual Drawable Mutate() => this;
		public virtual void Draw(Canvas canvas) { }
		public virtual void SetColorFilter(ColorFilter colorFilter) { }
		public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
		public void ClearColorFilter() { }
		public void SetTint(int tintColor) { }
		public void SetTintList(ColorStateList tint) { }
		public virtual bool SetVisible(bool visible, bool restart) => false;
		public void InvalidateSelf() => Callback?.InvalidateDrawable(this);
		public bool GetPadding(Rect padding) { padding.SetEmpty(); return false; }
		/// <summary>
		/// The file is not decoded: the drawable has no bitmap, so its intrinsic size is -1.
		/// </summary>
		public static Drawable CreateFromPath(string pathName) => System.IO.File.Exists(pathName) ? new BitmapDrawable { ResourceName = pathName } : null;
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable() { }
		public ColorDrawable(Color color) { Color = color; }
		public Color Color { get; set; }
		public override string ToString() => "ColorDrawable(" + Color + ")";
	}

	/// <summary>An image: a bitmap, or a named resource whose pixels are not loaded (its bitmap a blank pixel, the app's drawables being placeholders).</summary>
	public class BitmapDrawable : Drawable
	{
		readonly Bitmap _bitmap;
		Bitmap _placeholder;
		public BitmapDrawable() { }
		public BitmapDrawable(Bitmap bitmap) { _bitmap = bitmap; }
		public BitmapDrawable(Resources res, Bitmap bitmap) { _bitmap = bitmap; }
		public BitmapDrawable(Resources res, string filepath) { ResourceName = filepath; }
		public Bitmap Bitmap => _bitmap ?? (ResourceName == null ? null : _placeholder ??= Bitmap.CreateBitmap(1, 1, Bitmap.Config.Argb8888));
		public string ResourceName { get; set; }
		public int ResourceId { get; set; }
		public override int IntrinsicWidth => _bitmap?.Width ?? -1;
		public override int IntrinsicHeight => _bitmap?.Height ?? -1;
		public Shader.TileMode TileModeX { get; set; }
		public Shader.TileMode TileModeY { get; set; }
		public Android.Views.GravityFlags Gravity { get; set; }
		public void SetTargetDensity(int density) { }
		public void SetTargetDensity(Android.Util.DisplayMetrics metrics) { }
		public void SetAntiAlias(bool aa) { }
		public override string ToString() => "BitmapDrawable(" + (ResourceName ?? (_bitmap != null ? _bitmap.Width + "x" + _bitmap.Height : "")) + ")";
	}


	public class GradientDrawable : Drawable
	{
		public enum Orientation { TopBottom = 0, TrBl = 1, RightLeft = 2, BrTl = 3, BottomTop = 4, BlTr = 5, LeftRight = 6, TlBr = 7 }
		public const int Rectangle = 0, Oval = 1, Line = 2, Ring = 3;
		public GradientDrawable() { }
		public GradientDrawable(Orientation orientation, int[] colors) { GradientOrientation = orientation; Colors = colors; }
		protected GradientDrawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public Orientation GradientOrientation { get; set; }
		public int[] Colors { get; private set; }
		public Color? SolidColor { get; private set; }
		public float CornerRadius { get; private set; }
		public float[] CornerRadii { get; private set; }
		public int StrokeWidth { get; private set; }
		public Color StrokeColor { get; private set; }
		public int Shape { get; private set; }
		public void SetColor(int argb) => SolidColor = new Color(argb);
		public void SetColor(Color color) => SolidColor = color;
		public void SetColor(ColorStateList colors) => SolidColor = new Color(colors.DefaultColor);
		public void SetColors(int[] colors) => Colors = colors;
		public void SetCornerRadius(float radius) => CornerRadius = radius;
		public void SetCornerRadii(float[] radii) => CornerRadii = radii;
		public void SetStroke(int width, Color color) { StrokeWidth = width; StrokeColor = color; }
		/// <summary>
		/// The dash pattern is ignored, and SetGradientType and SetSize below store nothing.
		/// </summary>
		public void SetStroke(int width, Color color, float dashWidth, float dashGap) => SetStroke(width, color);
		public void SetShape(int shape) => Shape = shape;
		public void SetGradientType(int type) { }
		public void SetSize(int width, int height) { }
		public void SetOrientation(Orientation orientation) => GradientOrientation = orientation;
	}

	public class StateListDrawable : Drawable
	{
		readonly List<(int[] states, Drawable drawable)> _items = new List<(int[], Drawable)>();
		public StateListDrawable() { }
		public void AddState(int[] stateSet, Drawable drawable) => _items.Add((stateSet, drawable));
		public override bool IsStateful => true;
		/// <summary>The first item whose states all match the current state.</summary>
		public override Drawable Current
		{
			get
			{
				var s = GetState();
				foreach (var (states, d) in _items)
					if (states.All(x => x > 0 ? s.Contains(x) : !s.Contains(-x))) return d;
				return null;
			}
		}
	}

	public class LayerDrawable : Drawable
	{
		readonly Drawable[] _layers;
		public LayerDrawable(Drawable[] layers) { _layers = layers; }
		public int NumberOfLayers => _layers.Length;
		public Drawable GetDrawable(int index) => _layers[index];
		/// <summary>
		/// Layer ids are not kept, so no layer is ever found.
		/// </summary>
		public Drawable FindDrawableByLayerId(int id) => null;
	}

	public class TransitionDrawable : LayerDrawable
	{
		public TransitionDrawable(Drawable[] layers) : base(layers) { }
		/// <summary>Which layer shows: 0 before StartTransition, 1 after.</summary>
		public int ShownLayer { get; private set; }
		public bool CrossFadeEnabled { get; set; }
		/// <summary>
		/// The duration is ignored and the second layer shows at once.
		/// </summary>
		public void StartTransition(int durationMillis) => ShownLayer = 1;
		public void ReverseTransition(int duration) => ShownLayer = 1 - ShownLayer;
		public void ResetTransition() => ShownLayer = 0;
	}

}

namespace Android.Animation
{
	public interface ITimeInterpolator : IJavaObject { float GetInterpolation(float input); }

	public abstract class Animator : Java.Lang.Object
	{
		public interface IAnimatorListener : IJavaObject
		{
			void OnAnimationStart(Animator animation);
			void OnAnimationEnd(Animator animation);
			void OnAnimationCancel(Animator animation);
			void OnAnimationRepeat(Animator animation);
		}
		public class AnimationEndEventArgs : EventArgs { public AnimationEndEventArgs(Animator a) { Animation = a; } public Animator Animation { get; } }
		public class AnimationStartEventArgs : EventArgs { public AnimationStartEventArgs(Animator a) { Animation = a; } public Animator Animation { get; } }
		public class AnimationCancelEventArgs : EventArgs { public AnimationCancelEventArgs(Animator a) { Animation = a; } public Animator Animation { get; } }

		readonly List<IAnimatorListener> _listeners = new List<IAnimatorListener>();
		bool _cancelled;
		public event EventHandler<AnimationStartEventArgs> AnimationStart;
		public event EventHandler<AnimationEndEventArgs> AnimationEnd;
		public event EventHandler<AnimationCancelEventArgs> AnimationCancel;
		public virtual long Duration { get; set; } = 300;
		public long StartDelay { get; set; }
		public ITimeInterpolator Interpolator { get; set; }
		public bool IsRunning { get; private set; }
		public bool IsStarted => IsRunning;
		public void AddListener(IAnimatorListener l) => _listeners.Add(l);
		public void RemoveListener(IAnimatorListener l) => _listeners.Remove(l);
		public void RemoveAllListeners() => _listeners.Clear();
		public virtual Animator SetDuration(long duration) { Duration = duration; return this; }
		public void SetInterpolator(ITimeInterpolator value) => Interpolator = value;
		public void SetTarget(Java.Lang.Object target) { }

		/// <summary>Starts now; the end values are applied when the UI queue reaches the end time.</summary>
		public virtual void Start()
		{
			IsRunning = true;
			_cancelled = false;
			foreach (var l in _listeners.ToList()) l.OnAnimationStart(this);
			AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
			// No intermediate frames are produced and Interpolator is never applied. The end
			// values come in one step after StartDelay plus Duration.
			StandInDevice.Post(() => { if (!_cancelled && IsRunning) End(); }, StartDelay + Duration);
		}
		public virtual void End()
		{
			// End on an animator that is not running does nothing here; Android starts it and
			// applies its end values.
			if (!IsRunning) return;
			ApplyEnd();
			IsRunning = false;
			foreach (var l in _listeners.ToList()) l.OnAnimationEnd(this);
			AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
		}
		public virtual void Cancel()
		{
			if (!IsRunning) return;
			_cancelled = true;
			foreach (var l in _listeners.ToList()) l.OnAnimationCancel(this);
			AnimationCancel?.Invoke(this, new AnimationCancelEventArgs(this));
			// Through End, a cancelled animator still jumps to its end values; Android leaves them
			// where the animation stopped.
			End();
		}
		internal virtual void ApplyEnd() { }
	}

	public class ValueAnimator : Animator
	{
		public class AnimatorUpdateEventArgs : EventArgs { public AnimatorUpdateEventArgs(ValueAnimator a) { Animation = a; } public ValueAnimator Animation { get; } }
		public interface IAnimatorUpdateListener : IJavaObject { void OnAnimationUpdate(ValueAnimator animation); }
		protected float[] Values;
		float _current;
		readonly List<IAnimatorUpdateListener> _updates = new List<IAnimatorUpdateListener>();
		public event EventHandler<AnimatorUpdateEventArgs> Update;
		public static ValueAnimator OfFloat(params float[] values) => new ValueAnimator { Values = values, _current = values.FirstOrDefault() };
		public static ValueAnimator OfInt(params int[] values) => OfFloat(values.Select(v => (float)v).ToArray());
		public Java.Lang.Object AnimatedValue => new FloatValue(_current);
		/// <summary>
		/// Before Start this gives 1, where Android gives 0.
		/// </summary>
		public float AnimatedFraction => IsRunning ? 0f : 1f;
		public void AddUpdateListener(IAnimatorUpdateListener l) => _updates.Add(l);
		public new ValueAnimator SetDuration(long duration) { Duration = duration; return this; }
		internal override void ApplyEnd()
		{
			if (Values == null || Values.Length == 0) return;
			_current = Values[Values.Length - 1];
			SetValue(_current);
			foreach (var l in _updates.ToList()) l.OnAnimationUpdate(this);
			Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
		}
		internal virtual void SetValue(float v) { }

		sealed class FloatValue : Java.Lang.Number
		{
			readonly float _v;
			public FloatValue(float v) { _v = v; }
			public override int IntValue() => (int)_v;
			public override long LongValue() => (long)_v;
			public override double DoubleValue() => _v;
			public override string ToString() => _v.ToString(System.Globalization.CultureInfo.InvariantCulture);
			public static implicit operator float(FloatValue f) => f._v;
		}
	}

	/// <summary>Animates a named property of a view (X, Y, ScaleX, Alpha ...) by setting it at the end.</summary>
	public sealed class ObjectAnimator : ValueAnimator
	{
		Java.Lang.Object _target;
		string _property;
		public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values) => new ObjectAnimator { _target = target, _property = propertyName, Values = values };
		public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values) => OfFloat(target, propertyName, values.Select(v => (float)v).ToArray());
		public string PropertyName => _property;
		public Java.Lang.Object Target => _target;
		internal override void SetValue(float v)
		{
			if (_target is Android.Views.View view)
				switch (_property.ToLowerInvariant())
				{
					case "x": view.SetX(v); return;
					case "y": view.SetY(v); return;
					case "translationx": view.TranslationX = v; return;
					case "translationy": view.TranslationY = v; return;
					case "scalex": view.ScaleX = v; return;
					case "scaley": view.ScaleY = v; return;
					case "alpha": view.Alpha = v; return;
					case "rotation": view.Rotation = v; return;
				}
			var p = _target?.GetType().GetProperty(_property, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
			if (p != null && p.CanWrite) p.SetValue(_target, Convert.ChangeType(v, p.PropertyType));
		}
	}

	public sealed class AnimatorSet : Animator
	{
		readonly List<Animator> _children = new List<Animator>();
		public sealed class Builder : Java.Lang.Object
		{
			readonly AnimatorSet _set;
			internal Builder(AnimatorSet set) { _set = set; }
			public Builder With(Animator anim) { _set._children.Add(anim); return this; }
			/// <summary>
			/// Before, After and PlaySequentially only add to the list, so every child ends at the
			/// same moment. Android runs them in order.
			/// </summary>
			public Builder Before(Animator anim) { _set._children.Add(anim); return this; }
			public Builder After(Animator anim) { _set._children.Add(anim); return this; }
		}
		public Builder Play(Animator anim) { _children.Add(anim); return new Builder(this); }
		public void PlayTogether(params Animator[] items) => _children.AddRange(items);
		public void PlaySequentially(params Animator[] items) => _children.AddRange(items);
		public IList<Animator> ChildAnimations => _children;
		public override Animator SetDuration(long duration) { foreach (var c in _children) c.SetDuration(duration); Duration = duration; return this; }
		public override void Start() { foreach (var c in _children) { if (Interpolator != null) c.Interpolator = Interpolator; } base.Start(); }
		/// <summary>
		/// Children get only their end values. Their own listeners and events never fire here, and
		/// their IsRunning stays false.
		/// </summary>
		internal override void ApplyEnd() { foreach (var c in _children) c.ApplyEnd(); }
	}

}
