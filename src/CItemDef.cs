/*
 * Builds the 3D geometry for one front item of a unit, such as a door, drawer or panel, and adds
 * it to modMain.Scene. The text constructor reads the item's definition line by line from a
 * StringReader. BuildFace then maps the unit's base and top outlines onto the item's own part of
 * the front, using L and W as fractions along the run and GetDim for heights. BuildItem passes the
 * result to a handle, strip or plain builder, and each of these emits polygons through AddObject
 * and handles through Scene.AddHandle. GetGraphic picks a size variant and sets the mfShort,
 * mfTall and mfNarrow flags, which GetPos reads later, so GetGraphic must run before GetPos for
 * the face-table columns to match the current item.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LORDETRA
{
	[OptionText]
	public partial class CItemDef
	{
		/// <summary>
		/// Name of the front graphic, taken from the first definition line. It is compared
		/// case-insensitively against fixed names to choose the builder, the texture variant and
		/// the colour type.
		/// </summary>
		public string Graphic;

		private string mFaceName;

		/// <summary>
		/// Finish used for every colUDOOR polygon in AddObject; the other colour types take their
		/// finish from modMain.cMan instead.
		/// </summary>
		private TFinish mFinish;

		/// <summary>
		/// Selects the face table that GetPos reads, the inset-frame test in GetDim and the strip
		/// layout when it equals 2, and is copied onto polygons that carry flag 256.
		/// </summary>
		public short mDoorStyleIndex;

		/// <summary>
		/// Parsed with Val as a fraction of the base run where the item starts. With L = "0.5" on a
		/// 600-long front, the item begins 300 along it.
		/// </summary>
		public string L;

		/// <summary>
		/// Token handed to GetDim to get how far below the unit top the item's top sits.
		/// </summary>
		public string T;

		/// <summary>
		/// Parsed with Val as the fraction of the run the item covers, measured from where L puts
		/// it.
		/// </summary>
		public string W;

		/// <summary>
		/// Token handed to GetDim to get the item's height below its top edge.
		/// </summary>
		public string H;

		/// <summary>
		/// Number of handle lines read by the constructor. Zero sends the item to BuildOtherItem; a
		/// negative value in the file sets forceHandles and is stored as zero.
		/// </summary>
		private int NumHandles;

		private bool forceHandles;

		/// <summary>
		/// Only takes effect together with the toggleable argument, and then adds flag 16384 to the
		/// item's polygons.
		/// </summary>
		private bool hideable;

		/// <summary>
		/// When set and a unit is supplied, BuildFace moves the whole outline 20 units in the
		/// unit's rotated direction.
		/// </summary>
		private bool offset;

		/// <summary>
		/// Selects the alternative height branch in BuildFace.
		/// </summary>
		public bool heightCorrect;

		/// <summary>
		/// One entry per handle line; GetPos fills in the resolved fractions and alignment for each
		/// entry in place.
		/// </summary>
		private CItemDef.HandleDef[] HandlesA;

		/// <summary>
		/// Bit tfVERTICALSTRIP selects BuildStripItemV over BuildStripItem.
		/// </summary>
		private int Flags;

		/// <summary>
		/// These three size flags are only ever set to true, by GetGraphic, so they persist across
		/// later calls on the same instance. GetPos reads them to choose face-table columns.
		/// </summary>
		private bool mfNarrow;

		private bool mfTall;

		private bool mfShort;

		/// <summary>
		/// Vertical shift for a handle, indexed by handle type 0 to 5. It is added for Bottom
		/// alignment and subtracted for Top. For example, type 4 with Bottom alignment raises the
		/// handle by 112.
		/// </summary>
		private float[] VADJ = new float[]
		{
			0f,
			0f,
			75f,
			75f,
			112f,
			130f,
			0f
		};

		/// <summary>
		/// Bit tested in Flags by BuildItem.
		/// </summary>
		private const int tfVERTICALSTRIP = 1;

		private const int tfOUTER3DOOR = 2;

		private const int numHANDLETYPES = 5;

		private static bool useLastSide;

		private static bool previousHandleSideRight;

		/// <summary>
		/// Reads the definition in a fixed line order: the graphic, then "L,T,W,H", then the handle
		/// count, then the hideable, offset and heightCorrect flags (each 1 or other), then one
		/// line per handle. Conversions.ToInteger throws on a line that is not numeric, and a size
		/// line with fewer than four comma fields throws an index error.
		/// </summary>
		internal CItemDef(StringReader sr, string Suffix, string FaceName, short DoorStyleIndex, TFinish Finish, int index)
		{
			this.Graphic = sr.ReadLine();
			this.mFinish = Finish;
			this.mDoorStyleIndex = DoorStyleIndex;
			this.mFaceName = FaceName;
			// The limit of 4 keeps any further commas inside the fourth field.
			string[] collection = Strings.Split(sr.ReadLine(), ",", 4, CompareMethod.Text);
			this.L = collection[0];
			this.T = collection[1];
			this.W = collection[2];
			this.H = collection[3];
			this.NumHandles = Conversions.ToInteger(sr.ReadLine());
			// A negative count records forceHandles and is clamped to zero, so no handle lines are
			// read.
			if (this.NumHandles < 0)
			{
				this.forceHandles = true;
				this.NumHandles = 0;
			}
			else
			{
				this.forceHandles = false;
			}
			if (Conversions.ToInteger(sr.ReadLine()) == 1)
			{
				this.hideable = true;
			}
			else
			{
				this.hideable = false;
			}
			int num = Conversions.ToInteger(sr.ReadLine());
			checked
			{
				if (num == 1)
				{
					this.offset = true;
				}
				else
				{
					this.offset = false;
				}
				int num2 = Conversions.ToInteger(sr.ReadLine());
				if (num2 == 1)
				{
					this.heightCorrect = true;
				}
				else
				{
					this.heightCorrect = false;
				}
				// NumHandles - 1 + 1 sizes the array to exactly NumHandles; a count of zero gives
				// an empty array.
				this.HandlesA = new CItemDef.HandleDef[this.NumHandles - 1 + 1];
				int num3 = 0;
				int num4 = this.NumHandles - 1;
				for (int i = num3; i <= num4; i++)
				{
					// Each handle line is "flag L T Az", split on spaces into at most four fields,
					// so Az keeps any remaining text.
					string[] array = Strings.Split(sr.ReadLine(), " ", 4, CompareMethod.Text);
					int num5 = i;
					// Only the value 1 marks a drawer handle; any other value leaves the struct
					// default of false.
					if (Conversions.ToInteger(array[0]) == 1)
					{
						this.HandlesA[num5].DrawerHandle = true;
					}
					this.HandlesA[num5].L = array[1];
					this.HandlesA[num5].T = array[2];
					this.HandlesA[num5].Az = Conversions.ToSingle(array[3]);
				}
			}
		}

		/// <summary>
		/// Covers the whole front: L = 0 and W = 1 keep the full run, T = "0" gives no drop, and H
		/// = "1" gives the full height through GetDim's Val fallback. With no handles the item goes
		/// to BuildOtherItem, and hideable and offset stay false.
		/// </summary>
		internal CItemDef(string G1, short DoorStyleIndex, TFinish Finish)
		{
			this.Graphic = G1;
			this.mFinish = Finish;
			this.mDoorStyleIndex = DoorStyleIndex;
			this.L = "0";
			this.T = "0";
			this.W = "1";
			this.H = "1";
			this.NumHandles = 0;
		}

		/// <summary>
		/// Averages the X and Z of the points into the Vec2's X and Y, so it works in the floor
		/// plane. Points at X 0 and 600 give X 300.
		/// </summary>
		internal Vec2 calculateCentroid(ref Point3D[] points)
		{
			Vec2 vec = new Vec2();
			int num = 0;
			checked
			{
				int num2 = points.Length - 1;
				for (int i = num; i <= num2; i++)
				{
					vec.X += points[i].X;
					vec.Y += points[i].Z;
				}
				vec.X /= (float)points.Length;
				vec.Y /= (float)points.Length;
				return vec;
			}
		}

		/// <summary>
		/// bv and tv are the unit's base and top outlines. Index 0 and the last index are the end
		/// points, and indices 1 to num-1 are the face points. It builds array (the item's base)
		/// and array2 (the item's top), then draws them. It returns true when unit.ceilingIntersect
		/// reports a hit, and the same value is passed to BuildItem as forceHandleOff. A unit must
		/// be supplied whenever slidingdoor is true, because that branch dereferences it without a
		/// check.
		/// </summary>
		internal bool BuildFace(Point3D[] bv, Point3D[] tv, bool fHand, bool ShowReflections, float fasciaOffset, int top, int bot, [Optional] [DefaultParameterValue(false)] bool toggleable, [Optional] [DefaultParameterValue(null)] ref CUnit unit, [Optional] [DefaultParameterValue(false)] ref bool slidingdoor)
		{
			checked
			{
				bool result = false;
				int num = Information.UBound(bv, 1);
				Point3D[] array = new Point3D[num + 1];
				Point3D[] array2 = new Point3D[num + 1];
				int num2 = 1;
				int num3 = num - 1;
				for (int i = num2; i <= num3; i++)
				{
					// Face point 1 is moved along the run bv[1]→bv[num-1] by L, and the other face
					// points keep their offsets from bv[1] scaled by W. With L = 0.5, W = 0.5,
					// bv[1].X = 0 and bv[num-1].X = 600, point 1 lands at 300 and a face point at
					// X 400 lands at 500.
					if (i == 1)
					{
						array[1].X = bv[1].X + (float)Conversion.Val(this.L) * (bv[num - 1].X - bv[1].X);
						array[1].Z = bv[1].Z + (float)Conversion.Val(this.L) * (bv[num - 1].Z - bv[1].Z);
					}
					else
					{
						array[i].X = array[1].X + (float)Conversion.Val(this.W) * (bv[i].X - bv[1].X);
						array[i].Z = array[1].Z + (float)Conversion.Val(this.W) * (bv[i].Z - bv[1].Z);
					}
					bool heightCorrect = this.heightCorrect;
					if (heightCorrect)
					{
						// T is read here with Val, and a named token such as "TD" counts as
						// non-zero. The heights themselves go through GetDim, where named tokens
						// are accepted.
						if (Versioned.IsNumeric(this.T) && Conversion.Val(this.T) == 0.0)
						{
							array2[i].Y = tv[i].Y - this.GetDim(tv[i].Y - bv[i].Y, this.T);
							array[i].Y = 845.5f;
						}
						else
						{
							array2[i].Y = tv[i].Y - this.GetDim(tv[i].Y - bv[i].Y, this.T);
							array[i].Y = array2[i].Y - this.GetDim(tv[i].Y - bv[i].Y, this.H);
							array2[i].Y = 845.5f;
						}
					}
					else
					{
						// The top is the unit top less GetDim of T, and the base is that top less
						// GetDim of H. For tv.Y = 720, bv.Y = 0, T = "0" and H = "0.5", this gives
						// a top of 720 and a base of 360.
						array2[i].Y = tv[i].Y - this.GetDim(tv[i].Y - bv[i].Y, this.T);
						array[i].Y = array2[i].Y - this.GetDim(tv[i].Y - bv[i].Y, this.H);
					}
					array2[i].X = array[i].X;
					array2[i].Z = array[i].Z;
				}
				// The end points are placed on the run bv[0]→bv[num] with the same L and W
				// fractions, and take face point 1's base height so the outline stays level.
				array[0].X = bv[0].X + (float)Conversion.Val(this.L) * (bv[num].X - bv[0].X);
				array[0].Y = array[1].Y;
				array[0].Z = bv[0].Z + (float)Conversion.Val(this.L) * (bv[num].Z - bv[0].Z);
				array[num].X = array[0].X + (float)Conversion.Val(this.W) * (bv[num].X - bv[0].X);
				array[num].Y = array[1].Y;
				array[num].Z = array[0].Z + (float)Conversion.Val(this.W) * (bv[num].Z - bv[0].Z);
				// The top end points copy the base end points and then take the Y of the
				// neighbouring top face point.
				array2[num] = array[num];
				array2[num].Y = array2[num - 1].Y;
				array2[0] = array[0];
				array2[0].Y = array2[1].Y;
				if (unit != null && this.offset)
				{
					// A 20-unit offset is rotated by unitOrientation, converted from degrees to
					// radians (π/180), and applied to every base and top point.
					Vec2 vec = new Vec2(0f, 20f);
					vec.rotate((float)(unit.unitOrientation * 0.017453292519943278));
					int num4 = 0;
					int num5 = num;
					for (int j = num4; j <= num5; j++)
					{
						array[j].X += vec.X;
						array[j].Z += vec.Y;
						array2[j].X += vec.X;
						array2[j].Z += vec.Y;
					}
				}
				if (slidingdoor)
				{
					// The separator model is sized unit.Width*W + 1 wide and item height + 1 tall,
					// and placed at the centroid of the base outline at base height with the
					// unit's rotation.
					CModel cModel = new CModel();
					Vec2 vec2 = this.calculateCentroid(ref array);
					TFinish finishSlidingDoorFrame = unit.GetFinishSlidingDoorFrame();
					float num10 = unit.Width * (float)Conversion.Val(this.W) + 1f;
					float num11 = array2[0].Y - array[0].Y + 1f;
					cModel.CreateAsSubModel("\\OBJ\\slidingSeperatorHorizontal", (short)Math.Round((double)num10), 40, (short)Math.Round((double)num11), vec2.X, vec2.Y, (int)Math.Round((double)array[0].Y), unit.unitOrientation, finishSlidingDoorFrame.Colour, finishSlidingDoorFrame.Texture, "robe", 16384, 0f, 0f, 0f);
				}
				if (unit != null && unit.ceilingIntersect(ref array, ref array2))
				{
					result = true;
				}
				// Called with forceBackFascia false; a ceiling hit suppresses the handles through
				// forceHandleOff.
				this.BuildItem(array, array2, fHand, ShowReflections, fasciaOffset, top, bot, toggleable, result, false);
				return result;
			}
		}

		/// <summary>
		/// Draws nothing when the base is at or above the top. toggleable only takes effect when
		/// the item is hideable. Items with handles use the strip builders when the door style is 2
		/// and the graphic is neither \alDoor nor \alBDoor, and use BuildHandleItem otherwise.
		/// Items without handles go to BuildOtherItem.
		/// </summary>
		private void BuildItem(Point3D[] bv, Point3D[] tv, bool fHand, bool ShowReflections, float fasciaOffset, int top, int bot, bool toggleable = false, bool forceHandleOff = false, bool forceBackFascia = false)
		{
			if (!(bv[0].Y >= tv[0].Y))
			{
				bool flag2 = false;
				if (toggleable && this.hideable)
				{
					flag2 = true;
				}
				if (this.NumHandles > 0)
				{
					if (this.mDoorStyleIndex == 2 && Operators.CompareString(this.Graphic, "\\alDoor", true) != 0 && Operators.CompareString(this.Graphic, "\\alBDoor", true) != 0)
					{
						if ((this.Flags & 1) > 0)
						{
							this.BuildStripItemV(bv, tv, fHand, ShowReflections, flag2);
						}
						else
						{
							this.BuildStripItem(bv, tv, ShowReflections, flag2);
						}
					}
					else
					{
						this.BuildHandleItem(bv, tv, fHand, ShowReflections, fasciaOffset, top, bot, flag2, forceHandleOff);
					}
				}
				else
				{
					this.BuildOtherItem(bv, tv, ShowReflections, fasciaOffset, flag2);
				}
			}
		}

		/// <summary>
		/// Draws the front first with handle shadows. That call goes through GetGraphic, so the
		/// size flags are current before GetPos reads them. Each handle is then placed on the
		/// middle face segment, and its height is measured down from the tallest top point after
		/// scaling by fasciaOffset.
		/// </summary>
		private void BuildHandleItem(Point3D[] bv, Point3D[] tv, bool fHand, bool ShowReflections, float fasciaOffset, int top, int bot, bool toggleable = false, bool forceHandleOff = false)
		{
			this.AddObject(bv, tv, colType.colUDOOR, this.GetGraphic(bv, tv, this.Graphic), false, true, ShowReflections, fasciaOffset, toggleable);
			bool flag = Operators.CompareString(this.Graphic, "\\DrawerWC", true) == 0;
			bool flag2 = Operators.CompareString(this.Graphic, "\\alDoor", true) == 0 | Operators.CompareString(this.Graphic, "\\alBDoor", true) == 0;
			checked
			{
				// num is the last face point and num2 = floor(UBound/2). With UBound 3, num2 is 1,
				// so the handle lies on bv[1]→bv[2].
				int num = Information.UBound(bv, 1) - 1;
				int num2 = (int)Math.Round(Math.Floor((double)Information.UBound(bv, 1) / 2.0));
				float num3 = 0f;
				int num4 = 0;
				int num5 = Information.UBound(tv, 1);
				for (int i = num4; i <= num5; i++)
				{
					num3 = Math.Max(num3, tv[i].Y);
				}
				// Keeps the top height relative to bv[1].Y and divides the span by fasciaOffset. A
				// maximum of 720 over a base of 0 stays 720 with an offset of 1 and becomes 360
				// with an offset of 2.
				num3 = (num3 - bv[1].Y) / fasciaOffset + bv[1].Y;
				int num6 = 0;
				// An upper bound of -1 makes the loop run zero times, so a ceiling hit adds no
				// handles.
				int num7 = forceHandleOff ? -1 : this.NumHandles - 1;
				for (int j = num6; j <= num7; j++)
				{
					int num8 = j;
					int num9 = Conversions.ToInteger(Interaction.IIf(this.HandlesA[num8].DrawerHandle, modMain.cMan.DrawerHandleIndex, modMain.cMan.DoorHandleIndex));
					// Handle type 5 is swapped for 4 when Az is 90 and the face is under 400
					// across, or when Az is 0 and the item is under 400 tall.
					if (num9 == 5 & (double)this.HandlesA[num8].Az == 90.0 & (double)modFunctions.Distance2D(bv[num], bv[1]) < 400.0)
					{
						num9 = 4;
					}
					if (num9 == 5 & (double)this.HandlesA[num8].Az == 0.0 & Math.Abs(tv[0].Y - bv[0].Y) < 400f)
					{
						num9 = 4;
					}
					this.GetPos(ref this.HandlesA[j], num9);
					float num10 = this.HandlesA[num8].L1;
					// A handed front mirrors the fraction, so 0.2 becomes 0.8.
					if (fHand)
					{
						num10 = 1f - num10;
					}
					Point3D point;
					point.X = bv[num2].X + (bv[num2 + 1].X - bv[num2].X) * num10;
					point.Z = bv[num2].Z + (bv[num2 + 1].Z - bv[num2].Z) * num10;
					// The handle sits T1 of the span below the scaled top. For example, 720 -
					// 0.1*720 = 648.
					point.Y = num3 - this.HandlesA[num8].T1 * (num3 - bv[1].Y);
					if (this.HandlesA[num8].Align == CItemDef.HAlign.Bottom)
					{
						point.Y += this.VADJ[num9];
					}
					if (this.HandlesA[num8].Align == CItemDef.HAlign.Top)
					{
						point.Y -= this.VADJ[num9];
					}
					// FindAngle's radians are converted to degrees (180/π) for AddHandle.
					float ang = (float)(57.295779513082323 * modFunctions.FindAngle(bv[num].X, bv[num].Z, bv[1].X, bv[1].Z));
					// \DrawerWC uses its own handle call, \alDoor and \alBDoor pass an Az of 0,
					// and type 4 passes true for the two flags that all other types pass as false.
					if (flag)
					{
						modMain.Scene.AddWCHandle(point.X, point.Y, point.Z, ang);
					}
					else
					{
						if (flag2)
						{
							modMain.Scene.AddHandle(point.X, point.Y, point.Z, ang, 0f, false, true, false, toggleable);
						}
						else
						{
							if (num9 == 4)
							{
								modMain.Scene.AddHandle(point.X, point.Y, point.Z, ang, this.HandlesA[num8].Az, this.HandlesA[num8].DrawerHandle, true, true, toggleable);
							}
							else
							{
								modMain.Scene.AddHandle(point.X, point.Y, point.Z, ang, this.HandlesA[num8].Az, this.HandlesA[num8].DrawerHandle, false, false, toggleable);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Resolves the first handle as type 0. If T1 is below 0.6, a 40-unit \StripT goes at the
		/// top; otherwise \StripB goes at the bottom. The door fills the rest. For a top of 720 and
		/// a base of 0 with T1 = 0.3, the strip spans 680 to 720 and the door 0 to 680. SetSlice
		/// rewrites the same arrays, so each AddObject must run before the next slice.
		/// </summary>
		private void BuildStripItem(Point3D[] bv, Point3D[] tv, bool ShowReflections, bool toggle = false)
		{
			checked
			{
				int num = (int)Math.Round((double)tv[0].Y);
				int num2 = (int)Math.Round((double)bv[0].Y);
				this.GetPos(ref this.HandlesA[0], 0);
				if ((double)this.HandlesA[0].T1 < 0.6)
				{
					this.SetSlice(ref bv, ref tv, num - 40, num);
					this.AddObject(bv, tv, colType.colUHANDLE, "\\StripT", false, false, false, 1f, toggle);
					this.SetSlice(ref bv, ref tv, num2, num - 40);
					this.AddObject(bv, tv, colType.colUDOOR, this.GetGraphic(bv, tv, this.Graphic), false, false, ShowReflections, 1f, toggle);
				}
				else
				{
					this.SetSlice(ref bv, ref tv, num2, num2 + 40);
					this.AddObject(bv, tv, colType.colUHANDLE, "\\StripB", false, false, false, 1f, toggle);
					this.SetSlice(ref bv, ref tv, num2 + 40, num);
					this.AddObject(bv, tv, colType.colUDOOR, this.GetGraphic(bv, tv, this.Graphic), false, false, ShowReflections, 1f, toggle);
				}
			}
		}

		/// <summary>
		/// The vertical strip: 40 wide down the handle side of the front, which is the start of the
		/// front when the first handle's position fraction (mirrored for a handed door) is below
		/// 0.5, and the end otherwise. The door panel fills the rest.
		/// </summary>
		private void BuildStripItemV(Point3D[] bv, Point3D[] tv, bool fHand, bool ShowReflections, bool toggle = false)
		{
			int num = Information.UBound(bv, 1);
			float width = modFunctions.Distance2D(bv[1], bv[num - 1]);
			// A front with zero width draws nothing, which also avoids dividing by zero below.
			if (width <= 0f)
			{
				return;
			}
			// Converts the 40-unit strip into a fraction of the run; a 600-wide front gives about
			// 0.067.
			float strip = 40f / width;
			this.GetPos(ref this.HandlesA[0], 0);
			float pos = this.HandlesA[0].L1;
			if (fHand)
			{
				pos = 1f - pos;
			}
			// Point3D is a struct, so the clones hold independent copies. This lets the strip and
			// the door each slice from the untouched outline, because SetSliceV rewrites its
			// arrays in place.
			Point3D[] sbv = (Point3D[])bv.Clone();
			Point3D[] stv = (Point3D[])tv.Clone();
			if (pos < 0.5f)
			{
				this.SetSliceV(ref sbv, ref stv, 0f, strip);
				this.AddObject(sbv, stv, colType.colUHANDLE, "\\StripL", false, false, false, 1f, toggle);
				this.SetSliceV(ref bv, ref tv, strip, 1f);
				this.AddObject(bv, tv, colType.colUDOOR, this.GetGraphic(bv, tv, this.Graphic), false, false, ShowReflections, 1f, toggle);
			}
			else
			{
				this.SetSliceV(ref sbv, ref stv, 1f - strip, 1f);
				this.AddObject(sbv, stv, colType.colUHANDLE, "\\StripR", false, false, false, 1f, toggle);
				this.SetSliceV(ref bv, ref tv, 0f, 1f - strip);
				this.AddObject(bv, tv, colType.colUDOOR, this.GetGraphic(bv, tv, this.Graphic), false, false, ShowReflections, 1f, toggle);
			}
		}

		/// <summary>
		/// Cuts the front down to the part between the fractions from and to along it: the first
		/// and last face points and the two end points move along the run between them, so a
		/// curved front becomes flat.
		/// </summary>
		private void SetSliceV(ref Point3D[] bv, ref Point3D[] tv, float from, float to)
		{
			int num = Information.UBound(bv, 1);
			Point3D[][] rings = new Point3D[][] { bv, tv };
			foreach (Point3D[] ring in rings)
			{
				// The corners are saved before the loop overwrites ring[1] and ring[num-1].
				Point3D f1 = ring[1];
				Point3D f2 = ring[num - 1];
				Point3D e1 = ring[0];
				Point3D e2 = ring[num];
				for (int i = 1; i <= num - 1; i++)
				{
					// Spreads the face points evenly from from to to. With num = 5, from = 0 and
					// to = 0.5, the values are 0, 0.167, 0.333 and 0.5. Max(1, …) keeps the
					// divisor at least 1 for very short rings.
					float t = from + (to - from) * (i - 1) / Math.Max(1, num - 2);
					ring[i].X = f1.X + (f2.X - f1.X) * t;
					ring[i].Y = f1.Y + (f2.Y - f1.Y) * t;
					ring[i].Z = f1.Z + (f2.Z - f1.Z) * t;
				}
				// The end points move along e1→e2 by the same two fractions.
				ring[0].X = e1.X + (e2.X - e1.X) * from;
				ring[0].Y = e1.Y + (e2.Y - e1.Y) * from;
				ring[0].Z = e1.Z + (e2.Z - e1.Z) * from;
				ring[num].X = e1.X + (e2.X - e1.X) * to;
				ring[num].Y = e1.Y + (e2.Y - e1.Y) * to;
				ring[num].Z = e1.Z + (e2.Z - e1.Z) * to;
			}
		}

		/// <summary>
		/// \Plain turns its texture when the item is under 300 tall. \Decor and \TGPanel use the
		/// size variants of \Door and \tgDoor. \DecorR always uses \RDoor. The listed appliance
		/// names become sub-models through AddModel, and every other graphic goes through
		/// GetGraphic and AddObject.
		/// </summary>
		private void BuildOtherItem(Point3D[] bv, Point3D[] tv, bool ShowReflections, float fasciaOffset, bool toggleable)
		{
			string a = this.Graphic;
			if (Operators.CompareString(a, "\\Plain", true) == 0)
			{
				this.AddObject(bv, tv, colType.colUDOOR, this.Graphic, modFunctions.Distance3D(bv[0], tv[0]) < 300f, false, ShowReflections, fasciaOffset, toggleable);
				return;
			}
			if (Operators.CompareString(a, "\\Decor", true) == 0)
			{
				this.AddObject(bv, tv, colType.colUDOOR, this.GetGraphic(bv, tv, "\\Door"), false, false, ShowReflections, fasciaOffset, toggleable);
				return;
			}
			if (Operators.CompareString(a, "\\TGPanel", true) == 0)
			{
				this.AddObject(bv, tv, colType.colUDOOR, this.GetGraphic(bv, tv, "\\tgDoor"), false, false, ShowReflections, fasciaOffset, toggleable);
				return;
			}
			if (Operators.CompareString(a, "\\DecorR", true) == 0)
			{
				// The argument order here differs from the other calls: ShowReflections goes to
				// the RotateTexture slot and the fascia offset is fixed at 1.
				this.AddObject(bv, tv, colType.colUDOOR, "\\RDoor", ShowReflections, false, false, 1f, toggleable);
				return;
			}
			if (Operators.CompareString(a, "\\SOven", true) != 0 && Operators.CompareString(a, "\\DOven", true) != 0 && Operators.CompareString(a, "\\MWave", true) != 0 && Operators.CompareString(a, "\\CMaker", true) != 0 && Operators.CompareString(a, "\\BDishW", true) != 0)
			{
				this.AddObject(bv, tv, colType.colUDOOR, this.GetGraphic(bv, tv, this.Graphic), false, false, ShowReflections, fasciaOffset, toggleable);
				return;
			}
			this.AddModel(bv, tv, this.Graphic);
		}

		/// <summary>
		/// Maps cMan.DoorHandleIndex to a height fraction for AddRobeHandle. Index 0 and any index
		/// outside 1 to 5 give 0.
		/// </summary>
		private float getFasciaHandleTop()
		{
			switch (modMain.cMan.DoorHandleIndex)
			{
			case 0:
				return 0f;
			case 1:
				return 0.62f;
			case 2:
				return 0.59f;
			case 3:
				return 0.59f;
			case 4:
				return 0.58f;
			case 5:
				return 0.55f;
			default:
			{
				float result = default(float);
				return result;
			}
			}
		}

		/// <summary>
		/// Adds a handle only when the first six characters of the graphic are \RDoor or \SDoor;
		/// otherwise it returns false and adds nothing. When room flag 64 is set, the handle is
		/// centred with a fixed 0.645 height fraction and an Az of 90. Otherwise the first handle's
		/// L value "L" puts it at 0.08 of the run, any other value at 0.92, and fHand mirrors that.
		/// </summary>
		private bool AddRobeHandle(Point3D[] bv, Point3D[] tv, bool fHand, float fasciaOffset, int top, int bot, bool toggleable = false)
		{
			checked
			{
				bool result = false;
				float num4 = 0f;
				string a = Strings.Left(this.Graphic, 6);
				bool flag = (modMain.Room.Flags & 64) > 0;
				float num = this.getFasciaHandleTop();
				if (Operators.CompareString(a, "\\RDoor", true) != 0 && Operators.CompareString(a, "\\SDoor", true) != 0)
				{
					return result;
				}
				result = true;
				float num2;
				if (flag)
				{
					num2 = 0.645f;
				}
				else
				{
					num2 = num;
				}
				float num3;
				if (flag)
				{
					num3 = 0.5f;
					num4 = 90f;
				}
				else
				{
					if (Operators.CompareString(this.HandlesA[0].L, "L", true) == 0)
					{
						num3 = 0.08f;
					}
					else
					{
						num3 = 0.92f;
					}
					if (fHand)
					{
						num3 = 1f - num3;
					}
				}
				float num5 = 0f;
				int num6 = 0;
				int num7 = Information.UBound(tv, 1);
				for (int i = num6; i <= num7; i++)
				{
					num5 = Math.Max(num5, tv[i].Y);
				}
				num5 = (num5 - bv[1].Y) / fasciaOffset + bv[1].Y;
				float x = bv[1].X;
				// The end X comes from index Round(2 + (Length-4)/2), so a length of 4 uses bv[2]
				// and a length of 6 uses bv[3]. Math.Round rounds halves to even, so a length of 5
				// also gives 2.
				float x2 = bv[(int)Math.Round(2.0 + (double)(bv.Length - 4) / 2.0)].X;
				Point3D point;
				point.X = x + (x2 - x) * num3;
				point.Z = bv[1].Z + (bv[2].Z - bv[1].Z) * num3;
				// The height is taken against the fixed 2200 and bot, not against the outline. For
				// bot = 100 and a fraction of 0.62, this gives 2200 - 0 - 0.62*2100 = 898.
				point.Y = 2200 - (bot - 100) - num2 * (2200 - bot);
				float ang = (float)(57.295779513082323 * modFunctions.FindAngle(bv[2].X, bv[2].Z, bv[1].X, bv[1].Z));
				modMain.Scene.AddHandle(point.X, point.Y, point.Z, ang, num4, false, false, false, toggleable);
				return result;
			}
		}

		/// <summary>
		/// Adds a handle only when the first handle's T is "B", case-insensitively. Room flag 256
		/// fixes the height fraction at 0.5. Flag 128 centres the handle at 0.92 with an Az of 90.
		/// Otherwise GetPos resolves the fraction for the handle's type. The height is top -
		/// fraction*(top - bot); for top 2200, bot 1800 and 0.5, that gives 2000.
		/// </summary>
		private bool AddBridgingUnitHandle(Point3D[] bv, Point3D[] tv, bool fHand, float fasciaOffset, int top, int bot)
		{
			bool result = false;
			if (!(Operators.CompareString(this.HandlesA[0].T, "B", true) != 0))
			{
				result = true;
				float num;
				if (Operators.CompareString(this.HandlesA[0].L, "L", true) == 0)
				{
					num = 0.08f;
				}
				else
				{
					num = 0.92f;
				}
				if (fHand)
				{
					num = 1f - num;
				}
				float num2;
				float num3 = 0f;
				int num5 = 0;
				if ((modMain.Room.Flags & 256) > 0)
				{
					num2 = 0.5f;
				}
				else if ((modMain.Room.Flags & 128) > 0)
				{
					num2 = 0.92f;
					num = 0.5f;
					num3 = 90f;
				}
				else
				{
					num5 = Conversions.ToInteger(Interaction.IIf(this.HandlesA[0].DrawerHandle, modMain.cMan.DrawerHandleIndex, modMain.cMan.DoorHandleIndex));
					this.GetPos(ref this.HandlesA[0], num5);
					num2 = this.HandlesA[0].T1;
				}
				float num7 = 0f;
				checked
				{
					int num8 = 0;
					int num9 = Information.UBound(tv, 1);
					for (int i = num8; i <= num9; i++)
					{
						num7 = Math.Max(num7, tv[i].Y);
					}
					num7 = (num7 - bv[1].Y) / fasciaOffset + bv[1].Y;
					Point3D point;
					point.X = bv[1].X + (bv[2].X - bv[1].X) * num;
					point.Z = bv[1].Z + (bv[2].Z - bv[1].Z) * num;
					point.Y = top - num2 * (top - bot);
					// In both room-flag branches num5 stays 0, and VADJ[0] is 0, so alignment
					// shifts nothing there.
					if (this.HandlesA[0].Align == CItemDef.HAlign.Bottom)
					{
						point.Y += this.VADJ[num5];
					}
					if (this.HandlesA[0].Align == CItemDef.HAlign.Top)
					{
						point.Y -= this.VADJ[num5];
					}
					float ang = (float)(57.295779513082323 * modFunctions.FindAngle(bv[2].X, bv[2].Z, bv[1].X, bv[1].Z));
					modMain.Scene.AddHandle(point.X, point.Y, point.Z, ang, num3, false, false, false, false);
				}
			}
			return result;
		}

		/// <summary>
		/// The sub-model is sized from the outline: width bv[1]→bv[2], depth bv[0]→bv[1] and height
		/// tv[0]-bv[0]. It is centred midway along bv[0]→bv[2] at base height and rotated in
		/// degrees. In this checked block, a size beyond the short range throws OverflowException.
		/// </summary>
		private void AddModel(Point3D[] bv, Point3D[] tv, string ModelName)
		{
			checked
			{
				short num = (short)Math.Round((double)modFunctions.Distance2D(bv[1], bv[2]));
				short num2 = (short)Math.Round((double)modFunctions.Distance2D(bv[0], bv[1]));
				short num3 = (short)Math.Round((double)(tv[0].Y - bv[0].Y));
				float num4 = bv[0].X + (bv[2].X - bv[0].X) * 0.5f;
				float num5 = bv[0].Z + (bv[2].Z - bv[0].Z) * 0.5f;
				short y = (short)Math.Round((double)bv[0].Y);
				double num6 = 180.0 * modFunctions.FindAngle(bv[2].X, bv[2].Z, bv[1].X, bv[1].Z) / 3.1415926535897931;
				CModel cModel = new CModel();
				cModel.CreateAsSubModel(ModelName, num, num2, num3, num4, num5, y, num6, -1L, "", "", 0, 0f, 0f, 0f);
			}
		}

		/// <summary>
		/// Picks a size variant from the item height (bv[0]→tv[0]) and width (bv[1]→bv[2]) and sets
		/// the matching size flags. For \Door, \tgDoor and \BDoor, 0–449 gives the 36 variant and
		/// sets mfShort, 450–900 gives 72, and above 900 gives 144 and sets mfTall. A width under
		/// 450 then appends N and sets mfNarrow, so a 720-tall, 400-wide \Door becomes \Door72N.
		/// Names that are not listed come back unchanged.
		/// </summary>
		public string GetGraphic(Point3D[] bv, Point3D[] tv, string Graphic)
		{
			checked
			{
				int num = (int)Math.Round((double)modFunctions.Distance3D(bv[0], tv[0]));
				int num2 = (int)Math.Round((double)modFunctions.Distance3D(bv[1], bv[2]));
				string text = Graphic;
				string text2 = Graphic;
				if (Operators.CompareString(text2, "\\Door", true) == 0)
				{
					int num3 = num;
					if (num3 >= 0 && num3 <= 449)
					{
						text = "\\Door36";
						this.mfShort = true;
					}
					else
					{
						if (num3 >= 450 && num3 <= 900)
						{
							text = "\\Door72";
						}
						else
						{
							if (num3 > 900)
							{
								text = "\\Door144";
								this.mfTall = true;
							}
						}
					}
					if (num2 < 450)
					{
						text += "N";
						this.mfNarrow = true;
					}
				}
				else if (Operators.CompareString(text2, "\\tgDoor", true) == 0)
				{
					int num4 = num;
					if (num4 >= 0 && num4 <= 449)
					{
						text = "\\tgDoor36";
						this.mfShort = true;
					}
					else
					{
						if (num4 >= 450 && num4 <= 900)
						{
							text = "\\tgDoor72";
						}
						else
						{
							if (num4 > 900)
							{
								text = "\\tgDoor144";
								this.mfTall = true;
							}
						}
					}
					if (num2 < 450)
					{
						text += "N";
						this.mfNarrow = true;
					}
				}
				else if (Operators.CompareString(text2, "\\BDoor", true) == 0)
				{
					int num5 = num;
					if (num5 >= 0 && num5 <= 449)
					{
						text = "\\BDoor36";
						this.mfShort = true;
					}
					else
					{
						if (num5 >= 450 && num5 <= 900)
						{
							text = "\\BDoor72";
						}
						else
						{
							if (num5 > 900)
							{
								text = "\\BDoor144";
								this.mfTall = true;
							}
						}
					}
					if (num2 < 450)
					{
						text += "N";
						this.mfNarrow = true;
					}
				}
				else if (Operators.CompareString(text2, "\\alDoor", true) == 0)
				{
					if (num < 450)
					{
						text = "\\alDoor36";
						this.mfShort = true;
					}
				}
				else if (Operators.CompareString(text2, "\\alBDoor", true) == 0)
				{
					if (num < 450)
					{
						text = "\\alBDoor36";
						this.mfShort = true;
					}
				}
				else if (Operators.CompareString(text2, "\\gDoor", true) == 0)
				{
					if (num < 450)
					{
						text = "\\gDoor36";
						this.mfShort = true;
					}
					else
					{
						if (num2 < 450)
						{
							text = "\\gDoorN";
							this.mfNarrow = true;
						}
					}
				}
				else if (Operators.CompareString(text2, "\\gBDoor", true) == 0)
				{
					if (num < 450)
					{
						text = "\\gBDoor36";
						this.mfShort = true;
					}
					else
					{
						if (num2 < 450)
						{
							text = "\\gBDoorN";
							this.mfNarrow = true;
						}
					}
				}
				else if (Operators.CompareString(text2, "\\DLine", true) == 0)
				{
					if (num2 < 450)
					{
						text = "\\DLineN";
						this.mfNarrow = true;
					}
				}
				else if (Operators.CompareString(text2, "\\2Door", true) == 0 || Operators.CompareString(text2, "\\2DLine", true) == 0 || Operators.CompareString(text2, "\\gDoor2", true) == 0)
				{
					if (num2 < 900)
					{
						text += "N";
						this.mfNarrow = true;
					}
				}
				else if (Operators.CompareString(text2, "\\gDoorD", true) == 0)
				{
					if (num < 900)
					{
						text = "\\gDoor";
					}
					else
					{
						text = "\\gDoorT";
						this.mfTall = true;
					}
				}
				else if (Operators.CompareString(text2, "\\Drawer", true) == 0)
				{
					// \Drawer becomes \Plain when cMan.PlainDrawer is set and the style is not 2.
					// The N suffix on \Drawer and \PanDrawer does not set mfNarrow.
					if (modMain.cMan.PlainDrawer & this.mDoorStyleIndex != 2)
					{
						text = "\\Plain";
					}
					if (num2 < 450)
					{
						text += "N";
					}
				}
				else if (Operators.CompareString(text2, "\\PanDrawer", true) == 0)
				{
					if (num < 450)
					{
						text = "\\Door36";
					}
					else
					{
						text = "\\Door72";
					}
					if (num2 < 450)
					{
						text += "N";
					}
				}
				return text;
			}
		}

		/// <summary>
		/// Emits a top cap from tv with Direction 1, a bottom cap from bv in reverse order with
		/// Direction -1, and one quad per edge i→i+1, wrapping from the last point back to 0. Sides
		/// 1 to num2-2 are front sides and carry FrontGraphic; the other sides get a plain finish
		/// with flag 4. Some graphic names override the colour type before the finish is chosen.
		/// </summary>
		internal void AddObject(Point3D[] bv, Point3D[] tv, colType iCol, string FrontGraphic, bool RotateTexture = false, bool ShowHandleShadows = false, bool ShowReflections = false, float fasciaOffset = 1f, bool toggleable = false)
		{
			checked
			{
				float num = 0f;
				float[] array = new float[1];
				int num2 = Information.UBound(tv, 1);
				string text = FrontGraphic;
				if (Operators.CompareString(text, "\\gDoorU", true) == 0)
				{
					iCol = colType.colGLASS;
				}
				else if (Operators.CompareString(text, "\\DoorMU", true) == 0)
				{
					iCol = colType.colSTEEL;
				}
				else if (Operators.CompareString(text, "\\alDoor", true) == 0 || Operators.CompareString(text, "\\alDoor36", true) == 0 || Operators.CompareString(text, "\\alBDoor", true) == 0 || Operators.CompareString(text, "\\alBDoor36", true) == 0)
				{
					iCol = colType.colSTEEL;
				}
				TFinish finish;
				if (iCol == colType.colUDOOR)
				{
					finish = this.mFinish;
				}
				else
				{
					finish = modMain.cMan.get_Finish(iCol);
				}
				// For more than four points, array holds each face point's cumulative share of the
				// face length. Two 300-long segments give 0, 0.5 and 1, so the texture runs
				// continuously across a curved front.
				if (num2 > 3)
				{
					int num3 = 1;
					int num4 = num2 - 2;
					for (int i = num3; i <= num4; i++)
					{
						num += modFunctions.Distance2D(bv[i], bv[i + 1]);
					}
					array = new float[num2 - 1 + 1];
					array[1] = 0f;
					int num5 = 1;
					int num6 = num2 - 2;
					for (int i = num5; i <= num6; i++)
					{
						array[i + 1] = array[i] + modFunctions.Distance2D(bv[i], bv[i + 1]) / num;
					}
					array[num2 - 1] = 1f;
				}
				CPolygon cPolygon = new CPolygon
				{
					Direction = 1
				};
				cPolygon.SetFinish(finish, true, true);
				cPolygon.Flags = (short)(cPolygon.Flags | 4);
				if (toggleable)
				{
					cPolygon.Flags = (short)(cPolygon.Flags | 16384);
				}
				if ((int)finish.Rotated == 2 | RotateTexture)
				{
					cPolygon.Flags = (short)(cPolygon.Flags | 64);
				}
				int num7 = 0;
				int num8 = num2;
				for (int i = num7; i <= num8; i++)
				{
					cPolygon.AddPointV(tv[i]);
				}
				modMain.Scene.AddFace(cPolygon, true);
				cPolygon = null;
				cPolygon = new CPolygon
				{
					Direction = -1
				};
				cPolygon.SetFinish(finish, true, true);
				cPolygon.Flags = (short)(cPolygon.Flags | 4);
				if (toggleable)
				{
					cPolygon.Flags = (short)(cPolygon.Flags | 16384);
				}
				if ((int)finish.Rotated == 2 | RotateTexture)
				{
					cPolygon.Flags = (short)(cPolygon.Flags | 64);
				}
				for (int i = num2; i >= 0; i += -1)
				{
					cPolygon.AddPointV(bv[i]);
				}
				modMain.Scene.AddFace(cPolygon, true);
				cPolygon = null;
				int num9 = 0;
				int num10 = num2;
				for (int i = num9; i <= num10; i++)
				{
					int num11;
					if (i == num2)
					{
						num11 = 0;
					}
					else
					{
						num11 = i + 1;
					}
					// \TGPanel also treats sides 3 to num2 as front sides, including the wrapping
					// side num2→0.
					bool flag5 = i > 0 & i < num2 - 1;
					if (!flag5 && Operators.CompareString(this.Graphic, "\\TGPanel", true) == 0)
					{
						flag5 = (i > 2 & i < num2 + 1);
					}
					cPolygon = new CPolygon(bv[i], bv[num11], tv[num11], tv[i]);
					if (toggleable)
					{
						cPolygon.Flags = (short)(cPolygon.Flags | 16384);
					}
					if (flag5)
					{
						cPolygon.Graphic = FrontGraphic;
						float num12 = (Math.Max(tv[num11].Y, tv[i].Y) - bv[i].Y) / fasciaOffset + bv[i].Y;
						if (num2 > 3 && i < num2 - 1)
						{
							cPolygon.SetSegment(array[i], array[num11]);
						}
						// The third SetFinish argument is the negation of ShowReflections. The
						// name chooses which extra flag bits the front side gets, and \Mirror is
						// set to white instead of taking the finish.
						string text2 = FrontGraphic;
						if (Operators.CompareString(text2, "", true) == 0)
						{
							cPolygon.SetFinish(finish, true, Conversions.ToBoolean(Interaction.IIf(ShowReflections, false, true)));
							cPolygon.Flags = (short)(cPolygon.Flags | 8);
						}
						else if (Operators.CompareString(text2, "\\gDoorU", true) == 0)
						{
							cPolygon.SetFinish(finish, false, Conversions.ToBoolean(Interaction.IIf(ShowReflections, false, true)));
							cPolygon.Flags = (short)(cPolygon.Flags | 4096);
						}
						else if (Operators.CompareString(text2, "\\gDoor", true) != 0 && Operators.CompareString(text2, "\\gBDoor", true) != 0 && Operators.CompareString(text2, "\\gDoorN", true) != 0 && Operators.CompareString(text2, "\\gBDoorN", true) != 0 && Operators.CompareString(text2, "\\gDoor36", true) != 0 && Operators.CompareString(text2, "\\gBDoor36", true) != 0 && Operators.CompareString(text2, "\\gDoorT", true) != 0 && Operators.CompareString(text2, "\\gDoor2", true) != 0 && Operators.CompareString(text2, "\\gDoor2N", true) != 0 && Operators.CompareString(text2, "\\Dresser1D", true) != 0 && Operators.CompareString(text2, "\\Dresser2D", true) != 0 && Operators.CompareString(text2, "\\alDoor", true) != 0 && Operators.CompareString(text2, "\\alDoor36", true) != 0 && Operators.CompareString(text2, "\\alBDoor", true) != 0 && Operators.CompareString(text2, "\\alBDoor36", true) != 0 && Operators.CompareString(text2, "\\RDoorG", true) != 0 && Operators.CompareString(text2, "\\RDoorG8", true) != 0 && Operators.CompareString(text2, "\\SDoorG", true) != 0 && Operators.CompareString(text2, "\\SDoorG8", true) != 0 && Operators.CompareString(text2, "\\RDoorTopG", true) != 0 && Operators.CompareString(text2, "\\RDoorTopG8", true) != 0 && Operators.CompareString(text2, "\\RDoorBottomG", true) != 0)
						{
							if (Operators.CompareString(text2, "\\Alcove", true) == 0 || Operators.CompareString(text2, "\\300BWR", true) == 0)
							{
								cPolygon.SetFinish(finish, true, Conversions.ToBoolean(Interaction.IIf(ShowReflections, false, true)));
								cPolygon.Flags = (short)(cPolygon.Flags | 8 | 256 | 128);
							}
							else if (Operators.CompareString(text2, "\\RDoorM", true) == 0 || Operators.CompareString(text2, "\\SDoorM", true) == 0 || Operators.CompareString(text2, "\\RDoorMF", true) == 0 || Operators.CompareString(text2, "\\DoorM", true) == 0 || Operators.CompareString(text2, "\\DoorMU", true) == 0 || Operators.CompareString(text2, "\\DoorMW", true) == 0 || Operators.CompareString(text2, "\\RDoorTopM", true) == 0 || Operators.CompareString(text2, "\\RDoorTopMF", true) == 0 || Operators.CompareString(text2, "\\RDoorBottomMF", true) == 0)
							{
								cPolygon.SetFinish(finish, true, Conversions.ToBoolean(Interaction.IIf(ShowReflections, false, true)));
								cPolygon.Flags = (short)(cPolygon.Flags | 8 | 256 | 128 | 2048);
							}
							else if (Operators.CompareString(text2, "\\Mirror", true) == 0)
							{
								cPolygon.Color = ColorTranslator.ToOle(Color.White);
								cPolygon.Flags = (short)(cPolygon.Flags | 2048 | 1024);
							}
							else
							{
								cPolygon.SetFinish(finish, true, Conversions.ToBoolean(Interaction.IIf(ShowReflections, false, true)));
								cPolygon.Flags = (short)(cPolygon.Flags | 4 | 256);
							}
						}
						else
						{
							cPolygon.SetFinish(finish, true, Conversions.ToBoolean(Interaction.IIf(ShowReflections, false, true)));
							cPolygon.Flags = (short)(cPolygon.Flags | 8 | 256 | 128 | 4096);
						}
					}
					else
					{
						cPolygon.Flags = (short)(cPolygon.Flags | 4);
						cPolygon.SetFinish(finish, true, true);
					}
					if ((int)finish.Rotated == 2 | RotateTexture)
					{
						cPolygon.Flags = (short)(cPolygon.Flags | 64);
					}
					// Only polygons carrying bit 256 receive the door style index.
					if ((cPolygon.Flags & 256) > 0)
					{
						cPolygon.DoorStyleIndex = this.mDoorStyleIndex;
					}
					modMain.Scene.AddFace(cPolygon, true);
					// Shadow planes are added only for front sides, and only when the caller asks
					// for them.
					if (flag5 && ShowHandleShadows)
					{
						modMain.Scene.AddShadowPlane(cPolygon);
					}
					cPolygon = null;
				}
			}
		}

		/// <summary>
		/// Turns a height token into a length for a span H. Fixed tokens map to constants or to H
		/// minus them. TD is 170 for an inset frame and the room's TopDrawerHeight otherwise, and
		/// the BD tokens use 720 - TD. With TD = 170 and H = 900, "1-BD" gives 900 - 550 = 350.
		/// </summary>
		private float GetDim(float H, string sT)
		{
			float TD;
			if (modMain.cMan.InsetFrame(this.mDoorStyleIndex))
			{
				TD = 170f;
			}
			else
			{
				TD = modMain.Room.TopDrawerHeight;
			}
			float num = 720f - TD;
			string text = sT;
			float num2;
			if (Operators.CompareString(text, "DR", true) == 0)
			{
				num2 = 720f;
			}
			else if (Operators.CompareString(text, "1-DR", true) == 0)
			{
				num2 = H - 720f;
			}
			else if (Operators.CompareString(text, "BD", true) == 0)
			{
				num2 = num;
			}
			else if (Operators.CompareString(text, "1-BD", true) == 0)
			{
				num2 = H - num;
			}
			else if (Operators.CompareString(text, "TD", true) == 0)
			{
				num2 = TD;
			}
			else if (Operators.CompareString(text, "2TD", true) == 0)
			{
				num2 = 2f * TD;
			}
			else if (Operators.CompareString(text, "1-2TD", true) == 0)
			{
				num2 = H - 2f * TD;
			}
			else if (Operators.CompareString(text, "1-TD", true) == 0)
			{
				num2 = H - TD;
			}
			else if (Operators.CompareString(text, "(1-TD)/2", true) == 0)
			{
				num2 = (H - TD) / 2f;
			}
			else if (Operators.CompareString(text, "TD+(1-TD)/2", true) == 0)
			{
				num2 = TD + (H - TD) / 2f;
			}
			else if (Operators.CompareString(text, "LD", true) == 0)
			{
				num2 = 1245f;
			}
			else if (Operators.CompareString(text, "1-LD", true) == 0)
			{
				num2 = H - 1245f;
			}
			else if (Operators.CompareString(text, "MP", true) == 0)
			{
				num2 = 235f;
			}
			else if (Operators.CompareString(text, "1-MP", true) == 0)
			{
				num2 = H - 235f;
			}
			else if (Operators.CompareString(text, "OM", true) == 0)
			{
				num2 = 1050f;
			}
			else if (Operators.CompareString(text, "1-OM", true) == 0)
			{
				num2 = H - 1050f;
			}
			else if (Operators.CompareString(text, "SO", true) == 0)
			{
				num2 = 600f;
			}
			else if (Operators.CompareString(text, "1-SO", true) == 0)
			{
				num2 = H - 600f;
			}
			else if (Operators.CompareString(text, "DO", true) == 0)
			{
				num2 = 900f;
			}
			else if (Operators.CompareString(text, "1-DO", true) == 0)
			{
				num2 = H - 900f;
			}
			else if (Operators.CompareString(text, "MW", true) == 0)
			{
				num2 = 450f;
			}
			else if (Operators.CompareString(text, "1-MW", true) == 0)
			{
				num2 = H - 450f;
			}
			else if (Operators.CompareString(text, "1-(SO+DR)", true) == 0)
			{
				num2 = H - 1320f;
			}
			else if (Operators.CompareString(text, "1-DR/2", true) == 0)
			{
				num2 = H - 360f;
			}
			else if (Operators.CompareString(text, "DR/2", true) == 0)
			{
				num2 = 360f;
			}
			else if (Operators.CompareString(text, "1-BD/2", true) == 0)
			{
				num2 = H - num / 2f;
			}
			else if (Operators.CompareString(text, "BD/2", true) == 0)
			{
				num2 = num / 2f;
			}
			else if (Operators.CompareString(text, "1-(SO+BD)", true) == 0)
			{
				num2 = H - (600f + num);
			}
			else if (Operators.CompareString(text, "1-(DO+BD)", true) == 0)
			{
				num2 = H - (900f + num);
			}
			else if (Operators.CompareString(text, "1-(OM+BD)", true) == 0)
			{
				num2 = H - (1050f + num);
			}
			else if (Operators.CompareString(text, "(1-SO)/2", true) == 0)
			{
				num2 = (H - 600f) / 2f;
			}
			else if (Operators.CompareString(text, "SO+(1-SO)/2", true) == 0)
			{
				num2 = 600f + (H - 600f) / 2f;
			}
			else if (Operators.CompareString(text, "(1-MW)/2", true) == 0)
			{
				num2 = (H - 450f) / 2f;
			}
			else if (Operators.CompareString(text, "MW+(1-MW)/2", true) == 0)
			{
				num2 = 450f + (H - 450f) / 2f;
			}
			else if (Operators.CompareString(text, "(1-MW-TD)/2", true) == 0)
			{
				num2 = (H - 450f - TD) / 2f;
			}
			else if (Operators.CompareString(text, "MW+TD+(1-MW-TD)/2", true) == 0)
			{
				num2 = 450f + TD + (H - 450f - TD) / 2f;
			}
			else if (Operators.CompareString(text, "MW+TD", true) == 0)
			{
				num2 = 450f + TD;
			}
			else
			{
				// Any other token is a fraction of H, so "0.25" with H = 800 gives 200. Val
				// returns 0 for text that does not start with a number, which gives zero height.
				num2 = (float)(Conversion.Val(sT) * H);
			}
			return num2;
		}

		/// <summary>
		/// Numeric T and L are used directly as fractions. Otherwise the face table for the door
		/// style is scanned for a line equal to each token, and the line after a match holds the
		/// values. Scanning stops once both are resolved, and the stream is closed afterwards. A
		/// token that is never found leaves that fraction and Align unchanged.
		/// </summary>
		private void GetPos(ref CItemDef.HandleDef HDef, int hIndex)
		{
			bool flag = false;
			if (Versioned.IsNumeric(HDef.T))
			{
				HDef.T1 = (float)Conversion.Val(HDef.T);
				flag = true;
			}
			bool flag3 = false;
			if (Versioned.IsNumeric(HDef.L))
			{
				HDef.L1 = (float)Conversion.Val(HDef.L);
				flag3 = true;
			}
			bool flag5 = flag3 && flag;
			checked
			{
				if (!flag5)
				{
					StringReader srFaces = modMain.Def.SrFaces(this.mDoorStyleIndex);
					short num = 0;
					while (srFaces.Peek() != -1)
					{
						string a = srFaces.ReadLine();
						if (Operators.CompareString(a, HDef.T, true) == 0)
						{
							// The T row has up to six fields. The column is 0 normally, 2 when
							// mfShort is set and 4 when mfTall is set; mfTall wins because it is
							// checked last.
							string[] array = Strings.Split(srFaces.ReadLine(), " ", 6, CompareMethod.Text);
							if (this.mfShort)
							{
								num = 2;
							}
							if (this.mfTall)
							{
								num = 4;
							}
							if (hIndex == 0)
							{
								HDef.T1 = (float)Conversion.Val(array[(int)num]);
							}
							else
							{
								HDef.T1 = (float)Conversion.Val(array[(int)(num + 1)]);
								if (Operators.CompareString(Strings.Right(array[1], 1), "B", true) == 0)
								{
									HDef.Align = CItemDef.HAlign.Bottom;
								}
								if (Operators.CompareString(Strings.Right(array[1], 1), "T", true) == 0)
								{
									HDef.Align = CItemDef.HAlign.Top;
								}
							}
							flag = true;
						}
						if (Operators.CompareString(a, HDef.L, true) == 0)
						{
							// The L row has up to two fields; a narrow item uses the second.
							string[] array2 = Strings.Split(srFaces.ReadLine(), " ", 2, CompareMethod.Text);
							if (this.mfNarrow)
							{
								HDef.L1 = (float)Conversion.Val(array2[1]);
							}
							else
							{
								HDef.L1 = (float)Conversion.Val(array2[0]);
							}
							flag3 = true;
						}
						if (flag3 && flag)
						{
							break;
						}
					}
					srFaces.Close();
				}
			}
		}

		/// <summary>
		/// Sets every base point to height bot and every top point to height top, in place in the
		/// caller's arrays, which flattens any per-point height differences.
		/// </summary>
		private void SetSlice(ref Point3D[] bv, ref Point3D[] tv, int bot, int top)
		{
			checked
			{
				int num = 0;
				int num2 = Information.UBound(bv, 1);
				for (int i = num; i <= num2; i++)
				{
					bv[i].Y = (float)bot;
					tv[i].Y = (float)top;
				}
			}
		}

		/// <summary>
		/// Centre is the default value and gives no VADJ shift.
		/// </summary>
		private enum HAlign
		{
			Centre,
			Top,
			Bottom
		}

		/// <summary>
		/// L and T are the raw tokens from the definition, and L1 and T1 are the fractions GetPos
		/// resolves from them. Az is passed to AddHandle. Because this is a struct, GetPos takes it
		/// by ref so the array element itself is updated.
		/// </summary>
		private struct HandleDef
		{
			public string L;

			public string T;

			public float L1;

			public float T1;

			public CItemDef.HAlign Align;

			public float Az;

			public bool DrawerHandle;
		}
	}
}
