/*
 * Wraps a 24-bit GDI device-independent bitmap held in a memory device context. CreateDIB builds
 * the bitmap and returns the DC for other code to draw into, PaintDIB and PrintDIB stretch the
 * whole bitmap onto another DC, SaveBitmap writes the pixels to a .bmp file, and CleanUp releases
 * the GDI objects. Every method uses the header in bi and the pixel pointer in ptr, so CreateDIB
 * must run first and CleanUp last.
 */
using System;
using System.Runtime.InteropServices;

using Microsoft.VisualBasic;

namespace LORDETRA;

internal class CDib
{
	private struct BITMAPFILEHEADER
	{
		public short bfType;

		public int bfSize;

		public short bfReserved1;

		public short bfReserved2;

		public int bfOffBits;
	}

	private struct BITMAPINFO
	{
		public BITMAPINFOHEADER bmiHeader;

		public RGBQUAD bmiColors;
	}

	private struct BITMAPINFOHEADER
	{
		public int biSize;

		public int biWidth;

		public int biHeight;

		public short biPlanes;

		public short biBitCount;

		public int biCompression;

		public int biSizeImage;

		public int biXPelsPerMeter;

		public int biYPelsPerMeter;

		public int biClrUsed;

		public int biClrImportant;
	}

	private struct RGBQUAD
	{
		public byte rgbBlue;

		public byte rgbGreen;

		public byte rgbRed;

		public byte rgbReserved;
	}

	private const int BI_RGB = 0;

	private const int DIB_RGB_COLORS = 0;

	private const int SRCCOPY = 13369376;

	/// <summary>
	/// Points at the pixel memory of the DIB section, set by CreateDIBSection; StretchDIBits and
	/// SaveBitmap read pixels straight from it.
	/// </summary>
	private IntPtr ptr;

	private BITMAPINFO bi;

	private IntPtr hBmp;

	private IntPtr hdc;

	/// <summary>
	/// Holds the bitmap the memory DC had before hBmp was selected, so CleanUp can put it back
	/// before deleting hBmp.
	/// </summary>
	private IntPtr hBmpOld;

	[DllImport("gdi32", EntryPoint = "SelectObject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hObject);

	[DllImport("gdi32", EntryPoint = "DeleteObject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	private static extern bool DeleteObject(IntPtr hObject);

	[DllImport("gdi32", EntryPoint = "DeleteDC", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	private static extern bool DeleteDC(IntPtr hdc);

	[DllImport("gdi32", EntryPoint = "CreateCompatibleDC", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	private static extern IntPtr CreateCompatibleDC(IntPtr hdc);

	[DllImport("gdi32", EntryPoint = "StretchDIBits", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	private static extern int StretchDIBits(IntPtr hdc, int X, int Y, int dx, int dy, int SrcX, int SrcY, int wSrcWidth, int wSrcHeight, IntPtr lpBits, ref BITMAPINFO lpBitsInfo, int wUsage, int dwRop);

	[DllImport("gdi32", EntryPoint = "CreateDIBSection", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	private static extern IntPtr CreateDIBSection(IntPtr hdc, ref BITMAPINFO pBitmapInfo, int un, ref IntPtr lplpVoid, int handle, int dw);

	[DllImport("kernel32", EntryPoint = "RtlMoveMemory", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	private static extern void CopyMemory(ref byte hpvDest, IntPtr hpvSource, int cbCopy);

	/// <summary>
	/// Returns the memory DC with the new bitmap selected, or IntPtr.Zero if the DIB section could
	/// not be made; in that case the DC is still kept in hdc, and CleanUp frees it.
	/// </summary>
	public IntPtr CreateDIB(int W, int H)
	{
		bi.bmiHeader.biSize = Strings.Len((object)bi.bmiHeader);
		bi.bmiHeader.biWidth = W;
		// A positive height gives bottom-up rows, and compression 0 (BI_RGB) at 24 bits per pixel
		// means uncompressed colour with no palette.
		bi.bmiHeader.biHeight = H;
		bi.bmiHeader.biPlanes = 1;
		bi.bmiHeader.biBitCount = 24;
		bi.bmiHeader.biCompression = 0;
		hdc = CreateCompatibleDC(IntPtr.Zero);
		hBmp = CreateDIBSection(hdc, ref bi, 0, ref ptr, 0, 0);
		IntPtr result = IntPtr.Zero;
		if (hBmp != IntPtr.Zero)
		{
			hBmpOld = SelectObject(hdc, hBmp);
			result = hdc;
		}
		return result;
	}

	/// <summary>
	/// Stretches the whole bitmap onto hdc at the origin, scaled to W by H, and PrintDIB does the
	/// same at L, T; the raster code equals SRCCOPY, so destination pixels are overwritten.
	/// </summary>
	public void PaintDIB(ref IntPtr hdc, int W, int H)
	{
		checked
		{
			int num = StretchDIBits(hdc, 0, 0, W, H, 0, 0, bi.bmiHeader.biWidth, bi.bmiHeader.biHeight, ptr, ref bi, 0, 13369376);
		}
	}

	public void PrintDIB(IntPtr hdc, int L, int T, int W, int H)
	{
		checked
		{
			int num = StretchDIBits(hdc, L, T, W, H, 0, 0, bi.bmiHeader.biWidth, bi.bmiHeader.biHeight, ptr, ref bi, 0, 13369376);
		}
	}

	/// <summary>
	/// Writes the file header, then bi, then the raw pixel rows, so the pixels start at bfOffBits;
	/// any existing file of that name is deleted first.
	/// </summary>
	public void SaveBitmap(string filename = "C:\\test.bmp")
	{
		checked
		{
			BITMAPFILEHEADER bITMAPFILEHEADER = default(BITMAPFILEHEADER);
			bITMAPFILEHEADER.bfType = 19778;
			bITMAPFILEHEADER.bfSize = Strings.Len((object)bITMAPFILEHEADER) + Strings.Len((object)bi) + bi.bmiHeader.biSizeImage;
			bITMAPFILEHEADER.bfOffBits = Strings.Len((object)bITMAPFILEHEADER) + Strings.Len((object)bi);
			// Counts 3 bytes per pixel, each row padded to a multiple of 4 bytes; for example, 100 by
			// 50 gives 15000 bytes and 101 by 50 gives 304 * 50 = 15200.
			int num = (bi.bmiHeader.biWidth * 3 + 3) / 4 * 4 * bi.bmiHeader.biHeight;
			byte[] array = new byte[num - 1 + 1];
			// Copies the pixels from unmanaged DIB memory into the managed array so that FilePut
			// can write them.
			CopyMemory(ref array[0], ptr, num);
			if (modFunctions.FileExists(filename))
			{
				FileSystem.Kill(filename);
			}
			int num2 = FileSystem.FreeFile();
			FileSystem.FileOpen(num2, filename, OpenMode.Binary);
			FileSystem.FilePut(num2, bITMAPFILEHEADER);
			FileSystem.FilePut(num2, bi);
			FileSystem.FilePut(num2, array);
			int[] fileNumber = new int[1] { num2 };
			FileSystem.FileClose(fileNumber);
		}
	}

	/// <summary>
	/// Does nothing when no DC was made; the old bitmap goes back into the DC first because GDI
	/// will not delete a bitmap that is still selected into a DC.
	/// </summary>
	public void CleanUp()
	{
		if (hdc != IntPtr.Zero)
		{
			if (hBmp != IntPtr.Zero)
			{
				SelectObject(hdc, hBmpOld);
				DeleteObject(hBmp);
			}
			DeleteDC(hdc);
		}
	}
}
