/*
 * Stores 16 room finishes (colour, texture, spacing and display flags) indexed by colType, and
 * answers finish queries for pseudo types numbered from 999 with fixed values. It also renders
 * finish previews into PictureBox controls. Saving and loading go through writer and reader
 * interfaces; the user defaults file in the store path takes precedence over the default file in
 * the application folder, and a failed read falls back to the built-in defaults. Door, handle and
 * drawer settings travel alongside the finishes, with three option bits packed into Flags.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using VB = Microsoft.VisualBasic;

namespace LORDETRA;

[OptionText()]
public class CStyleManager
{
	/// <summary>
	/// Values are cast from the shorts stored in TFinish. rtNONE is 0, which the accessors return
	/// for codes of 999 and up.
	/// </summary>
	public enum reflectType
	{
		rtNONE,
		rtOFF,
		rtREFLECTIVE,
		rtMATT,
		rtMIRROR
	}

	public enum statusType
	{
		rtNONE,
		rtOFF,
		rtON
	}

	public short DoorStyleIndex;
	public short DoorHandleIndex;
	public short DrawerHandleIndex;
	/// <summary>
	/// Bit 1 is the plain-drawer option, and bits 2 and 4 are the fascia colour options; see the
	/// properties at the end.
	/// </summary>
	public int Flags;
	const int sfPLAIN_DRAWER = 1;
	const int sfFASCIA_COLOUR_BP = 2;
	const int sfFASCIA_COLOUR_WC = 4;

	/// <summary>
	/// Indexed by (int)colType and allocated with 16 entries in the constructor.
	/// </summary>
	public TFinish[] Finishes;

	public CStyleManager()
	{
		Finishes = new TFinish[16];
		LoadInitialDefaults();
	}

	/// <summary>
	/// Sets every finish to white with no texture, zero spacing and zero flags, then gives entry 7
	/// alone a texture with 300 by 300 spacing. Also used to recover when FileReadDefaults fails.
	/// </summary>
	void LoadInitialDefaults()
	{
		int index = 0;
		do
		{
			Finishes[index].Colour = ColorTranslator.ToOle(Color.White);
			Finishes[index].Texture = "";
			Finishes[index].SpacingX = 0;
			Finishes[index].SpacingY = 0;
			Finishes[index].Reflects = 0;
			Finishes[index].Rotated = 0;
			Finishes[index].BrickTile = 0;
			index = checked(index + 1);
		}
		while (index <= 15);

		Finishes[7].Texture = "\\tile_w";
		Finishes[7].SpacingX = 300;
		Finishes[7].SpacingY = 300;

		DoorStyleIndex = 0;
		DoorHandleIndex = 0;
		DrawerHandleIndex = 0;
		Flags = 0;
	}

	internal void FileWrite(LORDETRA.IO.Writers.IFinishWriter bw)
	{
		bw.SetFinishes(Finishes, DoorStyleIndex, DoorHandleIndex, DrawerHandleIndex, Flags);
	}

	/// <summary>
	/// Writes to a temporary file, then copies the finished file over User.sch. A copy error is
	/// swallowed silently, and the temporary file is deleted in every case.
	/// </summary>
	public void FileWriteDefaults()
	{
		var tempFile = modFunctions.GetTempFile();
		var bw = new LORDETRA.IO.DefaultsFile(tempFile);
		// The version header is written ahead of the finishes; the major and minor values come
		// from the running application's version.
		bw.WriteVersion(10, checked((short)My.MyProject.Application.Info.Version.Major), checked((short)My.MyProject.Application.Info.Version.Minor));
		FileWrite(bw);
		bw.Save();
		try
		{
			FileSystem.FileCopy(tempFile, (modMain.Def.StorePath + "\\User.sch"));
		}
		catch(Exception ex)
		{ProjectData.SetProjectError(ex);
			ProjectData.ClearProjectError();
		}
		finally
		{
			FileSystem.Kill(tempFile);
		}

	}

	/// <summary>
	/// The file is opened outside the try, so errors while opening reach the caller, and only
	/// errors during reading reset the finishes to the built-in defaults.
	/// </summary>
	public void FileReadDefaults()
	{
		var fName = modMain.Def.StorePath + "\\User.sch";
		if (!modFunctions.FileExists(fName))
		{
			fName = modFunctions.AppPath() + "\\Default.sch";
		}
		var br = new LORDETRA.IO.DefaultsFile(fName);
		
		try
		{
			int Version = br.version.FileVersion;
			FileRead(br, Version);
		}
		catch(Exception ex)
		{ProjectData.SetProjectError(ex);
			LoadInitialDefaults();
			ProjectData.ClearProjectError();
		}

	}

	/// <summary>
	/// Version is passed along but not used here; the reader fills this object's fields itself.
	/// </summary>
	public void FileRead(LORDETRA.IO.Readers.IFinishReader br, int Version)
	{
		br.ReadRoomFinishes(this);
	}

	/// <summary>
	/// Disposes any previous image first. With no texture the box shows the finish colour as
	/// BackColor; otherwise it gets a generated bitmap sized to the client area, falling back to
	/// the colour when MakePicture returns null.
	/// </summary>
	public void ApplyPicture(colType icol, PictureBox pbox)
	{
		if (pbox.Image != null)
		{
			pbox.Image.Dispose();
			pbox.Image = null;
		}
		if (Operators.CompareString(Finishes[(int)icol].Texture, string.Empty, true) == 0)
		{
			pbox.BackColor = ColorTranslator.FromOle(Finishes[(int)icol].Colour);
			return;
		}
		pbox.Image = MakePicture(Finishes[(int)icol].Colour, pbox.ClientRectangle.Width, pbox.ClientRectangle.Height, Finishes[(int)icol].Texture);
		if (pbox.Image == null)
		{
			pbox.BackColor = ColorTranslator.FromOle(Finishes[(int)icol].Colour);
		}
	}

	/// <summary>
	/// Same as the colType overload, but with an explicit OLE colour and texture name.
	/// </summary>
	public void ApplyPicture(int col, string Texture, PictureBox pbox)
	{
		if (pbox.Image != null)
		{
			pbox.Image.Dispose();
			pbox.Image = null;
		}
		if (Operators.CompareString(Texture, string.Empty, true) == 0)
		{
			pbox.BackColor = ColorTranslator.FromOle(col);
			return;
		}
		pbox.Image = MakePicture(col, pbox.ClientRectangle.Width, pbox.ClientRectangle.Height, Texture);
		if (pbox.Image == null)
		{
			pbox.BackColor = ColorTranslator.FromOle(col);
		}
	}

	/// <summary>
	/// Builds a preview bitmap. Names starting with either path marker are loaded as ordinary
	/// images and resized. Other names map to a .tex asset under the Styles bitmap folder, which
	/// must exist before any size variant is considered. Returns null on an empty name, a missing
	/// asset or a read failure.
	/// </summary>
	Bitmap MakePicture(int col, int W, int H, string TexFile)
	{
		int red = default, green = default, blue = default;
		if (Operators.CompareString(TexFile, string.Empty, true) == 0)
		{
			return null;
		}

		string a_name = string.Empty;
		Bitmap result = null;
		string a_name2;
		if (TexFile.StartsWith("[APP_PATH]") | TexFile.StartsWith("[USER_PATH]"))
		{
			a_name = TexFile;
			if (!modMain.AssetExists(a_name))
			{
				return null;
			}

			return CImage.ResizeImage(new Bitmap(modMain.GetAsset(a_name)), W, H);
		}
		else
		{
			a_name = "\\Styles\\Bitmaps" + TexFile + ".tex";
			if (!modMain.AssetExists(a_name))
			{
				return null;
			}

			// A request 32 wide prefers the 32 variant and keeps the requested size. Any other
			// width prefers the 64 variant and then renders at 64 by 64, whatever the control
			// size.
			if (W == 32)
			{
				a_name2 = "\\Styles\\Bitmaps" + TexFile + "32.tex";
				if (modMain.AssetExists(a_name2))
				{
					a_name = a_name2;
				}

			}
			else
			{
				a_name2 = "\\Styles\\Bitmaps" + TexFile + "64.tex";
				if (modMain.AssetExists(a_name2))
				{
					a_name = a_name2;
					W = 64;
					H = 64;
				}
			}

			var br = new System.IO.BinaryReader(modMain.GetAsset(a_name));
			short iDepth;
			short iWidth;
			short iHeight;
			byte[] tData;
			try
			{
				// The .tex layout is three Int16 values (depth, width and height) followed by
				// depth * height * width bytes.
				iDepth = br.ReadInt16();
				iWidth = br.ReadInt16();
				iHeight = br.ReadInt16();
				int size = checked(iDepth * iHeight * iWidth);
				tData = br.ReadBytes(size);
			}
			catch(Exception ex)
			{ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
				return null;
			}
			finally
			{
				br.Close();
			}

			// The output is clipped to the texture's own size, so a small texture is neither tiled
			// nor scaled.
			if (W > iWidth)
			{
				W = iWidth;
			}

			if (H > iHeight)
			{
				H = iHeight;
			}

			result = new Bitmap(W, H);
			if (col != -1)
			{
				red = modFunctions.GetRed(col);
				green = modFunctions.GetGreen(col);
				blue = modFunctions.GetBlue(col);
			}

			var loopTo1 = checked(W - 1);
			for (var x = 0; x <= loopTo1; ++x)
			{
				var loopTo2 = checked(H - 1);
				for (var y = 0; y <= loopTo2; ++y)
				{
					// Only the first width * height bytes are used: one grey value per pixel, in
					// rows iWidth long. An index past the data leaves that pixel at the new
					// bitmap's transparent default.
					int pos = checked(x + y * iWidth);
					if (pos >= tData.Length)
					{
						continue;
					}

					int iR, iG, iB;
					if (col != -1)
					{
						// Tints the grey value by the finish colour. Each channel is the colour
						// channel minus 255 plus the grey, clamped at 0, so a grey of 255 keeps
						// the colour exactly and red 200 over grey 230 gives 175. The sum cannot
						// exceed 255, so no upper clamp is needed.
						iR = checked(red - 255 + tData[pos]);
						iG = checked(green - 255 + tData[pos]);
						iB = checked(blue - 255 + tData[pos]);
						if (iR < 0)
						{
							iR = 0;
						}

						if (iG < 0)
						{
							iG = 0;
						}

						if (iB < 0)
						{
							iB = 0;
						}
					}
					else
					{
						// A colour of -1 shows the texture in plain grey.
						iR = tData[pos];
						iG = tData[pos];
						iB = tData[pos];
					}

					Color color = Color.FromArgb(iR, iG, iB);
					// Rows are written bottom-up, so the first row of the data becomes the last
					// row of the bitmap.
					result.SetPixel(x, checked(H - y - 1), color);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Exposed under the name SpacingX. Bricks and boards always report 450 and 300, and other
	/// codes of 999 and up report 0.
	/// </summary>
	[IndexerName("SpacingX")]
	public short this[colType coltype]
	{
		get
		{
			short result = default;
			if ((int)coltype < 999)
			{
				result = Finishes[(int)coltype].SpacingX;
			}
			if (coltype == colType.colBRICK)
			{
				result = 450;
			}
			if (coltype == colType.colBOARD)
			{
				result = 300;
			}
			return result;
		}
	}
	public short get_SpacingY(colType coltype)
	{
		short result = default;
		if ((int)coltype < 999)
		{
			result = Finishes[(int)coltype].SpacingY;
		}
		if (coltype == colType.colBRICK)
		{
			result = 450;
		}
		if (coltype == colType.colBOARD)
		{
			result = 300;
		}
		return result;
	}

	public reflectType get_Reflects(colType icol)
	{
		reflectType result = default;
		if ((int)icol < 999)
		{
			result = (reflectType)Finishes[(int)icol].Reflects;
		}
		return result;
	}

	public statusType get_Rotated(colType icol)
	{
		statusType result = default;
		if ((int)icol < 999)
		{
			result = (statusType)Finishes[(int)icol].Rotated;
		}
		return result;
	}

	public statusType get_BrickTile(colType icol)
	{
		statusType result = default;
		if ((int)icol < 999)
		{
			result = (statusType)Finishes[(int)icol].BrickTile;
		}
		return result;
	}

	/// <summary>
	/// Codes 999 to 1012 map to fixed colours built with Information.RGB, which packs red into the
	/// low byte as OLE colours do; 1004 reuses the colour of finish 1. Any other code, including
	/// every value below 999, reads its Finishes entry.
	/// </summary>
	public int get_Colour(colType icol)
	{
		int result;
		switch ((int)icol - 999)
		{

			case 0:
				{
					result = Information.RGB(192, 192, 192); // ducts
					break;
				}

			case 1:
				{
					result = ColorTranslator.ToOle(Color.White); // legs
					break;
				}

			case 2:
				{
					result = Information.RGB(208, 145, 81); // edge
					break;
				}

			case 3:
				{
					result = GlassColour(); // glass
					break;
				}

			case
				4:
				{
					result = Information.RGB(208, 145, 81); // inside units
					break;
				}

			case 5:
				{
					result = Finishes[1].Colour;
					break; // inset 
				}

			case
				6:
				{
					result = ColorTranslator.ToOle(Color.Gray); // table_dining legs
					break;
				}

			case 7:
				{
					result = ColorTranslator.ToOle(Color.Black);
					break;
				}

			case
				8:
				{
					result = Information.RGB(247, 183, 54);
					break; // feature lamp metal colour
				}

			case 9:
				{
					result = ColorTranslator.ToOle(Color.White);
					break;
				}

			case
				10:
				{
					result = ColorTranslator.ToOle(Color.White);
					break; // inner tub
				}

			case
				11:
				{
					result = Information.RGB(170, 130, 90);
					break; // oven
				}

			case

				12:
				{
					result = Information.RGB(240, 220, 200);
					break; // hood frame colour
				}

			case 13:
				{
					result = Information.RGB(240, 220, 200);
					break; // flute/legs
				}

			default:
				{
					result = Finishes[(int)icol].Colour;
					break;
				}
		}
		return result;
	}

	/// <summary>
	/// Bricks and boards use fixed texture names whatever is stored; other codes of 999 and up get
	/// an empty string.
	/// </summary>
	public string get_Texture(colType icol)
	{
		string result = "";
		if ((int)icol < 999)
		{
			result = Finishes[(int)icol].Texture;
		}
		if (icol == colType.colBRICK)
		{
			result = "\\brick";
		}
		if (icol == colType.colBOARD)
		{
			result = "\\bblock";
		}
		return result;
	}


	/// <summary>
	/// There is no range check: icol must index one of the 16 entries, and the record replaces the
	/// stored one as a whole.
	/// </summary>
	public void SetFinish(colType icol, TFinish Finish)
	{
		Finishes[(int)icol] = Finish;
	}

	/// <summary>
	/// For codes of 999 and up a record is assembled from the accessors. It carries the fixed
	/// colour and any brick or board texture and spacing, with the reflect, rotate and brick-tile
	/// values all 0.
	/// </summary>
	internal TFinish get_Finish(colType icol)
	{
		if ((int)icol < 999)
		{
			return Finishes[(int)icol];
		}
		TFinish result;
		result = default;
		result.Colour = get_Colour(icol);
		result.Texture = get_Texture(icol);
		result.SpacingX = this[icol];
		result.SpacingY = get_SpacingY(icol);
		result.Reflects = checked((short)(int)get_Reflects(icol));
		result.Rotated = checked((short)(int)get_Rotated(icol));
		result.BrickTile = checked((short)(int)get_BrickTile(icol));
		return result;
	}

	int GlassColour()
	{
		var r = 225;
		var g = 245;
		var b = 245;
		int result = Information.RGB(r, g, b);

		return result;
	}

	/// <summary>
	/// True for index 10 and above.
	/// </summary>
	public bool InsetFrame(short index)
	{
		return index >= 10;
	}

	public bool UseFasciaColourBP
	{
		get => (Flags & 2) > 0;
		
		set
		{
			if (value)
			{
				Flags |= 2;
			}
			else
			{
				// -3 is ~2 in two's complement, so this clears only bit 2: with Flags = 7 the
				// result is 5.
				Flags &= -3;
			}
		}
	}

	public bool UseFasciaColourWC
	{
		get => (Flags & 4) > 0;
		
		set
		{
			if (value)
			{
				Flags |= 4;
			}
			else
			{
				// -5 is ~4, so this clears only bit 4: with Flags = 7 the result is 3.
				Flags &= -5;
			}
		}
	}

	public bool PlainDrawer
	{
		get => (Flags & sfPLAIN_DRAWER) > 0;
		
		set
		{
			if (value)
			{
				Flags |= sfPLAIN_DRAWER;
			}
			else
			{
				Flags &= ~(sfPLAIN_DRAWER);
			}
		}
	}
}
