/*
 * Holds a raster image as a flat byte array plus its width, height and bytes per pixel. The image
 * comes either from a packed binary asset or from a decoded picture stretched to a power-of-two
 * square. Pixel rows are stored bottom row first: LoadFromBitmap flips the bitmap vertically
 * before copying it. BrickTile and SlopeImage copy the bytes back into a GDI+ bitmap and flip it
 * again before drawing. The in-place filters walk bitmapSize bytes, while the geometric edits draw
 * into a new bitmap and reload it through LoadFromBitmap, which resets all the image fields.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LORDETRA
{
	internal class CImage
	{
		private short bytesPP;

		private short bitmapWidth;

		private short bitmapHeight;

		/// <summary>
		/// Byte count bytesPP × width × height; the per-byte filters and the copies back into GDI+
		/// bitmaps use it as their length.
		/// </summary>
		private int bitmapSize;

		/// <summary>
		/// Pixel bytes, bottom row first; after LoadFromBitmap it holds Height × Stride + 1 bytes,
		/// so it can be longer than bitmapSize.
		/// </summary>
		private byte[] imageData;

		public short Width
		{
			get
			{
				return this.bitmapWidth;
			}
		}

		public short Height
		{
			get
			{
				return this.bitmapHeight;
			}
		}

		public short BytesPerPixel
		{
			get
			{
				return this.bytesPP;
			}
		}

		public byte[] BitmapData
		{
			get
			{
				return this.imageData;
			}
		}

		/// <summary>
		/// Resolves the name through modMain.GetAsset and passes the resulting stream on to the
		/// stream constructor.
		/// </summary>
		public CImage(string imageFile, bool inBuilt) : this(modMain.GetAsset(imageFile), inBuilt)
		{

		}

		public CImage(Stream imageStream, bool inBuilt)
		{
			if (inBuilt)
			{
				// Packed layout is three little-endian Int16 values (bytes per pixel, width,
				// height) followed by the raw pixel bytes; for example 3, 64, 64 means 12288 bytes
				// follow.
				BinaryReader binaryReader = new BinaryReader(imageStream);
				try
				{
					checked
					{
						this.bytesPP = binaryReader.ReadInt16();
						this.bitmapWidth = binaryReader.ReadInt16();
						this.bitmapHeight = binaryReader.ReadInt16();
						this.bitmapSize = (int)this.bytesPP * (int)this.bitmapWidth * (int)this.bitmapHeight;
						this.imageData = binaryReader.ReadBytes(this.bitmapSize);
					}
				}
				catch (Exception projectError)
				{
                    // Any read or overflow error is swallowed; fields read before the error keep
                    // their values and the rest stay zero or null.
                    ProjectData.SetProjectError(projectError);
					ProjectData.ClearProjectError();
				}
				finally
				{
					// Closing the reader also closes the stream that was passed in.
					binaryReader.Close();
				}
				
			}
			else
			{
				 // Zero sizes make ResizeImage use the picture's own size; its output is always
				 // 24-bit, so BytesPerPixel becomes 3 on this path.
				 this.LoadFromBitmap(CImage.ResizeImage(new System.Drawing.Bitmap(imageStream), 0,0));
                // GDI+ keeps 24-bit pixels in blue, green, red byte order; swapping the first and
                // third byte of each pixel gives red, green, blue.
                this .SwapChannels();
			}
		}

		/// <summary>
		/// Mutates the bitmap passed in, flipping it so that its rows are copied bottom row first.
		/// </summary>
		private void LoadFromBitmap(System.Drawing.Bitmap bitmap)
		{
			checked
			{
				// Rotating 180 degrees and then flipping horizontally amounts to a vertical flip.
				bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
				// Bits per pixel divided by eight, so 24 bpp gives 3 and 32 bpp gives 4.
				this.bytesPP = (short)System.Math.Round((double)System.Drawing.Image.GetPixelFormatSize(bitmap.PixelFormat) / 8.0);
				this.bitmapWidth = (short)bitmap.Width;
				this.bitmapHeight = (short)bitmap.Height;
				this.bitmapSize = (int)this.BytesPerPixel * (int)this.bitmapWidth * (int)this.bitmapHeight;
				try
				{
					System.Drawing.Bitmap source = bitmap;
					System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
					System.Drawing.Imaging.BitmapData bitmapData = source.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadOnly, bitmap.PixelFormat);
					// Whole locked rows are copied, stride padding included; the one extra byte
					// past Height × Stride stays zero.
					this.imageData = new byte[bitmapData.Height * bitmapData.Stride + 1];
					Marshal.Copy(bitmapData.Scan0, this.imageData, 0, bitmapData.Height * bitmapData.Stride);
					bitmap.UnlockBits(bitmapData);
				}
				catch (Exception projectError)
				{
                    // A failure while locking or copying is swallowed, and imageData keeps its old
                    // bytes while the size fields already describe the new bitmap.
                    ProjectData.SetProjectError(projectError);
					ProjectData.ClearProjectError();
				}
			}
		}

		/// <summary>
		/// Treats the data as three bytes per pixel, e.g. bitmapSize 12 visits i = 0, 3, 6 and 9,
		/// exchanging the first and third byte of each group.
		/// </summary>
		public void SwapChannels()
		{
			int start = 0;
			int last = checked((int)this.bitmapSize - 3);
			checked
			{
				for (int i = start; i <= last; i += 3)
				{
					byte b = this.imageData[i];
					this.imageData[i] = this.imageData[i + 2];
					this.imageData[i + 2] = b;
				}
			}
		}

		/// <summary>
		/// Every byte, whatever its channel, becomes 255 minus itself; for example 200 becomes 55.
		/// </summary>
		public void Invert()
		{
			int start = 0;
			int last = checked((int)this.bitmapSize - 1);
			checked
			{
				for (int i = start; i <= last; i++)
				{
					this.imageData[i] = (byte)(255 - (int)this.imageData[i]);
				}
			}
		}

		public void HalfBrightness()
		{
			int start = 0;
			int last = checked((int)this.bitmapSize - 1);
			checked
			{
				for (int i = start; i <= last; i++)
				{
					// Computes b / 2 + 0.5 and rounds half to even, so 255 gives 128, 2 gives 2
					// (1.5 rounds to 2), 1 gives 1 and 0 gives 0 (0.5 rounds to 0).
					this.imageData[i] = (byte)System.Math.Round((double)this.imageData[i] / 2.0 + 0.5);
				}
			}
		}

		public void BrickTile()
		{
			// Rebuilds a bitmap in the stored format, with a grey palette when one byte per pixel,
			// then flips it upright before tiling.
			System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap((int)this.bitmapWidth, (int)this.bitmapHeight, CImage.GetPixelFormat(this.bytesPP));
			CImage.SetGreyPalette(bitmap);
			System.Drawing.Bitmap source = bitmap;
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
			System.Drawing.Imaging.BitmapData bitmapData = source.LockBits(rect, System.Drawing.Imaging.ImageLockMode.WriteOnly, bitmap.PixelFormat);
			Marshal.Copy(this.imageData, 0, bitmapData.Scan0, (int)this.bitmapSize);
			bitmap.UnlockBits(bitmapData);
			bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
			checked
			{
				// Output doubles both sides, e.g. a 64 × 64 tile becomes 128 × 128; it is always
				// 24-bit, so BytesPerPixel is 3 after reloading.
				System.Drawing.Bitmap bitmap2 = new System.Drawing.Bitmap((int)this.bitmapWidth * 2, (int)this.bitmapHeight * 2, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
				System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap2);
				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
				graphics.DrawImage(bitmap, 0, 0, (int)this.bitmapWidth, (int)this.bitmapHeight);
				graphics.DrawImage(bitmap, (int)this.bitmapWidth, 0, (int)this.bitmapWidth, (int)this.bitmapHeight);
				// The second course starts half a tile over, at x = −w/2, w/2 and 1.5w (−32, 32
				// and 96 for w = 64), so the outer copies are clipped at the edges.
				graphics.DrawImage(bitmap, (int)System.Math.Round((double)(-(double)this.bitmapWidth) / 2.0), (int)this.bitmapHeight, (int)this.bitmapWidth, (int)this.bitmapHeight);
				graphics.DrawImage(bitmap, (int)System.Math.Round((double)this.bitmapWidth / 2.0), (int)this.bitmapHeight, (int)this.bitmapWidth, (int)this.bitmapHeight);
				graphics.DrawImage(bitmap, (int)System.Math.Round((double)this.bitmapWidth * 1.5), (int)this.bitmapHeight, (int)this.bitmapWidth, (int)this.bitmapHeight);
				graphics.Dispose();
				this.LoadFromBitmap(bitmap2);
			}
		}

		/// <summary>
		/// Does nothing when both heights are 1. Otherwise it paints white everything above a line
		/// running from (0, (1 − leftHeight)·H) to (W, (1 − rightHeight)·H), and skews the image's
		/// top strip to lie just below that line.
		/// </summary>
		public void SlopeImage(float leftHeight, float rightHeight)
		{
            checked
            {
                if ((double)leftHeight != 1.0 || (double)rightHeight != 1.0)
                {
				    System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap((int)this.bitmapWidth, (int)this.bitmapHeight, CImage.GetPixelFormat(this.bytesPP));
				    CImage.SetGreyPalette(bitmap);
				    // Example with a 100 × 100 image, leftHeight 0.8 and rightHeight 0.6: top = 40
				    // and slopeHeight = 30.
				    int top = (int)System.Math.Round((double)(1f - System.Math.Min(leftHeight, rightHeight)) * (double)bitmap.Height);
				    int slopeHeight = (int)System.Math.Round(0.3 * (double)bitmap.Width);
				    System.Drawing.Bitmap source = bitmap;
				    System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
				    System.Drawing.Imaging.BitmapData bitmapData = source.LockBits(rect, System.Drawing.Imaging.ImageLockMode.WriteOnly, bitmap.PixelFormat);
				    Marshal.Copy(this.imageData, 0, bitmapData.Scan0, (int)this.bitmapSize);
				    bitmap.UnlockBits(bitmapData);
				    bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
				    // In the example these are (0, 20), (100, 40) and (0, 50); DrawImage maps the
				    // source strip's upper-left, upper-right and lower-left corners onto them,
				    // giving a parallelogram.
				    System.Drawing.Point point = new System.Drawing.Point(0, (int)System.Math.Round((double)((1f - leftHeight) * (float)bitmap.Height)));
				    System.Drawing.Point point2 = new System.Drawing.Point(bitmap.Width, (int)System.Math.Round((double)((1f - rightHeight) * (float)bitmap.Height)));
				    System.Drawing.Point point3 = new System.Drawing.Point(0, (int)System.Math.Round((double)((1f - leftHeight) * (float)bitmap.Height + (float)slopeHeight)));
				    System.Drawing.PointF[] array = new System.Drawing.PointF[]
				    {
					    point,
					    point2,
					    point3
				    };
				    System.Drawing.Bitmap bitmap2 = new System.Drawing.Bitmap((int)this.bitmapWidth, (int)this.bitmapHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
				    System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap2);
				    graphics.Clear(System.Drawing.Color.White);
				    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				    graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
				    System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
				    graphicsPath.AddLine(new System.Drawing.Point(0, 0), new System.Drawing.Point(bitmap.Width, 0));
				    graphicsPath.AddLine(new System.Drawing.Point(bitmap.Width, 0), point2);
				    graphicsPath.AddLine(point2, point);
				    graphicsPath.AddLine(point, new System.Drawing.Point(0, 0));
				    // Stretches the single source row at top + slopeHeight over rows 0 to top +
				    // slopeHeight, so nothing blank shows around the skewed strip; the white path
				    // then clears everything above the slope line.
				    graphics.DrawImage(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, top + slopeHeight), new System.Drawing.Rectangle(0, top + slopeHeight, bitmap.Width, 1), System.Drawing.GraphicsUnit.Pixel);
				    graphics.FillPath(System.Drawing.Brushes.White, graphicsPath);
				    System.Drawing.RectangleF sourceRect = new System.Drawing.Rectangle(0, 0, bitmap.Width, slopeHeight);
				    graphics.DrawImage(bitmap, array, sourceRect, System.Drawing.GraphicsUnit.Pixel);
				    // Rows from top + slopeHeight down are copied unchanged, rows 70 to 99 in the
				    // example.
				    graphics.DrawImage(bitmap, 0, top + slopeHeight, new System.Drawing.Rectangle(0, top + slopeHeight, bitmap.Width, bitmap.Height - top - slopeHeight), System.Drawing.GraphicsUnit.Pixel);
				    graphics.Dispose();
				    short bytesPerPixel = this.bytesPP;
				    // bitmap2 is 24-bit; two, four and other byte depths are converted back to
				    // their stored format, while one byte per pixel stays 24-bit and is reduced
				    // below.
				    if (bytesPerPixel != 1)
				    {
				        bitmap2 = CImage.ConvertPixelFormat(bitmap2, CImage.GetPixelFormat(this.bytesPP));
				    }
				    this.LoadFromBitmap(bitmap2);
				    if (bytesPerPixel == 1)
				    {
				        byte[] grey = new byte[(int)this.bitmapWidth * (int)this.bitmapHeight];
				        for (int i = 0; i < grey.Length; i++)
				        {
				            // Keeps the first byte of each pixel; the source came from grey
				            // palette entries and a white fill, so all three channels hold the
				            // same value.
				            grey[i] = this.imageData[i * 3];
				        }
				        this.imageData = grey;
				        this.bytesPP = 1;
				        this.bitmapSize = grey.Length;
				    }
			    }
            }
		}

		/// <summary>
		/// Entry i becomes the grey (i, i, i), so each stored byte draws as its own grey level; the
		/// palette is returned as a copy, so it has to be assigned back. Other formats are left
		/// unchanged.
		/// </summary>
		private static void SetGreyPalette(System.Drawing.Bitmap bitmap)
		{
			if (bitmap.PixelFormat != System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
			{
				return;
			}
			System.Drawing.Imaging.ColorPalette palette = bitmap.Palette;
			for (int i = 0; i < palette.Entries.Length; i++)
			{
				palette.Entries[i] = System.Drawing.Color.FromArgb(i, i, i);
			}
			bitmap.Palette = palette;
		}

		public static System.Drawing.Bitmap ConvertPixelFormat(System.Drawing.Bitmap image, System.Drawing.Imaging.PixelFormat pixelFmt)
		{
			MemoryStream memoryStream;
			System.Drawing.Bitmap result;
			if (pixelFmt == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
			{
                checked
                {
                    memoryStream = new MemoryStream();
    				// The 8-bit indexed result comes from encoding to GIF and decoding again; the
    				// stream is left open because a bitmap made from a stream keeps reading it.
    				image.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Gif);
				    System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(memoryStream);
				    result = bitmap;
                    return result;
                }
			}
			else
			{
                checked
                {
				    // For any other format, the image is drawn at its own size onto a new bitmap
				    // of the requested format.
				    System.Drawing.Bitmap bitmap2 = new System.Drawing.Bitmap(image.Width, image.Height, pixelFmt);
				    System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap2);
				    try
				    {
					    graphics.DrawImage(image, 0, 0);
					    result = bitmap2;
				    }
				    finally
				    {
					    if (graphics != null)
					    {
						    ((IDisposable)graphics).Dispose();
					    }
				    }
				    return result;
                }
			}
		}

		/// <summary>
		/// Maps 1, 2, 3 and 4 to 8-bit indexed, 16-bit 565, 24-bit RGB and 32-bit ARGB; any other
		/// value gives 48-bit RGB.
		/// </summary>
		public static System.Drawing.Imaging.PixelFormat GetPixelFormat(short bytesPerPixel)
		{
			System.Drawing.Imaging.PixelFormat result;
            checked
            {
			    if (bytesPerPixel == 1)
			    {
				    result = System.Drawing.Imaging.PixelFormat.Format8bppIndexed;
			    }
			    else
			    {
				    if (bytesPerPixel == 2)
				    {
					    result = System.Drawing.Imaging.PixelFormat.Format16bppRgb565;
				    }
				    else
				    {
					    if (bytesPerPixel == 3)
					    {
						    result = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
					    }
					    else
					    {
						    if (bytesPerPixel == 4)
						    {
							    result = System.Drawing.Imaging.PixelFormat.Format32bppArgb;
						    }
						    else
						    {
							    result = System.Drawing.Imaging.PixelFormat.Format48bppRgb;
						    }
					    }
				    }
			    }
            }
			return result;
		}

        public static System.Drawing.Bitmap ResizeImage(System.Drawing.Bitmap image, int width = 0, int height = 0)
        {
            checked
            {
                // Power of 2, as large as possible
                if (width == 0)
                {
                    width = image.Width;
                }
                if (height == 0)
                {
                    height = image.Height;
                }
                // Example: 300 × 200 gives maxSide 200, and side doubles up to 128, stopping
                // because 256 > 200; the result is 128 × 128, so the aspect ratio is not kept.
                int maxSide = (int)Math.Min(width, height);
                int side = 1;
                while ((double)side * 2.0 <= (double)maxSide)
                {
                    side *= 2;
                }
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(side, side, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();
                // Mirrored tiling gives bicubic sampling real pixels beyond the source edges to
                // blend with.
                imageAttributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                graphics.DrawImage(image, new System.Drawing.Rectangle(0, 0, side, side), 0, 0, image.Width, image.Height, System.Drawing.GraphicsUnit.Pixel, imageAttributes);
                graphics.Dispose();
                return bitmap;
            }
        }

		/// <summary>
		/// Returns null unless there is one byte per pixel; each byte at Width × y + x becomes an
		/// opaque grey pixel, with the stored row order kept as is.
		/// </summary>
		public System.Drawing.Bitmap convertToBitmap()
		{
			System.Drawing.Bitmap result;
			if ((int)this.BytesPerPixel > 1)
			{
				result = null;
			}
			else
			{
				System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap((int)this.Width, (int)this.Height);
				checked
				{
					int lastX = (int)this.Width - 1;
					for (int x = 0; x <= lastX; x++)
					{
						int lastY = (int)this.Height - 1;
						for (int y = 0; y <= lastY; y++)
						{
							byte b = this.imageData[(int)this.Width * y + x];
							bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(255, (int)b, (int)b, (int)b));
						}
					}
					result = bitmap;
				}
			}
			return result;
		}
    }
}
