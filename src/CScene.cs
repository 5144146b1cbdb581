/*
 * Collects the pieces of a scene (faces, shadow planes, handles, WC handles, legs, models and
 * lights) in separate collections and filters them against planes. AddFace numbers each face as it
 * is added. AddFace and AddShadowPlane both test the room's light position against the polygon's
 * plane before storing. Each Clip method builds a new collection of the members that pass a
 * threshold on the plane equation a·x + b·y + c·z + D, evaluated at a representative point.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Drawing;
using Microsoft.VisualBasic.CompilerServices;

namespace LORDETRA
{
	internal class CScene
	{

		private Collection mcolFaces;
		private Collection mcolShadowPlanes;
		private Collection mcolHandles;
		private Collection mcolWCHandles;
		private Collection mcolLegs;
		private Collection mcolModels;
		private Collection mcolLights;
		private float[] mLightPos;
		/// <summary>
		/// Running count of added faces. It is incremented before use, so the first face gets ID
		/// "1". The checked block makes it throw on overflow rather than wrap.
		/// </summary>
		private int mPgonCount;

		public CScene()
					: base()
		{

			mLightPos = new float[3];

			mcolFaces = new Collection();
			mcolHandles = new Collection();
			mcolWCHandles = new Collection();
			mcolLegs = new Collection();
			mcolModels = new Collection();
			mcolShadowPlanes = new Collection();
			mcolLights = new Collection();
		}

		public void AddFace(LORDETRA.CPolygon pgon, bool calculateData = true)
		{
			checked
			{
				mPgonCount++;
			}
			pgon.ID = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(mPgonCount);
			// When calculateData is false, the light test below uses whatever Plane the polygon
			// already carries.
			if (calculateData)
			{
				pgon.CalcData();
			}
			// Clears the bit with value 2 when the room light lies within 10 plane units of the
			// face, e.g. Flags 6 becomes 4. Faces without that bit are stored unchanged.
			if ((pgon.Flags & 2) > 0 && NearPlane(modMain.Room.LightPos, pgon.Plane))
			{
				pgon.Flags = (short)(pgon.Flags & ~2);
			}
			mcolFaces.Add(pgon);
		}

		public void AddShadowPlane(LORDETRA.CPolygon pgon)
		{
			// A plane is kept only if the room light is strictly on its positive side. A light
			// exactly on the plane is rejected, and the polygon is dropped without notice.
			if (FacingLight(modMain.Room.LightPos, pgon.Plane))
			{
				mcolShadowPlanes.Add(pgon);
			}
		}

		public void AddHandle(float X, float Y, float Z, float Ay, float Az = 0f, bool fDrawer = false, bool fSmall = false, bool useDefault = false, bool toggleable = false)
		{
			LORDETRA.CPoint Pnt = new LORDETRA.CPoint();
			// Init takes its bool arguments by ref, so they must be variables. AddWCHandle and
			// AddLeg declare locals for the same reason.
			Pnt.Init(X, Y, Z, Ay, Az, ref fDrawer, ref fSmall, ref useDefault);
			if (toggleable)
			{
				// A toggleable handle is marked with the fascia polygon flag.
				Pnt.addFlag(LORDETRA.CPolygon.PolygonFlag.PF_FASCIA);
			}
			mcolHandles.Add(Pnt);
		}

		public void AddWCHandle(float X, float Y, float Z, float Ay)
		{
			LORDETRA.CPoint Pnt = new LORDETRA.CPoint();
			bool fDrawer = false;
			bool fSmall = false;
			bool useDefault = false;
			Pnt.Init(X, Y, Z, Ay, 0f, ref fDrawer, ref fSmall, ref useDefault);
			mcolWCHandles.Add(Pnt);
		}

		public void AddLeg(float X, float Y, float Z)
		{
			LORDETRA.CPoint Pnt = new LORDETRA.CPoint();
			bool fDrawer = false;
			bool fSmall = false;
			bool useDefault = false;
			Pnt.Init(X, Y, Z, 0f, 0f, ref fDrawer, ref fSmall, ref useDefault);
			mcolLegs.Add(Pnt);
		}

		public void AddModel(LORDETRA.CModel model)
		{
			mcolModels.Add(model);
		}

		public void AddLight(float X, float Y, float Z, int colour, LORDETRA.CLightSource.LightTypeEnum lightType)
		{
			LORDETRA.CLightSource light = new LORDETRA.CLightSource();
			light.Init(X, Y, Z, colour, lightType);
			mcolLights.Add(light);
		}

		public void AddLight(float X, float Y, float Z)
		{
			// Defaults to the colour manager's gray and a three-point light.
			AddLight(X, Y, Z, modMain.cMan.get_Colour(LORDETRA.colType.colGRAY), (CLightSource.LightTypeEnum.LS_THREEPOINT));
		}

		/// <summary>
		/// Returns the stored collection itself, not a copy, as do the other collection properties,
		/// so changes made by callers affect the scene.
		/// </summary>
		public Collection Faces
		{
			get
			{
				Collection functionReturnValue = default(Collection);
				functionReturnValue = mcolFaces;
				return functionReturnValue;
			}
		}

		public Collection ShadowPlanes
		{
			get
			{
				Collection functionReturnValue = default(Collection);
				functionReturnValue = mcolShadowPlanes;
				return functionReturnValue;
			}
		}

		public Collection HandlesCol
		{
			get
			{
				Collection functionReturnValue = default(Collection);
				functionReturnValue = mcolHandles;
				return functionReturnValue;
			}
		}

		public Collection WCHandles
		{
			get
			{
				Collection functionReturnValue = default(Collection);
				functionReturnValue = mcolWCHandles;
				return functionReturnValue;
			}
		}

		public Collection Legs
		{
			get
			{
				Collection functionReturnValue = default(Collection);
				functionReturnValue = mcolLegs;
				return functionReturnValue;
			}
		}

		public Collection Models
		{
			get
			{
				Collection functionReturnValue = default(Collection);
				functionReturnValue = mcolModels;
				return functionReturnValue;
			}
		}

		public Collection Lights
		{
			get
			{
				Collection functionReturnValue = default(Collection);
				functionReturnValue = mcolLights;
				return functionReturnValue;
			}
		}

		private bool NearPlane(LORDETRA.Point3D P, LORDETRA.Plane3D ShadowPlane)
		{
			bool functionReturnValue = default(bool);
			// Absolute value of the plane equation at P. For example, plane y = 100 (B = 1, D =
			// -100) and P.Y = 105 give 5, which is under 10, so P counts as near.
			double d = Math.Abs((ShadowPlane.a * P.X) + (ShadowPlane.B * P.Y) + (ShadowPlane.c * P.Z) + ShadowPlane.D);
			functionReturnValue = d < 10;
			return functionReturnValue;
		}

		private bool FacingLight(LORDETRA.Point3D P, LORDETRA.Plane3D ShadowPlane)
		{
			bool functionReturnValue = default(bool);
			// Signed value that must be strictly positive; a point lying exactly on the plane
			// counts as not facing.
			double d = (ShadowPlane.a * P.X) + (ShadowPlane.B * P.Y) + (ShadowPlane.c * P.Z) + ShadowPlane.D;
			functionReturnValue = d > 0;
			return functionReturnValue;
		}

		/// <summary>
		/// Keeps a face only if every vertex has a plane value of at least -20, so faces slightly
		/// behind the plane survive.
		/// </summary>
		internal Collection ClipFaces(LORDETRA.Plane3D ShadowPlane)
		{
			Collection functionReturnValue = default(Collection);
			functionReturnValue = new Collection();
			LORDETRA.CPolygon pgon = default(LORDETRA.CPolygon);
			LORDETRA.Point3D[] pnts = new LORDETRA.Point3D[1];
			bool ok = false;
			double d = 0;
			var _ref = mcolFaces;
			foreach (LORDETRA.CPolygon __pgon in _ref)
            {
				pgon = __pgon;
				pnts = pgon.GetPoints();
				ok = true;
				int index = 0;
				checked
				{
					// UBound is -1 for an empty point array, so the loop is skipped and such a
					// face is kept.
					int endIndex = Information.UBound(pnts, 1);
					while (index <= endIndex)
                    {
						d = (ShadowPlane.a * pnts[index].X) + (ShadowPlane.B * pnts[index].Y) + (ShadowPlane.c * pnts[index].Z) + ShadowPlane.D;
						// Vertex values 5, -10 and -25 pass, pass, then fail at the third, and the
						// break skips any remaining vertices.
						ok = ok & d >= -20;
						if (!ok)
                        {
							break;
                        }
						index += 1;
					}
				}
				if (ok)
                {
					functionReturnValue.Add(pgon);
                }
			}
			return functionReturnValue;
		}

		/// <summary>
		/// A model is tested only at its CentrePoint, so it is kept or dropped as a whole. A value
		/// of zero counts as behind the plane.
		/// </summary>
		internal Collection ClipModels(LORDETRA.Plane3D ShadowPlane)
		{
			Collection functionReturnValue = default(Collection);
			functionReturnValue = new Collection();
			LORDETRA.CModel model = default(LORDETRA.CModel);
			LORDETRA.Point3D pnt;
			double d = 0;
			var _ref = mcolModels;
			foreach (LORDETRA.CModel __model in _ref)
            {
				model = __model;
				pnt = model.CentrePoint;
				d = (ShadowPlane.a * pnt.X) + (ShadowPlane.B * pnt.Y) + (ShadowPlane.c * pnt.Z) + ShadowPlane.D;
				if (d > 0)
                {
					functionReturnValue.Add(model);
                }
			}
			return functionReturnValue;
		}

		internal Collection ClipLegs(LORDETRA.Plane3D ShadowPlane)
		{
			Collection functionReturnValue = default(Collection);
			functionReturnValue = new Collection();
			LORDETRA.CPoint pnt = default(LORDETRA.CPoint);
			LORDETRA.Point3D P;
			double d = 0;
			var _ref = mcolLegs;
			foreach (LORDETRA.CPoint __pnt in _ref)
            {
				pnt = __pnt;
				P.X = pnt.X;
				// Tests the leg at half the room's PLHeight above its Y. With PLHeight 150 and Y
				// 0, the point checked is at Y 75.
				P.Y = pnt.Y + modMain.Room.PLHeight / 2f;
				P.Z = pnt.Z;
				d = (ShadowPlane.a * P.X) + (ShadowPlane.B * P.Y) + (ShadowPlane.c * P.Z) + ShadowPlane.D;
				if (d > 0)
                {
					functionReturnValue.Add(pnt);
                }
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Unlike the other Clip methods, this keeps handles near the plane (absolute value under
		/// 10) on either side, not those in front of it.
		/// </summary>
		internal Collection ClipHandles(LORDETRA.Plane3D ShadowPlane)
		{
			Collection functionReturnValue = default(Collection);
			functionReturnValue = new Collection();
			LORDETRA.CPoint pnt = default(LORDETRA.CPoint);
			LORDETRA.Point3D P;
			var _ref = mcolHandles;
			foreach (LORDETRA.CPoint __pnt in _ref)
            {
				pnt = __pnt;
				P.X = pnt.X;
				P.Y = pnt.Y;
				P.Z = pnt.Z;
				if (NearPlane(P, ShadowPlane))
                {
					functionReturnValue.Add(pnt);
                }
			}
			return functionReturnValue;
		}

		/// <summary>
		/// True if any light qualifies. With no lights it returns false.
		/// </summary>
		private bool NearSpotLight(LORDETRA.CPolygon pgon)
		{
			bool functionReturnValue = default(bool);
			bool ok = false;
			switch (pgon.FaceType)
			{
				// For room faces, a light qualifies when its plane value is strictly between 0 and
				// 600, that is, in front of the face and within that range.
				case LORDETRA.CPolygon.FaceTypeEnum.ftROOM:

					var _ref = mcolLights;
					foreach (LORDETRA.CPoint __light in _ref)
                    {
						LORDETRA.CPoint light = __light;
						LORDETRA.Plane3D plane = pgon.Plane;
						double d = (plane.a * light.X) + (plane.B * light.Y) + (plane.c * light.Z) + plane.D;
						ok = d > 0 & d < 600;
						if (ok)
                        {
							break;
						}
                    }
					break;
				default:
					//not room object, check distance to the face outline
					LORDETRA.Point3D[] pts = pgon.GetPoints();
					// The outline is projected onto the X–Z plane by dropping Y. The array length
					// is UBound + 1, one entry per vertex.
					PointF[] ptfArray = new PointF[checked(Information.UBound(pts, 1) + 1)];
					PointF ptf = default(PointF);
					int index = 0;
					checked
					{
						int endIndex = Information.UBound(pts, 1);
						while (index <= endIndex)
                        {
							ptfArray[index].X = pts[index].X;
							ptfArray[index].Y = pts[index].Z;
							index += 1;
						}
					}

					var _ref2 = mcolLights;
					foreach (LORDETRA.CPoint __light in _ref2)
                    {
						LORDETRA.CPoint light = __light;
						ptf.X = light.X;
						ptf.Y = light.Z;
						// The light is projected the same way and checked against the 2D outline
						// with a tolerance of 1000.
						ok = modFunctions.PtNearPolygon(ptf, ptfArray, 1000f);
						if (ok)
                        {
							break;
						}
                    }

					break;
			}
			functionReturnValue = ok;
			return functionReturnValue;
		}

		/// <summary>
		/// False when no handles are stored. Stops at the first small handle.
		/// </summary>
		public bool HasSmallHandle()
		{
			bool functionReturnValue = default(bool);
			var _ref = mcolHandles;
			foreach (LORDETRA.CPoint pnt in _ref)
            {
				if (pnt.Small)
                {
					functionReturnValue = true;
					break;
				}
            }
			return functionReturnValue;
		}

		/// <summary>
		/// Same scan as HasSmallHandle, but testing UseDefault instead.
		/// </summary>
		public bool HasDefaultHandle()
		{
			bool functionReturnValue = default(bool);
			var _ref = mcolHandles;
			foreach (LORDETRA.CPoint pnt in _ref)
            {
				if (pnt.UseDefault)
                {
					functionReturnValue = true;
					break;
				}
            }
			return functionReturnValue;
		}
	}
}
