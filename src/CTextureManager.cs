/*
 * Resolves texture names to asset files, loads each one once into an OpenGL texture and binds it
 * for drawing. LoadAllTextures walks the scene's faces and models and calls LoadBindTexture.
 * LoadBindTexture skips any texture already recorded, finds its file through GetTextureFile,
 * records its key and a new GL name, then uploads the image in LoadTexture. BindTexture later
 * finds that GL name through FindTextureIndex. mTextures and mTexArray are parallel arrays counted
 * by mTexCount, and an OpenGL context must be current for construction, loading, binding and
 * Cleanup.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Tao.OpenGl;
using System.Windows.Forms;

namespace LORDETRA
{
	[global::Microsoft.VisualBasic.CompilerServices.OptionText()]
	class CTextureManager
	{
		public bool UseMipMap;
		/// <summary>
		/// Lookup key of each loaded texture; entry i describes the GL name held in mTexArray[i].
		/// </summary>
		private Texture[] mTextures;
		private int[] mTexArray;
		private int mTexCount;

		/// <summary>
		/// Returns the asset path for a texture name, or an empty string when none is found. Names
		/// starting with [APP_PATH] or [USER_PATH] are used as they are; other names get an
		/// extension by type and are searched, then searched again under FindAlt's fallback name.
		/// For example, \oak as ttNORMAL becomes \Styles\Bitmaps\oak.tex.
		/// </summary>
		public string GetTextureFile(string sTex, TextureType bType, short DoorStyleIndex = -1, bool fBrickTile = false, float sLeftSlope = 0, float sRightSlope = 0)
		{
			string sExt = "";
			short I = DoorStyleIndex;

			if (Strings.Len(sTex) == 0) return "";

			string sTexFile;
			if (sTex.StartsWith("[APP_PATH]") || sTex.StartsWith("[USER_PATH]"))
			{
				sTexFile = sTex;
				if (!modMain.AssetExists(sTexFile))
				{
					return "";
				}
			}
			else
			{
				switch (bType)
				{
				case TextureType.ttNORMAL:
					sExt = ".tex";
					break;
				case TextureType.ttBUMP:
				case TextureType.ttINVBUMP:
					sExt = ".texb";
					break;
				case TextureType.ttMASK:
					sExt = ".texo";
					break;
				default:
					break;
				}

				sTexFile = FindTextureFile(sTex, sExt, ref I);
				if (sTexFile.Length == 0)
				{
					string sAlt = FindAlt(sTex, bType);
					if (sAlt.Length != 0)
					{
						sTex = sAlt;
						sTexFile = FindTextureFile(sTex, sExt, ref I);
					}
				}
			}

			if (sTexFile.Length == 0)
			{
				// Drops the first character, the leading backslash of built-in names, so \oak as
				// ttBUMP is reported as oak.texb.
				modMain.ReportFileMissing(Strings.Right(sTex, Strings.Len(sTex) - 1) + sExt);
				return "";
			}

			return sTexFile;
		}

		/// <summary>
		/// Lists the file paths that LoadAllTextures would use at full detail, without slopes;
		/// entries can repeat and are empty for unresolved names. Also points every model at this
		/// manager.
		/// </summary>
		public List<string> GetTextureFileList()
		{
			List<string> list = new List<string>();
			bool hasInvisibleFace = false;
			foreach (CPolygon face in modMain.Scene.Faces)
			{
				if ((face.Flags & CPolygon.Flag.Invisibe) != 0)
				{
					list.Add(GetTextureFile(face.Graphic, TextureType.ttINVBUMP, face.DoorStyleIndex, false, 0, 0));
					list.Add(GetTextureFile(face.Graphic, TextureType.ttBUMP, face.DoorStyleIndex, false, 0, 0));
					list.Add(GetTextureFile(face.Texture, TextureType.ttNORMAL, -1, face.BrickTile, 0, 0));
					if ((face.Flags & CPolygon.Flag.Clean) != 0)
					{
						list.Add(GetTextureFile(face.Graphic, TextureType.ttMASK, face.DoorStyleIndex, false, 0, 0));
					}
				}
				else
				{
					list.Add(GetTextureFile(face.Graphic, TextureType.ttNORMAL, -1, face.BrickTile, 0, 0));
					list.Add(GetTextureFile(face.Texture, TextureType.ttNORMAL, -1, face.BrickTile, 0, 0));
				}
				if ((face.Flags & CPolygon.Flag.Noise) != 0)
				{
					hasInvisibleFace = true;
				}
			}
			foreach (CModel model in modMain.Scene.Models)
			{
				if (Strings.Len(model.Texture) != 0)
				{
					list.Add(GetTextureFile(model.Texture, TextureType.ttNORMAL, -1, false, 0, 0));
				}
				model.TextureManager = this;
			}
			if (hasInvisibleFace)
			{
				// For noization... a noizer by any other name...
				list.Add(GetTextureFile("\\noise", TextureType.ttNORMAL, -1, false, 0, 0));
			}
			return list;
		}

		/// <summary>
		/// Level 1 loads nothing. Levels above 2 also load the Texture of faces without the
		/// Invisibe flag, and load model textures and attach the models to this manager. Faces with
		/// the Invisibe flag always get inverted and plain bump maps, a mask when Clean is set, and
		/// their Texture.
		/// </summary>
		public void LoadAllTextures(int iDetail)
		{
			if (iDetail == 1)
			{
				return;
			}

			bool hasInvisibleFace = false;

			// First setup the textures required...
			foreach (CPolygon face in modMain.Scene.Faces)
			{
				if ((face.Flags & CPolygon.Flag.Invisibe) != 0)
				{
					LoadBindTexture(face.Graphic, TextureType.ttINVBUMP, face.DoorStyleIndex, false, face.LeftSlope, face.RightSlope);
					LoadBindTexture(face.Graphic, TextureType.ttBUMP, face.DoorStyleIndex, false, face.LeftSlope, face.RightSlope);
					if ((face.Flags & CPolygon.Flag.Clean) != 0)
					{
						LoadBindTexture(face.Graphic, TextureType.ttMASK, face.DoorStyleIndex, false, face.LeftSlope, face.RightSlope);
					}
					LoadBindTexture(face.Texture, TextureType.ttNORMAL, -1, face.BrickTile, 0, 0);
				}
				else
				{
					LoadBindTexture(face.Graphic, TextureType.ttNORMAL, -1, face.BrickTile, face.LeftSlope, face.RightSlope);
					if (iDetail > 2)
					{
						LoadBindTexture(face.Texture, TextureType.ttNORMAL, -1, face.BrickTile, 0, 0);
					}
				}
				if ((face.Flags & CPolygon.Flag.Noise) != 0)
				{
					hasInvisibleFace = true;
				}
			}
			foreach (CModel model in modMain.Scene.Models)
			{
				if (iDetail > 2)
				{
					if (Strings.Len(model.Texture) != 0)
					{
						LoadBindTexture(model.Texture, TextureType.ttNORMAL);
					}
					model.TextureManager = this;
				}
			}
			if (hasInvisibleFace)
			{
				// For noization... a noizer by any other name...
				LoadBindTexture("\\noise", TextureType.ttNORMAL, -1, false, 0, 0);
			}
		}

		/// <summary>
		/// Does nothing when an entry with the same key already exists. Nothing is recorded for an
		/// empty name or a missing file, so a later call tries again.
		/// </summary>
		public void LoadBindTexture(string sTex, TextureType bType, short DoorStyleIndex = -1, bool fBrickTile = false, float sLeftSlope = 0, float sRightSlope = 0)
		{
			short I = DoorStyleIndex;

			if (Strings.Len(sTex) == 0) return;
			if (FindTextureIndex(sTex, bType, I, fBrickTile, sLeftSlope, sRightSlope) > 0)
			{
				return;
			}

			modMain.LogMessage("Loading texture... " + sTex);

			string sPath = GetTextureFile(sTex, bType, I);
			if (sPath.Length != 0)
			{
				bool fMipMap, fInBuiltPath;
				if (sTex.StartsWith("[APP_PATH]") || sTex.StartsWith("[USER_PATH]"))
				{
					fMipMap = bType == TextureType.ttBUMP || bType == TextureType.ttINVBUMP;
					fInBuiltPath = false;
				}
				else
				{
					switch (sTex.ToLower())
					{
					case "\\parquet":
					case "\\planks":
					case "\\oak":
					case "\\pine":
					case "\\hessian":
					case "\\stripe":
					case "\\stucco":
					case "\\tile":
					case "\\tile_m1":
					case "\\tile_m2":
					case "\\tile_m3":
					case "\\tile_m4":
					case "\\tile_g":
					case "\\tile_r":
					case "\\octagonal":
					case "\\2tile":
					case "\\tileab":
					case "\\tile_w":
					case "\\2tile_w":
					case "\\sink":
					case "\\sink2":
					case "\\sink1b":
					case "\\sink2b":
					case "\\sink2bd":
					case "\\sinkh":
					case "\\sink2h":
					case "\\sink2bdh":
						// Only these built-in names follow UseMipMap; every other texture is
						// mipmapped only when it is a bump map.
						fMipMap = UseMipMap;
						break;
					default:
						fMipMap = bType == TextureType.ttBUMP || bType == TextureType.ttINVBUMP;
						break;
					}
					fInBuiltPath = true;
				}

				// Now add the texture name to the list of textures...
				Array.Resize(ref mTextures, mTexCount + 1);
				// Both arrays grow by one per load, so index mTexCount refers to the same texture
				// in each.
				Array.Resize(ref mTexArray, mTexCount + 1);

				mTextures[mTexCount].Name = sTex;
				mTextures[mTexCount].Type = bType;
				mTextures[mTexCount].FolderIndex = I;
				mTextures[mTexCount].BrickTile = fBrickTile;
				mTextures[mTexCount].LeftSlope = sLeftSlope;
				mTextures[mTexCount].RightSlope = sRightSlope;

				int texID;
				Gl.glGenTextures(1, out texID);
				mTexArray[mTexCount] = texID;
				// The new name must be bound before LoadTexture, whose parameter and upload calls
				// act on the bound texture.
				Gl.glBindTexture(Gl.GL_TEXTURE_2D, texID);

				mTexCount++;

				LoadTexture(sPath, bType, fMipMap, fInBuiltPath, fBrickTile, sLeftSlope, sRightSlope);
			}
		}

		/// <summary>
		/// Reads the image and reshapes and adjusts it by type, then uploads it to the currently
		/// bound texture.
		/// </summary>
		private void LoadTexture(string texpath, TextureType bType, bool fMipMap, bool fInBuiltPath, bool fBrickTile, float sLeftSlope, float sRightSlope)
		{
			CImage img = new CImage(texpath, fInBuiltPath);

			if (sLeftSlope > 0 | sRightSlope > 0 )
			{
				img.SlopeImage(sLeftSlope, sRightSlope);
			}
			
			// Brick tiling applies only to normal textures; an inverted bump map is inverted and
			// then halved in brightness, and a bump map is only halved.
			if (bType == TextureType.ttNORMAL & fBrickTile) 
			{
				img.BrickTile();
			}
			else if (bType == TextureType.ttINVBUMP)
			{
				img.Invert();
				img.HalfBrightness();
			}
			else if (bType == TextureType.ttBUMP)
			{
                img.HalfBrightness();
			}

			// Bump maps keep OpenGL's default wrap mode.
			if (bType != TextureType.ttBUMP && bType != TextureType.ttINVBUMP)
			{
				Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_S, Gl.GL_REPEAT);
				Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_T, Gl.GL_REPEAT);
			}
			
			if (fMipMap)
			{
				Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
				Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR_MIPMAP_LINEAR);
				// The mipmap path uploads data in the format given by img.BytesPerPixel.
				int mipFormat = img.BytesPerPixel == 1 ? Gl.GL_LUMINANCE : img.BytesPerPixel == 2 ? Gl.GL_LUMINANCE_ALPHA : img.BytesPerPixel == 3 ? Gl.GL_RGB : Gl.GL_RGBA;
				// A 3-byte image becomes GL_RGB with 3 components, and any size above 3 is
				// uploaded as RGBA with 4 components.
				int mipComponents = mipFormat == Gl.GL_RGBA ? 4 : (int)img.BytesPerPixel;
				Glu.gluBuild2DMipmaps(Gl.GL_TEXTURE_2D, mipComponents, (int)img.Width, (int)img.Height, mipFormat, Gl.GL_UNSIGNED_BYTE, img.BitmapData);
			}
			else
			{
				Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
				Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR);

				if (img.BytesPerPixel == 1)
				{
					Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, 1, (int)img.Width, (int)img.Height, 0, Gl.GL_LUMINANCE, Gl.GL_UNSIGNED_BYTE, img.BitmapData);
				}
				else if (img.BytesPerPixel == 2)
				{
					Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, 2, (int)img.Width, (int)img.Height, 0, Gl.GL_LUMINANCE_ALPHA, Gl.GL_UNSIGNED_BYTE, img.BitmapData);
				}
				else if (img.BytesPerPixel == 3)
				{
					Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, 3, (int)img.Width, (int)img.Height, 0, Gl.GL_RGB, Gl.GL_UNSIGNED_BYTE, img.BitmapData);
				}
				else
				{
					Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, 4, (int)img.Width, (int)img.Height, 0, Gl.GL_RGBA, Gl.GL_UNSIGNED_BYTE, img.BitmapData);
				}
			}
		}
		/// <summary>
		/// Tries FindAlt's fallback name when the key is not found. If neither name is loaded the
		/// index stays 0 and the previous binding remains, since empty names are never recorded.
		/// </summary>
		public void BindTexture(string sTex, TextureType bType = TextureType.ttNORMAL, short DoorStyleIndex = -1, bool fBrickTile = false, float sLeftSlope = 0, float sRightSlope = 0)
		{
			int index = FindTextureIndex(sTex, bType, DoorStyleIndex, fBrickTile, sLeftSlope, sRightSlope);
			if (index == 0)
			{
				sTex = FindAlt(sTex, bType);
				index = FindTextureIndex(sTex, bType, DoorStyleIndex, fBrickTile, sLeftSlope, sRightSlope);
			}

			if (index > 0)
			{
				Gl.glBindTexture(Gl.GL_TEXTURE_2D, index);
			}
		}

		public CTextureManager()
		{
			// Rows are read with 1-byte alignment, so rows whose length is not a multiple of 4,
			// such as 3-byte RGB at odd widths, are not read as padded.
			Gl.glPixelStorei(Gl.GL_UNPACK_ALIGNMENT, 1);
		}

		public void Cleanup()
		{
			if (mTexCount > 0)
			{
				Gl.glDeleteTextures(mTexCount, mTexArray);
			}
		}

		/// <summary>
		/// Tries \Styles\Bitmaps first and sets FolderIndex to -1 on a hit. Otherwise, if
		/// FolderIndex is not negative, it tries the \Styles\ subfolder named by modMain.Def at
		/// that index.
		/// </summary>
		private string FindTextureFile(string sTex, string sExt, ref short FolderIndex)
		{
			string sTexFile;

			sTexFile = "\\Styles\\Bitmaps" + sTex + sExt;
			if (modMain.AssetExists( sTexFile))
			{
				FolderIndex = -1;
				return sTexFile;
			}
			else if (FolderIndex < 0) {
				return string.Empty;
			}
			
			sTexFile = "\\Styles\\" + modMain.Def[FolderIndex] + sTex + sExt;
			if (modMain.AssetExists(sTexFile))
			{
				return sTexFile;
			}
			return string.Empty;
		}

		/// <summary>
		/// Linear search. An entry matches on name, ignoring case, and on equal type, brick-tile
		/// flag and exact slopes, with a folder index of -1 or FolderIndex. Returns 0 when nothing
		/// matches, a name glGenTextures never hands out.
		/// </summary>
		private int FindTextureIndex(string sTex, TextureType bType, short FolderIndex, bool fBrickTile = false, float sLeftSlope = 0, float sRightSlope = 0)
		{
			int i;
			int tmp = default;
			int cnt = 0;
			int stp = mTexCount - 1;

			for (i = cnt; i <= stp; i++)
			{
				if (string.Compare(mTextures[i].Name, sTex, true) == 0 && mTextures[i].Type == bType && mTextures[i].BrickTile == fBrickTile && mTextures[i].LeftSlope == sLeftSlope && mTextures[i].RightSlope == sRightSlope && ((mTextures[i].FolderIndex == -1) | (mTextures[i].FolderIndex == FolderIndex)))
				{
					tmp = mTexArray[i];
					break;
				}
			}

			return tmp;
		}

		/// <summary>
		/// Maps door variants to a base name, for example \RDoorMF to \RDoor. Masks and unlisted
		/// names get an empty string.
		/// </summary>
		private string FindAlt(string sTex, TextureType bType)
		{
			if (bType == TextureType.ttMASK) return string.Empty;

			switch ((sTex ?? string.Empty).ToLower())
			{
				case "\\sdoorg":
				case "\\sdoorm":
					return "\\SDoor";
				case "\\rdoorg":
				case "\\rdoorm":
				case "\\rdoormf":
					return "\\RDoor";
				case "\\doorm":
				case "\\doormu":
					return "\\Door72N";
				case "\\doormw":
					return "\\Door72";
				default:
					return string.Empty;
			}
		}

		private struct Texture
		{
			public string Name;
			public TextureType Type;
			public bool BrickTile;
			public short FolderIndex;
			public float LeftSlope, RightSlope;
		}

		public enum TextureType
		{
			ttNORMAL = 0,
			ttBUMP = 1,
			ttINVBUMP = 2,
			ttMASK = 4
		}
	}
}
