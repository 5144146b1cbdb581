/*
 * Reads polylines from a binary stream. The constructor reads the leading Int16 as the file
 * version and rewinds to position 0, so reading starts at the beginning again.
 */
namespace LORDETRA
{
	public class PolylineReader : System.IO.BinaryReader
	{

		protected short fileVersion;

		public PolylineReader(System.IO.Stream fs) : base(fs)
		{
			fileVersion = base.ReadInt16();
			this.BaseStream.Position = 0;
		}

		internal TPolylineF ReadPolyline()
		{
			TPolylineF TPLF = default;

			TPLF.cPts = base.ReadInt32();
			int n = TPLF.cPts - 1;
			base.ReadBytes(10);
			long remaining = this.BaseStream.Length - this.BaseStream.Position;
			// Each point takes 16 bytes, so 160 bytes remaining allows at most 10 points.
			if (TPLF.cPts < 0 || TPLF.cPts > remaining / (2 * sizeof(double)))
				throw new System.IO.InvalidDataException("Polyline point count does not match the data in the file.");
			TPLF.P = new System.Drawing.PointF[n + 1];
			for (int n0 = 0, loopTo = TPLF.cPts - 1; n0 <= loopTo; n0++)
			{
				TPLF.P[n0].X = (float)base.ReadDouble();
				TPLF.P[n0].Y = (float)base.ReadDouble();
			}

			return TPLF;

		}

	}

}
