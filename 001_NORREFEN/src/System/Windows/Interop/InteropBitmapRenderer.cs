/*
 * Draws into a CPU-side int buffer of 0xAARRGGBB pixels and publishes it through a WPF
 * InteropBitmap backed by a shared memory section. Resize creates the section, a view mapped onto
 * it, the bitmap built from it, and a zeroed buffer. Drawing calls (Clear, DrawPixel, DrawLine,
 * FillRectangle, FillEllipse, DrawNumberOne/Two) only change the buffer. Draw then copies it into
 * the mapped view and invalidates the bitmap so WPF re-reads it. Every public drawing overload
 * rounds its arguments, converts the Color with ToArgb, and ends in a private *Base method that
 * writes pixels through DrawPixelBase.
 */
namespace System.Windows.Interop
{
	public class InteropBitmapRenderer : System.IDisposable
	{
		/// <summary>
		/// Bgr32 uses four bytes per pixel and ignores the top byte, so the alpha that ToArgb
		/// stores in bits 24–31 never shows on screen.
		/// </summary>
		protected static readonly System.Windows.Media.PixelFormat DefaultPixelFormat = System.Windows.Media.PixelFormats.Bgr32;

		/// <summary>
		/// 32 / 8 = 4 bytes per pixel, used for the stride and the section size.
		/// </summary>
		protected static readonly int DefaultBytesPerPixel = InteropBitmapRenderer.DefaultPixelFormat.BitsPerPixel / 8;

		/// <summary>
		/// Handle of the memory section; Dispose tests it against zero to decide whether there is
		/// anything to release.
		/// </summary>
		private System.IntPtr FilePointer;

		/// <summary>
		/// One int per pixel in row-major order (index = Width * y + x); Draw copies it into the
		/// mapped view.
		/// </summary>
		private int[] DrawPointerBuffer;

		/// <summary>
		/// x, y and the long fields below are scratch state for FillEllipseBase, kept on the
		/// instance so FillEllipseIncrementX/Y can advance them.
		/// </summary>
		private int x;

		private int y;

		/// <summary>
		/// Ellipse error term; dxt/dyt are its per-step changes and d2xt/d2yt the constant changes
		/// of those.
		/// </summary>
		private long t;

		private long dxt;

		private long dyt;

		private long d2xt;

		private long d2yt;

		private System.IntPtr mBitmapPointer;

		private System.Windows.Interop.InteropBitmap mBitmap;

		private int mWidth;

		private int mHeight;

		private int mSize;

		/// <summary>
		/// Bytes per row: Width * 4 with no padding, e.g. 100 pixels gives 400.
		/// </summary>
		private int mStride;

		protected System.IntPtr BitmapPointer => this.mBitmapPointer;

		public System.Windows.Interop.InteropBitmap Bitmap => this.mBitmap;

		public int Width => this.mWidth;

		public int Height => this.mHeight;

		public int Size => this.mSize;

		protected int Stride => this.mStride;

		/// <summary>
		/// The casts truncate, so 99.9 becomes 99.
		/// </summary>
		public InteropBitmapRenderer(double width, double height) : this((int)width, (int)height)
		{
		}

		public InteropBitmapRenderer(int width, int height)
		{
			this.Resize(width, height);
		}

		/// <summary>
		/// Only releases the mapping; the disposing flag does not change what is released.
		/// </summary>
		~InteropBitmapRenderer()
		{
			this.Dispose(false);
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (this.FilePointer != System.IntPtr.Zero)
			{
				this.CloseMapping();
				this.FilePointer = System.IntPtr.Zero;
			}
		}

		/// <summary>
		/// DrawCore runs first so the invalidated bitmap reads the finished frame.
		/// </summary>
		public void Draw()
		{
			this.DrawCore();
			if (this.mBitmap != null)
			{
				this.mBitmap.Invalidate();
			}
		}

		protected virtual void DrawCore()
		{
			if (this.mBitmapPointer == System.IntPtr.Zero)
			{
				return;
			}
			if (this.DrawPointerBuffer == null)
			{
				return;
			}
			// Copies Size ints, i.e. Width * Height * 4 bytes, which equals the size of the view.
			// On little-endian Windows each int lands in memory as B, G, R, A, the byte order
			// Bgr32 expects.
			System.Runtime.InteropServices.Marshal.Copy(this.DrawPointerBuffer, 0, this.mBitmapPointer, this.mSize);
		}

		public void Resize(double width, double height)
		{
			this.Resize((int)width, (int)height);
		}

		/// <summary>
		/// Non-positive sizes are ignored and the previous mapping stays.
		/// </summary>
		public void Resize(int width, int height)
		{
			if (width <= 0 || height <= 0)
			{
				return;
			}
			this.mWidth = width;
			this.mHeight = height;
			// Size counts pixels, not bytes.
			this.mSize = this.mWidth * this.mHeight;
			this.mStride = this.mWidth * InteropBitmapRenderer.DefaultBytesPerPixel;
			// The old section is closed and a new one created. Earlier drawing is lost, and Bitmap
			// returns a new object, so anything bound to the old InteropBitmap must be pointed at
			// the new one.
			this.CloseMapping();
			this.CreateMapping();
		}

		protected virtual void CreateMapping()
		{
			// A handle of -1 asks for a section backed by the paging file rather than a disk file.
			// The size is Width * Height * 4 bytes.
			this.FilePointer = NativeMethods.CreateFileMapping(new System.IntPtr(-1), System.IntPtr.Zero, 4u, 0u, (uint)(this.mWidth * this.mHeight * InteropBitmapRenderer.DefaultBytesPerPixel), null);
			// The bitmap reads straight from the section, so writes made through the view below
			// show up after Invalidate.
			this.mBitmap = (Imaging.CreateBitmapSourceFromMemorySection(this.FilePointer, this.mWidth, this.mHeight, InteropBitmapRenderer.DefaultPixelFormat, this.mStride, 0) as System.Windows.Interop.InteropBitmap);
			this.mBitmapPointer = NativeMethods.MapViewOfFile(this.FilePointer, 983071u, 0u, 0u, (uint)(this.mWidth * this.mHeight * InteropBitmapRenderer.DefaultBytesPerPixel));
			// A fresh array is zero-filled, which Bgr32 shows as black.
			this.DrawPointerBuffer = new int[this.mSize];
		}

		protected virtual void CloseMapping()
		{
			NativeMethods.UnmapViewOfFile(this.mBitmapPointer);
			NativeMethods.CloseHandle(this.FilePointer);
			this.DrawPointerBuffer = null;
		}

		/// <summary>
		/// Alpha 0 changes nothing; partial alpha blends every pixel; full alpha overwrites.
		/// </summary>
		public void Clear(System.Windows.Media.Color color)
		{
			if (color.A == 0)
			{
				return;
			}
			if (color.A < byte.MaxValue)
			{
				// Example: alpha 128 gives 0.502. Red 0 over an existing 200 gives 0.498 * 200 ≈
				// 99.6, truncated to 99.
				double alpha = (double)(int)color.A / 255.0;
				byte r = color.R;
				byte g = color.G;
				byte b = color.B;
				for (int i = 0; i < this.mSize; i++)
				{
					byte red = (byte)((uint)this.DrawPointerBuffer[i] >> 16);
					byte green = (byte)((uint)this.DrawPointerBuffer[i] >> 8);
					byte blue = (byte)this.DrawPointerBuffer[i];
					red = (byte)Math.Min(255.0, (1.0 - alpha) * (double)(int)red + alpha * (double)(int)r);
					green = (byte)Math.Min(255.0, (1.0 - alpha) * (double)(int)green + alpha * (double)(int)g);
					blue = (byte)Math.Min(255.0, (1.0 - alpha) * (double)(int)blue + alpha * (double)(int)b);
					// The blended pixel is stored with a zero top byte.
					this.DrawPointerBuffer[i] = (int)red << 16 | (int)green << 8 | (int)blue;
				}
			}
			else
			{
				// Opaque fill writes the packed colour including its 0xFF alpha byte.
				int argb = InteropBitmapRenderer.ToArgb(color);
				for (int j = 0; j < this.mSize; j++)
				{
					this.DrawPointerBuffer[j] = argb;
				}
			}
		}

		public void DrawPixel(int x, int y, System.Windows.Media.Color color)
		{
			this.DrawPixelBase(x, y, InteropBitmapRenderer.ToArgb(color));
		}

		/// <summary>
		/// Out-of-range coordinates are silently skipped, which is how every shape is clipped to
		/// the bitmap.
		/// </summary>
		private void DrawPixelBase(int x, int y, int color)
		{
			if (x < 0 || x >= this.mWidth)
			{
				return;
			}
			if (y < 0 || y >= this.mHeight)
			{
				return;
			}
			// Example: Width 100 and (3, 2) give index 203.
			int index = this.mWidth * y + x;
			// The uint cast makes the shift logical, so opaque colours, which are negative ints,
			// still yield 255.
			byte alpha = (byte)((uint)color >> 24);
			if (alpha == 0)
			{
				return;
			}
			// Same linear blend as in Clear, applied to one pixel.
			if (alpha < byte.MaxValue)
			{
				double opacity = (double)(int)alpha / 255.0;
				int red = (byte)((uint)this.DrawPointerBuffer[index] >> 16);
				int green = (byte)((uint)this.DrawPointerBuffer[index] >> 8);
				int blue = (byte)this.DrawPointerBuffer[index];
				red = (byte)Math.Min(255.0, (1.0 - opacity) * (double)red + opacity * (double)(byte)((uint)color >> 16));
				green = (byte)Math.Min(255.0, (1.0 - opacity) * (double)green + opacity * (double)(byte)((uint)color >> 8));
				blue = (byte)Math.Min(255.0, (1.0 - opacity) * (double)blue + opacity * (double)(byte)color);
				this.DrawPointerBuffer[index] = red << 16 | green << 8 | blue;
			}
			else
			{
				this.DrawPointerBuffer[index] = color;
			}
		}

		public void DrawLine(Point p1, Point p2, System.Windows.Media.Color color)
		{
			this.DrawLine(p1.X, p1.Y, p2.X, p2.Y, color);
		}

		public void DrawLine(Point p1, Point p2, System.Windows.Media.Color color, double thickness)
		{
			this.DrawLine(p1.X, p1.Y, p2.X, p2.Y, color, thickness);
		}

		/// <summary>
		/// Adding 0.5 before the int cast rounds non-negative coordinates to the nearest pixel.
		/// </summary>
		public void DrawLine(double x1, double y1, double x2, double y2, System.Windows.Media.Color color)
		{
			this.DrawLine((int)(x1 + 0.5), (int)(y1 + 0.5), (int)(x2 + 0.5), (int)(y2 + 0.5), color);
		}

		public void DrawLine(double x1, double y1, double x2, double y2, System.Windows.Media.Color color, double thickness)
		{
			this.DrawLine((int)(x1 + 0.5), (int)(y1 + 0.5), (int)(x2 + 0.5), (int)(y2 + 0.5), color, (int)(thickness + 0.5));
		}

		public void DrawLine(int x1, int y1, int x2, int y2, System.Windows.Media.Color color)
		{
			this.DrawLine(x1, y1, x2, y2, color, 1);
		}

		public void DrawLine(int x1, int y1, int x2, int y2, System.Windows.Media.Color color, int thickness)
		{
			this.DrawLineBase(x1, y1, x2, y2, InteropBitmapRenderer.ToArgb(color), thickness);
		}

		/// <summary>
		/// Steps one pixel along the longer axis and computes the other coordinate from the line
		/// equation. If both endpoints are equal, neither branch draws anything.
		/// </summary>
		private void DrawLineBase(int x1, int y1, int x2, int y2, int color, int thickness)
		{
			int dx = x2 - x1;
			int dy = y2 - y1;
			// Each step draws a run of thickness pixels centred on the line. Thickness 3 gives
			// halfThickness 1, so the run covers offsets -1, 0 and +1. Thickness 0 draws nothing.
			int halfThickness = thickness / 2;
			// A mostly horizontal line advances x by ±1 and stacks its thickness vertically. Equal
			// |dx| and |dy| take the row-stepping branch instead.
			if (Math.Abs(dx) > Math.Abs(dy))
			{
				// dx is non-zero here because |dx| > |dy| >= 0.
				float slope = (float)dy / (float)dx;
				float offset = (float)y1 - slope * (float)x1;
				dx = ((dx < 0) ? (-1) : 1);
				for (int i = 0; i < thickness; i++)
				{
					this.DrawPixelBase(x1, y1 - halfThickness + i, color);
				}
				while (x1 != x2)
				{
					x1 += dx;
					for (int j = 0; j < thickness; j++)
					{
						this.DrawPixelBase(x1, (int)(slope * (float)x1 + offset + 0.5) - halfThickness + j, color);
					}
				}
				return;
			}
			// A mostly vertical line: x is computed from y, and thickness spreads horizontally.
			if (dy != 0)
			{
				float inverseSlope = (float)dx / (float)dy;
				float inverseOffset = (float)x1 - inverseSlope * (float)y1;
				dy = ((dy < 0) ? (-1) : 1);
				for (int k = 0; k < thickness; k++)
				{
					this.DrawPixelBase(x1 - halfThickness + k, y1, color);
				}
				while (y1 != y2)
				{
					y1 += dy;
					for (int l = 0; l < thickness; l++)
					{
						this.DrawPixelBase((int)(inverseSlope * (float)y1 + inverseOffset + 0.5) - halfThickness + l, y1, color);
					}
				}
			}
		}

		public void FillRectangle(int x, int y, int width, int height, System.Windows.Media.Color color)
		{
			this.FillRectangleBase(x, y, width, height, InteropBitmapRenderer.ToArgb(color));
		}

		/// <summary>
		/// Negative sizes are flipped so the rectangle extends the other way. Example: x 10, width
		/// -4 gives x 6, width 4, covering columns 6–9.
		/// </summary>
		private void FillRectangleBase(int x, int y, int width, int height, int color)
		{
			if (width < 0)
			{
				x += width;
				width *= -1;
			}
			if (height < 0)
			{
				y += height;
				height *= -1;
			}
			// Clips only the right and bottom edges; DrawPixelBase drops pixels left of or above
			// the bitmap.
			if (x + width > this.mWidth)
			{
				width = this.mWidth - x;
			}
			if (y + height > this.mHeight)
			{
				height = this.mHeight - y;
			}
			for (int i = x; i < x + width; i++)
			{
				for (int j = y; j < y + height; j++)
				{
					this.DrawPixelBase(i, j, color);
				}
			}
		}

		public void FillEllipse(Point center, double diameter, System.Windows.Media.Color color)
		{
			this.FillEllipse(center.X, center.Y, diameter, color);
		}

		public void FillEllipse(Point center, Size size, System.Windows.Media.Color color)
		{
			this.FillEllipse(center.X, center.Y, size.Width, size.Height, color);
		}

		public void FillEllipse(double xc, double yc, double diameter, System.Windows.Media.Color color)
		{
			this.FillEllipse((int)(xc + 0.5), (int)(yc + 0.5), (int)(diameter + 0.5), color);
		}

		public void FillEllipse(int xc, int yc, int diameter, System.Windows.Media.Color color)
		{
			this.FillEllipseBase(xc, yc, diameter, diameter, InteropBitmapRenderer.ToArgb(color));
		}

		public void FillEllipse(double xc, double yc, double width, double height, System.Windows.Media.Color color)
		{
			this.FillEllipse((int)(xc + 0.5), (int)(yc + 0.5), (int)(width + 0.5), (int)(height + 0.5), color);
		}

		public void FillEllipse(int xc, int yc, int width, int height, System.Windows.Media.Color color)
		{
			this.FillEllipseBase(xc, yc, width, height, InteropBitmapRenderer.ToArgb(color));
		}

		/// <summary>
		/// Fills by walking the top-right quarter outline from (0, ry) with integer error
		/// arithmetic. Rows gathered while moving inward are flushed as a rectangle above the
		/// centre and its mirror below.
		/// </summary>
		private void FillEllipseBase(int xc, int yc, int width, int height, int color)
		{
			// Diameters become radii, so width 10 gives radius 5 and a span of 2 * 5 + 1 = 11
			// pixels.
			width /= 2;
			height /= 2;
			// left/top locate the pending band's corner relative to the centre, spanWidth is 2 *
			// left + 1, and spanHeight counts rows gathered so far.
			this.x = 0;
			this.y = height;
			int left = this.x;
			int top = this.y;
			int spanWidth = 1;
			int spanHeight = 1;
			// long keeps the squared radii and the products with them from overflowing int.
			long widthSquared = (long)width * (long)width;
			long heightSquared = (long)height * (long)height;
			long incrementXLimit = -(widthSquared / 4 + width % 2 + heightSquared);
			long incrementYLimit = -(heightSquared / 4 + height % 2 + widthSquared);
			long incrementXLimitAlt = -(heightSquared / 4 + height % 2);
			// These values must be set before the increment helpers run, since each helper adds
			// the second difference into the first and then into t.
			this.t = -widthSquared * this.y;
			this.dxt = 2 * heightSquared * this.x;
			this.dyt = -2 * widthSquared * this.y;
			this.d2xt = 2 * heightSquared;
			this.d2yt = 2 * widthSquared;
			// A zero vertical radius degenerates to one row of 2 * rx + 1 pixels.
			if (height == 0)
			{
				this.FillRectangleBase(xc - width, yc, 2 * width + 1, 1, color);
				return;
			}
			// Each pass chooses one move: one column outward, one row inward, or both diagonally.
			// Pending bands are flushed when x advances.
			while (this.y >= 0 && this.x <= width)
			{
				// Moving outward widens the span, so rows gathered at the old width are flushed
				// first.
				if (this.t + heightSquared * this.x <= incrementXLimit || this.t + widthSquared * this.y <= incrementXLimitAlt)
				{
					if (spanHeight != 1)
					{
						if (top * 2 + 1 > (spanHeight - 1) * 2)
						{
							this.FillRectangleBase(xc - left, yc - top, spanWidth, spanHeight - 1, color);
							// A negative height makes FillRectangleBase draw upward from yc + top
							// + 1, mirroring the upper band below the centre.
							this.FillRectangleBase(xc - left, yc + top + 1, spanWidth, 1 - spanHeight, color);
							top -= spanHeight - 1;
							spanHeight = 1;
						}
						else
						{
							this.FillRectangleBase(xc - left, yc - top, spanWidth, top * 2 + 1, color);
							top -= top;
							spanHeight = 1;
						}
					}
					this.FillEllipseIncrementX();
					left++;
					spanWidth += 2;
				}
				else if (this.t - widthSquared * this.y > incrementYLimit)
				{
					this.FillEllipseIncrementY();
					spanHeight++;
				}
				else
				{
					// When the two mirrored bands would meet or overlap, one rectangle of height 2
					// * top + 1 covers both.
					if (top * 2 + 1 > spanHeight * 2)
					{
						this.FillRectangleBase(xc - left, yc - top, spanWidth, spanHeight, color);
						this.FillRectangleBase(xc - left, yc + top + 1, spanWidth, -spanHeight, color);
					}
					else
					{
						this.FillRectangleBase(xc - left, yc - top, spanWidth, top * 2 + 1, color);
					}
					this.FillEllipseIncrementX();
					this.FillEllipseIncrementY();
					left++;
					spanWidth += 2;
					top -= spanHeight;
					spanHeight = 1;
				}
			}
			// Flushes whatever band is still pending when the walk ends.
			if (top > spanHeight)
			{
				this.FillRectangleBase(xc - left, yc - top, spanWidth, spanHeight, color);
				this.FillRectangleBase(xc - left, yc + top + 1, spanWidth, -spanHeight, color);
			}
			else
			{
				this.FillRectangleBase(xc - left, yc - top, spanWidth, top * 2 + 1, color);
			}
		}

		public void DrawNumberOne(Point point, System.Windows.Media.Color color)
		{
			this.DrawNumberOne(point.X, point.Y, color);
		}

		public void DrawNumberOne(double x, double y, System.Windows.Media.Color color)
		{
			this.DrawNumberOne((int)(x + 0.5), (int)(y + 0.5), color);
		}

		public void DrawNumberOne(int x, int y, System.Windows.Media.Color color)
		{
			this.DrawNumberOneBase(x, y, InteropBitmapRenderer.ToArgb(color));
		}

		/// <summary>
		/// A glyph 5 pixels wide and 11 tall: a flag at row 2, a stem in column 2, and a base along
		/// row 10.
		/// </summary>
		private void DrawNumberOneBase(int x, int y, int color)
		{
			for (int i = 0; i < 2; i++)
			{
				this.DrawPixelBase(x + i, y + 2, color);
			}
			for (int j = 0; j < 10; j++)
			{
				this.DrawPixelBase(x + 2, y + j, color);
			}
			for (int k = 0; k < 5; k++)
			{
				this.DrawPixelBase(x + k, y + 10, color);
			}
		}

		public void DrawNumberTwo(Point point, System.Windows.Media.Color color)
		{
			this.DrawNumberTwo(point.X, point.Y, color);
		}

		public void DrawNumberTwo(double x, double y, System.Windows.Media.Color color)
		{
			this.DrawNumberTwo((int)(x + 0.5), (int)(y + 0.5), color);
		}

		public void DrawNumberTwo(int x, int y, System.Windows.Media.Color color)
		{
			this.DrawNumberTwoBase(x, y, InteropBitmapRenderer.ToArgb(color));
		}

		/// <summary>
		/// A glyph 6 pixels wide and 11 tall: an arc across the top, a diagonal falling to the
		/// left, and a base along row 10.
		/// </summary>
		private void DrawNumberTwoBase(int x, int y, int color)
		{
			this.DrawPixelBase(x, y + 1, color);
			for (int i = 0; i < 3; i++)
			{
				this.DrawPixelBase(x + 1 + i, y, color);
			}
			this.DrawPixelBase(x + 4, y + 1, color);
			for (int j = 0; j < 3; j++)
			{
				this.DrawPixelBase(x + 5, y + 2 + j, color);
			}
			for (int k = 0; k < 5; k++)
			{
				this.DrawPixelBase(x + 4 - k, y + 5 + k, color);
			}
			for (int l = 0; l < 6; l++)
			{
				this.DrawPixelBase(x + l, y + 10, color);
			}
		}

		/// <summary>
		/// Packs the colour as 0xAARRGGBB. Opaque red gives 0xFFFF0000, a negative int.
		/// </summary>
		private static int ToArgb(System.Windows.Media.Color color)
		{
			return color.R << 16 | color.G << 8 | color.B | color.A << 24;
		}

		/// <summary>
		/// Moves one column right and updates the error term from its differences without
		/// multiplying.
		/// </summary>
		private void FillEllipseIncrementX()
		{
			this.x++;
			this.dxt += this.d2xt;
			this.t += this.dxt;
		}

		/// <summary>
		/// Moves one row toward the centre, in the same way as FillEllipseIncrementX.
		/// </summary>
		private void FillEllipseIncrementY()
		{
			this.y--;
			this.dyt += this.d2yt;
			this.t += this.dyt;
		}
	}
}
