/*
 * Holds a drawing grid's origin, cell spacing and cell counts, and reads or writes them as one
 * fixed binary record. The snapping code reads OriginX, OriginY, SpacingX and SpacingY from it to
 * round points onto grid lines.
 */
using System;
using Microsoft.VisualBasic;

namespace LORDETRA;

public class CGrid
{

	public int OriginX;

	public int OriginY;

	public int SpacingX;

	public int SpacingY;

	public short Height;

	public short Width;

	public bool mEnabled;


	public CGrid()
	{
		mEnabled = true;

		SpacingX = 100;
		SpacingY = 100;

		Height = 5;
		Width = 5;

		// With the defaults, 0.5 * 5 * 100 = 250, so the origin sits at the centre of a 5 by 5
		// grid of 100-unit cells.
		OriginX = checked((int)Math.Round((double)(0.5f * (float)(unchecked(Width * SpacingX)))));
		OriginY = checked((int)Math.Round((double)(0.5f * (float)(unchecked(Height * SpacingY)))));
	}

	public void FileRead(Object diskdata)
	{
		// Field order and sizes must match FileWrite: four Int32 values, then two Int16 values.
		// mEnabled is not stored.
		var bFile = (System.IO.BinaryReader)diskdata;
		OriginX = bFile.ReadInt32();
		OriginY = bFile.ReadInt32();
		SpacingX = bFile.ReadInt32();
		SpacingY = bFile.ReadInt32();
		Height = bFile.ReadInt16();
		Width = bFile.ReadInt16();

		// Rounds to the nearest multiple of 10, with halves going up, because Conversion.Int
		// floors: 347 gives Int(35.2) * 10 = 350, and -347 gives Int(-34.2) * 10 = -350.
		SpacingX = (int)(Conversion.Int((float)SpacingX / 10f + 0.5f) * 10);
		SpacingY = (int)(Conversion.Int((float)SpacingY / 10f + 0.5f) * 10);
		OriginX = (int)(Conversion.Int((float)OriginX / 10f + 0.5f) * 10);
		OriginY = (int)(Conversion.Int((float)OriginY / 10f + 0.5f) * 10);
	}

	public void FileWrite(Object diskdata)
	{
		var bFile = (System.IO.BinaryWriter)diskdata;
		bFile.Write((int)OriginX);
		bFile.Write((int)OriginY);
		bFile.Write((int)SpacingX);
		bFile.Write((int)SpacingY);
		bFile.Write((short)Height);
		bFile.Write((short)Width);
	}

	public bool Enabled
	{
		get => mEnabled;
		
		set => mEnabled = value;
	}
}
