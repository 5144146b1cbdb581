/*
 * Describes one face of the model as an outline of corner points with optional cut-out holes,
 * works out its plane, its texture coordinates and, above four points, a triangulation, and draws
 * it through Tao's OpenGL and GLU bindings. Points go in first, through a constructor, Add3Points,
 * Add4Points, AddPoint or AddPointV; SetFinish or the public fields then give the texture, spacing
 * and Flags. CalcData then fills mNormal, mPlane and either TC/TCG or mcolTriangles. The draw
 * methods read that state, so CalcData has to run after the last change to points or finish and
 * before drawing. Bits in Flags choose the tiling, and SetupBumps leaves the m_ds/m_dt offsets
 * that the fOffset draws add.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

using Tao.OpenGl;

namespace LORDETRA
{
    //================================================VR.CPolygon
    internal partial class CPolygon
    {
        /// <summary>
        /// Stored in mFaceType; NearSpotLight tests a plane distance for ftROOM and a plan-outline
        /// check for every other type.
        /// </summary>
        public enum FaceTypeEnum : short
        {
            ftCONTENTS = 0,
            ftROOM = 1,
            ftTILES = 2,
            ftWINDOOR = 3,
            ftSPLASHBACK = 4,
            ftLIGHT = 5
        }
        /// <summary>
        /// Powers of two that are ORed into the short Flags field. This class tests several bits by
        /// their numbers: 4 or 8 selects A/B tiling, 16 the C tiling, 32 fixed graphic corners, 64
        /// swaps the texture axes, 256 sets up bump offsets, and SetFinish ORs in 1024. The largest
        /// value, 16384, still fits in a positive short.
        /// </summary>
        public enum PolygonFlag : short
        {
            PF_OMIT_SHADOW = 1,
            PF_PROJECT_SHADOW = 2,
            PF_TILE_A = 4,
            PF_TILE_B = 8,
            PF_TILE_C = 16,
            PF_HAND_TEXTURE = 32,
            PF_ROTATE_TEXTURE = 64,
            PF_MASK = 128,
            PF_FACE = 256,
            PF_BUMP = 512,
            PF_SHOW_SPOTS = 1024,
            PF_MIRROR = 2048,
            PF_GLASS = 4096,
            PF_TRANSPARENCY = 8192,
            PF_FASCIA = 16384,
        }
        /// <summary>
        /// Flag sets read by the texture manager and the tiling: Noise marks mirror faces (the
        /// noise texture), Invisibe bump-mapped unit faces, Clean faces with a mask, Wall the
        /// shadow and spot flags a wall carries besides its tiling, Tile the third tiling.
        /// </summary>
        public static class Flag
        {
            public const short Noise = (short)PolygonFlag.PF_MIRROR;
            public const short Invisibe = (short)PolygonFlag.PF_FACE;
            public const short Clean = (short)PolygonFlag.PF_MASK;
            public const short Wall = (short)(PolygonFlag.PF_PROJECT_SHADOW | PolygonFlag.PF_SHOW_SPOTS);
            public const short Tile = (short)PolygonFlag.PF_TILE_C;
        }

        /// <summary>
        /// Grows through CopyArray, which keeps the existing elements, so after each add its length
        /// equals numPts.
        /// </summary>
        private LORDETRA.Point3D[] Points;      //Allocated later
        /// <summary>
        /// One array per hole, counted by numCutOuts; DrawMask feeds each one to the tessellator as
        /// an extra contour.
        /// </summary>
        private LORDETRA.Point3D[][] CutOutPoints;    //Allocated later
        /// <summary>
        /// Per-vertex texture coordinates. They come from CalcTexCoordsAB, CalcTexCoordsC,
        /// Add4TexCoords or the TextureCoords setter, and DrawTexture reads them only for faces of
        /// up to four points.
        /// </summary>
        private LORDETRA.Point2D[] TC;          //Allocated later
        /// <summary>
        /// Per-vertex coordinates for Graphic, filled by CalcTexCoordsG and read by DrawGraphic for
        /// faces of up to four points.
        /// </summary>
        private LORDETRA.Point2D[] TCG;

        public string Texture;
        public string Graphic;
        public int Color;
        public string ID;
        /// <summary>
        /// Bit set of PolygonFlag values. CalcTexCoords, the texture-coordinate helpers and
        /// PlanarCoords test it by number.
        /// </summary>
        public short Flags;
        /// <summary>
        /// Size in model units of one texture repeat. SpacingFactor divides positions by it; a
        /// value of zero or less reduces coordinates to -1, 0 or 1.
        /// </summary>
        public short SpacingX;
        public short SpacingY;
        /// <summary>
        /// Angle in radians passed to Math.Cos and Math.Sin in PlanarCoords; it only turns faces
        /// with a nonzero mDirection.
        /// </summary>
        public float TextureRotation;
        public short Shine;
        public bool Reflects;
        public bool Rotated;
        public bool BrickTile;
        public bool OvenGlass;
        public bool TileTop;
        /// <summary>
        /// Zero means the whole graphic width and one face normal. SetSegment sets it to 1, which
        /// selects the mSegStart to mSegEnd range in CalcTexCoordsG and lets the draws use mNormals
        /// per vertex.
        /// </summary>
        public int Segment;
        public short DoorStyleIndex;

        private float mSegStart;
        private float mSegEnd;

        private RectangleF mMaskRect;

        /// <summary>
        /// Set by SetupBumps and added to every texture coordinate when DrawTexture or DrawGraphic
        /// is called with fOffset.
        /// </summary>
        private float m_ds;  //state variable
        private float m_dt;  //state variable
        /// <summary>
        /// Unit normal from the cross product in CalcPlaneData when mDirection is 0. Otherwise only
        /// Y is written, with mDirection, so X and Z keep what they held, which is zero on a fresh
        /// polygon.
        /// </summary>
        private Point3D mNormal;
        /// <summary>
        /// Read only when Segment is above zero and Add4Normals has run; DrawFace, DrawTexture and
        /// DrawGraphic then send one normal per vertex.
        /// </summary>
        private Point3D[] mNormals; //5-11-07 for shading curves correctly. Allocated later
        /// <summary>
        /// a, B and c hold the normal, and D makes a*x + B*y + c*z + D zero at Points[0];
        /// NearSpotLight uses the sign and size of that sum.
        /// </summary>
        private Plane3D mPlane;

        private bool mTextured;
        private int numCutOuts;
        private int numPts;

        /// <summary>
        /// The spacing TexCoordAB divides by, set by SetTextureExtents; PF_TILE_B can stretch it
        /// away from SpacingX/SpacingY.
        /// </summary>
        private double correctSpacingX, correctSpacingY;
        /// <summary>
        /// Extent of the face in its texture plane, from PlanarCoords, filled by SetTextureExtents
        /// and subtracted in TexCoordAB.
        /// </summary>
        private double maxX, minX, minY, maxY;

        /// <summary>
        /// CTriangle objects from Triangulate, filled only when CalcData ran on more than four
        /// points; the triangle-drawing methods enumerate it.
        /// </summary>
        private Microsoft.VisualBasic.Collection mcolTriangles;

        /// <summary>
        /// Zero marks a face whose normal is computed from its points and whose texture runs along
        /// its length and height. Any other value is written as the normal's Y, makes PlanarCoords
        /// use plan X and Z, and the value 1 flips the winding tests in Snip and InsideTriangle.
        /// </summary>
        private short mDirection;
        public short Direction
        {
            get
            {
                return mDirection;
            }
            set
            {
                mDirection = value;
            }
        }

        // This flag determines whether the textured polygon is purposly not aligned to the spacings.
        private bool mCorrectGraphicPos = false;
        public bool CorrectGraphicPos {
            get
            {
                return mCorrectGraphicPos;
            }
            set
            {
                mCorrectGraphicPos = value;
            }
        }

        // If we want to stretch the graphic texture horizontally, this is the horizontal bit we want to use.
        // For example if we want to only use the top half in the stretch, this will be 0.5-1. If we want to draw a quarter of the texture stretched from somewhere in the middle, we set this from 0.25 to 0.75.
        private float graphicStretchFrom = 0f;
        public float GraphicFrom {
            get
            {
                return graphicStretchFrom;
            }
            set
            {
                graphicStretchFrom = value;
            }
        }

        // If we want to stretch the graphic texture horizontally, this is the horizontal bit we want to use.
        // For example if we want to only use the top half in the stretch, this will be 0.5-1. If we want to draw a quarter of the texture stretched from somewhere in the middle, we set this from 0.25 to 0.75.
        private float graphicStretchTo = 1f;
        public float GraphicTo {
            get
            {
                return graphicStretchTo;
            }
            set
            {
                graphicStretchTo = value;
            }
        }

        private float mLeftSlope;
        public float LeftSlope {
            get
            {
                return mLeftSlope;
            }
            set
            {
                mLeftSlope = value;
            }
        }

        private float mRightSlope;
        public float RightSlope {
            get
            {
                return mRightSlope;
            }
            set
            {
                mRightSlope = value;
            }
        }

        private LORDETRA.CPolygon.FaceTypeEnum mFaceType;
        public LORDETRA.CPolygon.FaceTypeEnum FaceType
        {
            get
            {
                return mFaceType;
            }
            set
            {
                mFaceType = value;
            }
        }

        /// <summary>
        /// Points stays null and numPts zero until points are added.
        /// </summary>
        public CPolygon()
        {
            mCorrectGraphicPos = false;
            graphicStretchFrom = 0;
            graphicStretchTo = 1;
        }

        public CPolygon(Point3D P1, Point3D P2, Point3D P3, Point3D P4)
        {
            mCorrectGraphicPos = false;
            graphicStretchFrom = 0;
            graphicStretchTo = 1;
            // numPts is zero on a new object, so the array ends up with exactly four slots.
            numPts = checked(numPts + 4);
            // CopyArray keeps any existing elements and returns the larger array, which is why
            // every add reassigns Points.
            Points = (Point3D[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray((Array)Points, new Point3D[numPts - 1 + 1]);
            Points[0] = P1;
            Points[1] = P2;
            Points[2] = P3;
            Points[3] = P4;
        }

        /// <summary>
        /// Appends one point after any existing ones, so points can be added one at a time in
        /// outline order.
        /// </summary>
        public void AddPoint(float X, float Y, float Z)
        {
            numPts = checked(numPts + 1);
            Points = (Point3D[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray((Array)Points, new Point3D[numPts - 1 + 1]);
            // Point3D is a value type (elements are written field by field on a freshly sized
            // array), so the new slot starts at zero and only X, Y and Z are set here.
            Points[numPts - 1].X = X;
            Points[numPts - 1].Y = Y;
            Points[numPts - 1].Z = Z;
        }

        internal Point3D[] GetPoints()
        {
            // Returns a copy of the first numPts points; because Point3D is a value type, callers
            // such as Triangulate can shift and shrink it without touching Points.
            Point3D[] result = new Point3D[checked(numPts - 1 + 1)];

            int num = numPts - 1;
            for (int i = 0; i <= num; i = checked(i + 1))
            {
                result[i] = Points[i];
            }

            return result;
        }

        public Point2D[] TextureCoords
        {
            get
            {
                return TC;
            }
            set
            {
                TC = value;
            }
        }

        public Point2D[] GraphicCoords
        {
            get
            {
                return TCG;
            }
            set
            {
                TCG = value;
            }
        }

        internal Point3D Normal
        {
            get
            {
                return mNormal;
            }
        }

        internal Plane3D Plane
        {
            get
            {
                return mPlane;
            }
        }

        /// <summary>
        /// Grows the array by four and writes slots 0 to 3, so on an empty polygon the outline is
        /// exactly these four corners.
        /// </summary>
        internal void Add4Points(Point3D P1, Point3D P2, Point3D P3, Point3D P4)
        {
            numPts = checked(numPts + 4);
            Points = (Point3D[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray((Array)Points, new Point3D[numPts - 1 + 1]);
            Points[0] = P1;
            Points[1] = P2;
            Points[2] = P3;
            Points[3] = P4;
        }

        /// <summary>
        /// Grows the array by three and writes slots 0 to 2, so an empty polygon becomes a
        /// triangle, which DrawFace and the other draws send as GL_TRIANGLES.
        /// </summary>
        internal void Add3Points(Point3D P1, Point3D P2, Point3D P3)
        {
            numPts = checked(numPts + 3);
            Points = (Point3D[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray((Array)Points, new Point3D[numPts - 1 + 1]);
            Points[0] = P1;
            Points[1] = P2;
            Points[2] = P3;
        }

        /// <summary>
        /// Replaces any earlier normals. They take effect only once Segment is above zero, as set
        /// by SetSegment.
        /// </summary>
        internal void Add4Normals(Point3D P1, Point3D P2, Point3D P3, Point3D P4)
        {
            mNormals = new Point3D[4];
            mNormals[0] = P1;
            mNormals[1] = P2;
            mNormals[2] = P3;
            mNormals[3] = P4;
        }

        /// <summary>
        /// Replaces TC, but CalcData later overwrites it when Flags has a tiling bit and Texture is
        /// set.
        /// </summary>
        internal void Add4TexCoords(Point2D T1, Point2D T2, Point2D T3, Point2D T4)
        {
            TC = new Point2D[4];
            TC[0] = T1;
            TC[1] = T2;
            TC[2] = T3;
            TC[3] = T4;
        }

        internal bool HasCutOut
        {
            get
            {
                return numCutOuts > 0;
            }
        }

        //============================================================

        internal void AddPointV(Point3D P)
        {
            numPts = checked(numPts + 1);
            Points = (Point3D[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray((Array)Points, new Point3D[numPts - 1 + 1]);
            Points[numPts - 1] = P;
        }

        /// <summary>
        /// Stores the caller's array itself, not a copy, so changes made to it later show up in
        /// DrawMask.
        /// </summary>
        internal void AddCutOut(Point3D[] cutOut)
        {
            numCutOuts = checked(numCutOuts + 1);
            CutOutPoints = (Point3D[][])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray((Array)CutOutPoints, new Point3D[numCutOuts - 1 + 1][]);
            CutOutPoints[numCutOuts - 1] = cutOut;
        }

        /// <summary>
        /// Writes the Y of corners 2 and 3 only; the polygon needs at least four points. The plane
        /// and texture coordinates change only when CalcData runs again.
        /// </summary>
        public void SetMaxTop(float maxTop)
        {
            Points[2].Y = maxTop;
            Points[3].Y = maxTop;
        }

        /// <summary>
        /// Writes the Y of corners 0 and 1 only; rerun CalcData afterwards for the plane and
        /// coordinates to follow.
        /// </summary>
        public void SetMaxBottom(float maxBottom)
        {
            Points[0].Y = maxBottom;
            Points[1].Y = maxBottom;
        }

        public void CalcData()
        {
            // The plane has to come first, because the texture-coordinate helpers read mNormal
            // through TextureOrigin. Above four points no TC or TCG is stored; the triangle draws
            // work out their coordinates while drawing.
            CalcPlaneData();
            if (numPts > 4)
            {
                Triangulate();
            }
            else
            {
                CalcTexCoords();
            }
        }
        public void CalcPlaneData()
        {
            // The normal is (P0 - P1) x (P1 - P2), normalised. For P0 = (0,0,0), P1 = (100,0,0)
            // and P2 = (100,100,0) the two edges are (-100,0,0) and (0,-100,0), the cross product
            // is (0,0,10000), and the result is (0,0,1).
            if (mDirection == 0)
            {
                Point3D P2 = default(Point3D);
                P2.X = Points[0].X - Points[1].X;
                P2.Y = Points[0].Y - Points[1].Y;
                P2.Z = Points[0].Z - Points[1].Z;
                Point3D P3 = default(Point3D);
                P3.X = Points[1].X - Points[2].X;
                P3.Y = Points[1].Y - Points[2].Y;
                P3.Z = Points[1].Z - Points[2].Z;
                mNormal.X = P2.Y * P3.Z - P2.Z * P3.Y;
                mNormal.Y = P2.Z * P3.X - P2.X * P3.Z;
                mNormal.Z = P2.X * P3.Y - P2.Y * P3.X;
                modFunctions.Normalise(ref mNormal);
            }
            else
            {
                mNormal.Y = (float)mDirection;
            }
            mPlane.a = mNormal.X;
            mPlane.B = mNormal.Y;
            mPlane.c = mNormal.Z;
            // D places the plane through Points[0]. With normal (0,0,1) and Points[0].Z = 0, D is
            // 0, and a point at Z = 50 gives +50.
            mPlane.D = -(mPlane.a * Points[0].X + mPlane.B * Points[0].Y + mPlane.c * Points[0].Z);
        }

        /// <summary>
        /// Ear clipping in plan (X and Z only). Each pass tries the consecutive triple
        /// prev/mid/next, wrapping past the end. When Snip accepts the triple, the middle point is
        /// cut off as a triangle and removed. A five-point outline yields three triangles.
        /// </summary>
        private void Triangulate()
        {
            Point3D[] points = GetPoints();
            int num = checked(Information.UBound(points, 1) + 1);
            if (num < 3)
            {
                return;
            }
            mcolTriangles = new Microsoft.VisualBasic.Collection();
            // Attempt budget: after twice the remaining point count of tries without a cut, the
            // loop stops, and the triangles found so far stay in mcolTriangles.
            int num2 = num * 2;
            int num3 = 0;
            while (num > 2)
            {
                num2 = checked(num2 - 1);
                if (num2 < 0)
                {
                    break;
                }
                // The last middle index becomes the new first index, so the candidate window
                // slides one point each try; for example (0,1,2), then (1,2,3).
                int num4 = num3;
                if (num4 >= num)
                {
                    num4 = 0;
                }
                num3 = checked(num4 + 1);
                if (num3 >= num)
                {
                    num3 = 0;
                }
                int num5 = checked(num3 + 1);
                if (num5 >= num)
                {
                    num5 = 0;
                }
                if (Snip(points, num4, num3, num5))
                {
                    CTriangle cTriangle = new CTriangle();
                    cTriangle.Add3Points(ref points[num4], ref points[num3], ref points[num5]);
                    mcolTriangles.Add(cTriangle, null, null, null);
                    cTriangle = null;
                    num = checked(num - 1);
                    // Shifts the points after the cut one place down over the removed middle
                    // point, then trims the array, so indices stay consecutive for the next
                    // window.
                    int num6 = num3;
                    int num7 = checked(num - 1);
                    for (int j = num6; j <= num7; j = checked(j + 1))
                    {
                        points[j] = points[checked(j + 1)];
                    }
                    points = (Point3D[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray((Array)points, new Point3D[checked(num - 1 + 1)]);
                    // A successful cut restores the full budget for the smaller outline.
                    num2 = checked(num * 2);
                }
            }
        }

        /// <summary>
        /// Accepts the triple as an ear when its corner turns the right way and no other remaining
        /// point lies inside it.
        /// </summary>
        private bool Snip(Point3D[] P, int a, int B, int c)
        {
            bool flag = default(bool);
            float x = P[a].X;
            float z = P[a].Z;
            float x2 = P[B].X;
            float z2 = P[B].Z;
            float x3 = P[c].X;
            float z3 = P[c].Z;
            if (mDirection == 1)
            {
                // 2D cross product of (B - a) and (c - a) in X/Z, with the sign flipped when
                // mDirection is 1. For a = (0,0), B = (1,0), c = (1,1) the else branch gives 1*1 -
                // 0*1 = 1, an ear candidate, while this branch gives -1 and rejects it. Values
                // under 1E-10 also reject flat corners.
                if (!((z2 - z) * (x3 - x) - (x2 - x) * (z3 - z) < 1E-10))
                {
                    flag = true;
                    int num = 0;
                    int num2 = Information.UBound(P, 1);
                    for (int i = num; i <= num2; i = checked(i + 1))
                    {
                        // Any other point of the remaining outline inside the triangle rejects the
                        // ear, because cutting it would take in part of the outline.
                        if (i != a & i != B & i != c && InsideTriangle(P[i], P[a], P[B], P[c]))
                        {
                            flag = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                if (!((x2 - x) * (z3 - z) - (z2 - z) * (x3 - x) < 1E-10))
                {
                    flag = true;
                    int num3 = 0;
                    int num4 = Information.UBound(P, 1);
                    for (int j = num3; j <= num4; j = checked(j + 1))
                    {
                        if (j != a & j != B & j != c && InsideTriangle(P[j], P[a], P[B], P[c]))
                        {
                            flag = false;
                            break;
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// P is inside when all three edge cross products are zero or more, so a point lying
        /// exactly on an edge also counts as inside and blocks the ear. The sign flip for
        /// mDirection 1 matches Snip.
        /// </summary>
        private bool InsideTriangle(Point3D P, Point3D a, Point3D B, Point3D c)
        {
            bool result = default(bool);
            float num = c.X - B.X;
            float num2 = c.Z - B.Z;
            float num3 = a.X - c.X;
            float num4 = a.Z - c.Z;
            float num5 = B.X - a.X;
            float num6 = B.Z - a.Z;
            float num7 = P.X - a.X;
            float num8 = P.Z - a.Z;
            float num9 = P.X - B.X;
            float num10 = P.Z - B.Z;
            float num11 = P.X - c.X;
            float num12 = P.Z - c.Z;
            float num13;
            float num14;
            float num15;
            if (mDirection == 1)
            {
                num13 = num2 * num9 - num * num10;
                num14 = num6 * num7 - num5 * num8;
                num15 = num4 * num11 - num3 * num12;
            }
            else
            {
                num13 = num * num10 - num2 * num9;
                num14 = num5 * num8 - num6 * num7;
                num15 = num3 * num12 - num4 * num11;
            }
            result = (num13 >= 0f & num15 >= 0f & num14 >= 0f);
            return result;
        }

        /// <summary>
        /// Takes colour, texture and spacing from modMain.cMan for colType. With fTexture false,
        /// the texture and spacing already held are kept.
        /// </summary>
        public void SetFinish(colType colType, bool fTexture = true, bool DisableReflection = false)
        {
            Color = modMain.cMan.get_Colour(colType);
            if (fTexture)
            {
                Texture = modMain.cMan.get_Texture(colType);
                SpacingX = modMain.cMan[colType];
                SpacingY = modMain.cMan.get_SpacingY(colType);
            }
            if (!DisableReflection)
            {
                // Value 2 sets Reflects and value 3 ORs in 1024 (PF_SHOW_SPOTS). Neither is
                // cleared here, so a true or a spot bit from an earlier call stays.
                switch ((int)modMain.cMan.get_Reflects(colType))
                {
                    case 2:
                        Reflects = true;
                        break;
                    case 3:
                        Flags = (short)(Flags | 1024);
                        break;
                }
            }
            Rotated = modMain.cMan.get_Rotated(colType) == CStyleManager.statusType.rtON;
            BrickTile = modMain.cMan.get_BrickTile(colType) == CStyleManager.statusType.rtON;
            // Brick tiles double both spacings, even when fTexture is false, in which case the
            // spacing already held is doubled. The checked cast throws OverflowException for
            // values above 16383; 300 becomes 600.
            if (BrickTile)
            {
                SpacingX = checked((short)(SpacingX * 2));
                SpacingY = checked((short)(SpacingY * 2));
            }
        }

        /// <summary>
        /// Same steps as the colType overload, reading a TFinish. There, Reflects 2 or 3 and
        /// Rotated/BrickTile equal to 2 play the roles of the style manager's values.
        /// </summary>
        public void SetFinish(TFinish Finish, bool fTexture = true, bool DisableReflection = false)
        {
            Color = Finish.Colour;
            if (fTexture)
            {
                Texture = Finish.Texture;
                SpacingX = Finish.SpacingX;
                SpacingY = Finish.SpacingY;
            }
            if (!DisableReflection)
            {
                switch (Finish.Reflects)
                {
                    case 2:
                        Reflects = true;
                        break;
                    case 3:
                        Flags = (short)(Flags | 1024);
                        break;
                }
            }
            Rotated = (Finish.Rotated == 2);
            BrickTile = (Finish.BrickTile == 2);
            if (BrickTile)
            {
                SpacingX = checked((short)(SpacingX * 2));
                SpacingY = checked((short)(SpacingY * 2));
            }
        }

        /// <summary>
        /// Limits the graphic to the horizontal range SegStart..SegEnd; SetSegment(0.25f, 0.5f)
        /// gives graphic X coordinates from 0.25 to 0.5.
        /// </summary>
        public void SetSegment(float SegStart, float SegEnd)
        {
            Segment = 1;
            mSegStart = SegStart;
            mSegEnd = SegEnd;
        }
        private void CalcTexCoords()
        {
            // Operators.CompareString follows VB string rules, where a null string compares equal
            // to "", so an unset Graphic or Texture skips its coordinates.
            int retVal = Operators.CompareString(Graphic, "", false);

            if (retVal != 0)
                CalcTexCoordsG();

            retVal = Operators.CompareString(Texture, "", false);

            if (retVal != 0)
            {
                // Bit 4 or 8 gives the A/B tiling, and bit 16 the C tiling only when neither is
                // set. With none of them, TC keeps whatever it held.
                if (((Flags & 4) > 0 | (Flags & 8) > 0))
                {
                    CalcTexCoordsAB();
                }
                else if (((Flags & 16) > 0))
                {
                    CalcTexCoordsC();
                }
            }
        }
        private void CalcTexCoordsG()
        {
            float segS;
            float segE;
            // Without SetSegment the graphic spans its full width, from 0 to 1.
            if (Segment == 0)
            {
                segS = 0;
                segE = 1;
            }
            else
            {
                segS = mSegStart;
                segE = mSegEnd;
            }
            // Writes four entries, so this assumes a quad; CalcData only calls it when numPts is 4
            // or less, and the array always has at least four slots.
            TCG = new Point2D[Math.Max(numPts, 4)];
            // Bit 32 uses fixed corners with X running from 1 back to 0 and ignores any segment
            // range.
            if ((Flags & 32) > 0)
            {
                TCG[0].X = 1;
                TCG[0].Y = 0;
                TCG[1].X = 0;
                TCG[1].Y = 0;
                TCG[2].X = 0;
                TCG[2].Y = 1;
                TCG[3].X = 1;
                TCG[3].Y = 1;
            }
            else
            {
                TCG[0].X = segS;
                TCG[0].Y = 0;
                TCG[1].X = segE;
                TCG[1].Y = 0;
                TCG[2].X = segE;
                TCG[2].Y = 1;
                TCG[3].X = segS;
                TCG[3].Y = 1;
            }
            // Bit 256 works out the bump offsets from the room's light position, so the graphic
            // needs its coordinates before an offset draw.
            if ((Flags & 256) > 0)
                SetupBumps(modMain.Room.LightPos);

        }
        /// <summary>
        /// Sets the offsets the inverse bump pass adds to the graphic coordinates: the direction
        /// from the face centre to the light along the face's two texture axes, scaled like
        /// SetupBumpsPerVertex.
        /// </summary>
        private void SetupBumps(Point3D lightPos)
        {
            float num = 0.006f;
            float num2 = 0.002f;
            // A texture path containing "\tile" doubles both the scale and the minimum offset.
            if (Strings.InStr(Texture, "\\tile", CompareMethod.Binary) > 0)
            {
                num *= 2f;
                num2 *= 2f;
            }
            Point3D C = default(Point3D);
            // Average of all corners, used as the face centre for the light direction.
            for (int i = 0; i < numPts; i++)
            {
                C.X += Points[i].X / numPts;
                C.Y += Points[i].Y / numPts;
                C.Z += Points[i].Z / numPts;
            }
            Point3D P = default(Point3D);
            P.X = lightPos.X - C.X;
            P.Y = lightPos.Y - C.Y;
            P.Z = lightPos.Z - C.Z;
            modFunctions.Normalise(ref P);
            Point3D P3 = default(Point3D);
            Point3D P4 = default(Point3D);
            // Faces whose |mDirection| is 1 use the world X and Z axes. Other faces use the unit
            // edges from corner 0 to corner 1 and from corner 0 to the last corner.
            if (Math.Abs(mDirection) == 1)
            {
                P3.X = 1;
                P4.Z = 1;
            }
            else
            {
                P3.X = Points[1].X - Points[0].X;
                P3.Y = Points[1].Y - Points[0].Y;
                P3.Z = Points[1].Z - Points[0].Z;
                P4.X = Points[numPts - 1].X - Points[0].X;
                P4.Y = Points[numPts - 1].Y - Points[0].Y;
                P4.Z = Points[numPts - 1].Z - Points[0].Z;
                modFunctions.Normalise(ref P3);
                modFunctions.Normalise(ref P4);
            }
            // Projection of the light direction on each axis, scaled; a light straight along the
            // first axis gives m_ds = 0.006 (0.012 for tiles).
            m_ds = (P3.X * P.X + P3.Y * P.Y + P3.Z * P.Z) * num;
            m_dt = (P4.X * P.X + P4.Y * P.Y + P4.Z * P.Z) * num;
            // Small offsets are raised to the minimum with their sign kept, so 0.001 becomes 0.002
            // and -0.001 becomes -0.002. Math.Sign(0) is 0, so an exact zero stays zero.
            if (Math.Abs(m_ds) < num2)
                m_ds = Math.Sign(m_ds) * num2;
            if (Math.Abs(m_dt) < num2)
                m_dt = Math.Sign(m_dt) * num2;
        }

        /// <summary>
        /// The same projection as SetupBumps, done once per vertex with the light direction from
        /// that vertex. The second axis runs from corner 0 to corner 3, so the face needs at least
        /// four points.
        /// </summary>
        private void SetupBumpsPerVertex(ref Point3D LP)
        {
            Point3D P = default(Point3D);
            float num = 0.006f;
            float num2 = 0.002f;
            if (Strings.InStr(Texture, "\\tile", CompareMethod.Binary) > 0)
            {
                num = (float)((double)num * 2.0);
                num2 = (float)((double)num2 * 2.0);
            }
            float[] array = new float[checked(numPts - 1 + 1)];
            float[] array2 = new float[checked(numPts - 1 + 1)];
            int num3 = 0;
            int num4 = numPts - 1;
            int num5 = num3;
            Point3D P3 = default(Point3D);
            Point3D P4 = default(Point3D);
            while (num5 <= num4)
            {
                P.X = LP.X - Points[num5].X;
                P.Y = LP.Y - Points[num5].Y;
                P.Z = LP.Z - Points[num5].Z;
                modFunctions.Normalise(ref P);
                if (Math.Abs(mDirection) == 1)
                {
                    P3.X = 1;
                    P4.Z = 1;
                }
                else
                {
                    P3.X = Points[1].X - Points[0].X;
                    P3.Y = Points[1].Y - Points[0].Y;
                    P3.Z = Points[1].Z - Points[0].Z;
                    P4.X = Points[3].X - Points[0].X;
                    P4.Y = Points[3].Y - Points[0].Y;
                    P4.Z = Points[3].Z - Points[0].Z;
                    modFunctions.Normalise(ref P3);
                    modFunctions.Normalise(ref P4);
                }
                array[num5] = (P3.X * P.X + P3.Y * P.Y + P3.Z * P.Z) * num;
                array2[num5] = (P4.X * P.X + P4.Y * P.Y + P4.Z * P.Z) * num;
                if (Math.Abs(array[num5]) < num2)
                {
                    array[num5] = (float)((double)Math.Sign(array[num5]) * (double)num2);
                }
                if (Math.Abs(array2[num5]) < num2)
                {
                    array2[num5] = (float)((double)Math.Sign(array2[num5]) * (double)num2);
                }
                num5 = checked(num5 + 1);
            }
        }

        public void DrawFace()
        {
            // Up to four points go straight to GL_TRIANGLES (4) or GL_QUADS (7). Larger faces go
            // through the triangles from CalcData.
            if (numPts < 5)
            {
                if (numPts == 3)
                {
                    Gl.glBegin(4);
                }
                else
                {
                    Gl.glBegin(7);
                }
                // A single face normal is used unless both a segment and per-vertex normals exist;
                // the per-vertex branch below tests the opposite condition.
                if (Segment == 0 | mNormals == null)
                {
                    Gl.glNormal3fv(ref mNormal.X);
                }
                int num = 0;
                int num2 = numPts - 1;
                int num3 = num;
                while (num3 <= num2)
                {
                    if (Segment > 0 & mNormals != null)
                    {
                        Gl.glNormal3fv(ref mNormals[num3].X);
                    }
                    Gl.glVertex3fv(ref Points[num3].X);
                    num3 = checked(num3 + 1);
                }
                Gl.glEnd();
            }
            else
            {
                DrawTriangles();
            }
        }
        /// <summary>
        /// GLU passes in the primitive type it chose. Tessellated vertices carry no normal, so the
        /// face normal is set at the start of each primitive.
        /// </summary>
        private void beginCallback(int which)
        {
            Gl.glBegin(which);
            Gl.glNormal3fv(ref mNormal.X);
        }

        private void endCallback()
        {
            Gl.glEnd();
        }

        /// <summary>
        /// With fOffset, every coordinate is shifted by the bump offsets from SetupBumps. Above
        /// four points the triangle path works out its own coordinates and takes no offset.
        /// </summary>
        public void DrawTexture(bool fOffset = false)
        {
            float num = default(float);
            float num2 = default(float);
            if (fOffset)
            {
                num = m_ds;
                num2 = m_dt;
            }
            if (numPts <= 4)
            {
                if (numPts == 3)
                {
                    Gl.glBegin(4);
                }
                else
                {
                    Gl.glBegin(7);
                }
                if (Segment == 0 | mNormals == null)
                {
                    Gl.glNormal3fv(ref mNormal.X);
                }
                int num3 = 0;
                int num4 = numPts - 1;
                int num5 = num3;
                while (num5 <= num4)
                {
                    if (Segment > 0 & mNormals != null)
                    {
                        Gl.glNormal3fv(ref mNormals[num5].X);
                    }
                    // TC must hold at least numPts entries, from CalcData's tiling or
                    // Add4TexCoords.
                    Gl.glTexCoord2f((float)TC[num5].X + num, (float)TC[num5].Y + num2);
                    Gl.glVertex3fv(ref Points[num5].X);
                    num5 = checked(num5 + 1);
                }
                Gl.glEnd();
            }
            else {
                DrawTexturedTriangles();
            }
        }
        /// <summary>
        /// The graphic counterpart of DrawTexture: it reads TCG and uses the same offsets.
        /// </summary>
        public void DrawGraphic(bool fOffset = false)
        {
            float num = default(float);
            float num2 = default(float);
            if (fOffset)
            {
                num = m_ds;
                num2 = m_dt;
            }
            if (numPts <= 4)
            {
                if (numPts == 3)
                {
                    Gl.glBegin(4);
                }
                else
                {
                    Gl.glBegin(7);
                }
                if (Segment == 0 || mNormals == null)
                {
                    Gl.glNormal3fv(ref mNormal.X);
                }
                int num3 = 0;
                int num4 = numPts - 1;
                int num5 = num3;
                while (num5 <= num4)
                {
                    if (Segment > 0 && mNormals != null)
                    {
                        Gl.glNormal3fv(ref mNormals[num5].X);
                    }
                    Gl.glTexCoord2f((float)TCG[num5].X + num, (float)TCG[num5].Y + num2);
                    Gl.glVertex3fv(ref Points[num5].X);
                    num5 = checked(num5 + 1);
                }
                Gl.glEnd();
            }
            else {
                DrawGraphicTriangles();
            }
        }
        /// <summary>
        /// Draws the triangulated face with the A/B tiling worked out at each corner.
        /// </summary>
        private void DrawTexturedTriangles()
        {
            // Extents are worked out again here, because no TC is stored for faces above four
            // points.
            SetTextureExtents();
            Gl.glBegin(4);
            Gl.glNormal3fv(ref mNormal.X);
            foreach (CTriangle cTriangle in mcolTriangles)
            {
                Point3D[] points = cTriangle.GetPoints();
                for (int i = 0; i <= 2; i++)
                {
                    Point2D T = TexCoordAB(points[i]);
                    Gl.glTexCoord2d(T.X, T.Y);
                    Gl.glVertex3fv(ref points[i].X);
                }
            }
            Gl.glEnd();
        }

        /// <summary>
        /// Draws the face with its cut-outs left open, through the GLU tessellator (odd winding,
        /// so each cut-out is a hole). With fTexture every vertex also gets its A/B tiling
        /// coordinate.
        /// </summary>
        public void DrawMask(bool fTexture = false)
        {
            // Total vertex count of the outline and every hole, which sizes the unmanaged buffer
            // at three doubles per vertex.
            int count = numPts;
            for (int i = 0; i < numCutOuts; i++)
            {
                count += CutOutPoints[i].Length;
            }
            // The tessellator keeps the vertex data pointers until the polygon ends, so the
            // coordinates live in unmanaged memory until then.
            IntPtr data = Marshal.AllocHGlobal(count * 3 * sizeof(double));
            // The delegates are held in locals and kept alive until after the tessellator is
            // deleted; otherwise the collector could free them while GLU still holds their
            // function pointers.
            Glu.TessBeginCallback begin = beginCallback;
            Glu.TessEndCallback end = endCallback;
            Glu.TessVertexCallback vertex;
            if (fTexture)
            {
                SetTextureExtents();
                vertex = textureVertexCallback;
            }
            else
            {
                // Without texture, GLU hands each stored coordinate pointer straight to
                // glVertex3dv.
                vertex = Gl.glVertex3dv;
            }
            Glu.GLUtesselator tess = Glu.gluNewTess();
            Glu.gluTessCallback(tess, Glu.GLU_TESS_BEGIN, begin);
            Glu.gluTessCallback(tess, Glu.GLU_TESS_VERTEX, vertex);
            Glu.gluTessCallback(tess, Glu.GLU_TESS_END, end);
            Glu.gluTessProperty(tess, Glu.GLU_TESS_WINDING_RULE, Glu.GLU_TESS_WINDING_ODD);
            // Giving the face normal fixes the plane GLU projects onto and which side counts as
            // front, instead of GLU estimating it from the points.
            Glu.gluTessNormal(tess, mNormal.X, mNormal.Y, mNormal.Z);
            Glu.gluTessBeginPolygon(tess, IntPtr.Zero);
            // Running slot index shared by every contour, so each hole's coordinates follow the
            // outline's in the same buffer.
            int n = 0;
            TessContour(tess, Points, numPts, data, ref n);
            for (int i = 0; i < numCutOuts; i++)
            {
                TessContour(tess, CutOutPoints[i], CutOutPoints[i].Length, data, ref n);
            }
            Glu.gluTessEndPolygon(tess);
            Glu.gluDeleteTess(tess);
            GC.KeepAlive(begin);
            GC.KeepAlive(end);
            GC.KeepAlive(vertex);
            // Freed only after the polygon ends and the tessellator is deleted, because the vertex
            // callbacks read from this buffer until then.
            Marshal.FreeHGlobal(data);
        }

        private void TessContour(Glu.GLUtesselator tess, Point3D[] P, int count, IntPtr data, ref int n)
        {
            Glu.gluTessBeginContour(tess);
            for (int i = 0; i < count; i++)
            {
                // v gives GLU the coordinates to work on, and slot is the pointer GLU hands back
                // to the vertex callback. With n = 4 at the start of the first hole, slot sits 4 *
                // 3 * 8 = 96 bytes into the buffer.
                double[] v = new double[] { P[i].X, P[i].Y, P[i].Z };
                IntPtr slot = IntPtr.Add(data, n * 3 * sizeof(double));
                Marshal.Copy(v, 0, slot, 3);
                Glu.gluTessVertex(tess, v, slot);
                n++;
            }
            Glu.gluTessEndContour(tess);
        }

        /// <summary>
        /// Reads the three doubles back from the slot and converts them to a float point for
        /// TexCoordAB. The texture coordinate is set before glVertex3dv because the vertex takes
        /// the current coordinate.
        /// </summary>
        private void textureVertexCallback(IntPtr vertexData)
        {
            double[] v = new double[3];
            Marshal.Copy(vertexData, v, 0, 3);
            Point3D P = default(Point3D);
            P.X = (float)v[0];
            P.Y = (float)v[1];
            P.Z = (float)v[2];
            Point2D T = TexCoordAB(P);
            Gl.glTexCoord2d(T.X, T.Y);
            Gl.glVertex3dv(v);
        }

        private void DrawGraphicTriangles()
        {
            // Maps X across the rectangle's Left/Width and Z across its Top/Height. With Left 0
            // and Width 200, a point at X = 50 gets S = 0.25.
            RectangleF dimensions = modFunctions.GetDimensions(Points);
            Gl.glBegin(4);
            Gl.glNormal3fv(ref mNormal.X);
            IEnumerator enumerator = default(IEnumerator);
            try
            {
                enumerator = mcolTriangles.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    CTriangle cTriangle = (CTriangle)enumerator.Current;
                    Point3D[] points = cTriangle.GetPoints();
                    short num = 0;
                    do
                    {
                        Gl.glTexCoord2f((points[num].X - dimensions.Left) / dimensions.Width, (points[num].Z - dimensions.Top) / dimensions.Height);
                        Gl.glVertex3fv(ref points[num].X);
                        num = checked((short)unchecked(num + 1));
                    } while (num <= 2);
                }
            }
            finally {

                // Disposes the Collection's enumerator when it supports IDisposable, as foreach
                // would.
                if (enumerator is IDisposable)
                {
                    (enumerator as IDisposable).Dispose();
                }
            }
            Gl.glEnd();
        }
        /// <summary>
        /// Untextured counterpart of DrawGraphicTriangles, with one face normal for every triangle.
        /// </summary>
        private void DrawTriangles()
        {
            Gl.glBegin(4);
            Gl.glNormal3fv(ref mNormal.X);
            IEnumerator enumerator = default(IEnumerator);
            try
            {
                enumerator = mcolTriangles.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    CTriangle cTriangle = (CTriangle)enumerator.Current;
                    Point3D[] points = cTriangle.GetPoints();
                    short num = 0;
                    do
                    {
                        Gl.glVertex3fv(ref points[num].X);
                        num = checked((short)unchecked(num + 1));
                    } while (num <= 2);
                }
            }
            finally {

                if (enumerator is IDisposable)
                {
                    (enumerator as System.IDisposable).Dispose();
                }
            }
            Gl.glEnd();
        }
        /// <summary>
        /// Each level splits every triangle into four. Level 3 makes 64 triangles from a triangle
        /// and 128 from a quad, split as (0,1,2) and (2,3,0). Triangulated faces pass Level - 1,
        /// which gives 16 per triangle at Level 3. Fewer than three points draw nothing.
        /// </summary>
        public void DrawTess(int Level = 3)
        {
            Gl.glBegin(4);
            int num = numPts;
            if (num == 3)
            {
                SubDivide(Points[0], Points[1], Points[2], Level);
            }
            else if (num == 4)
            {
                SubDivide(Points[0], Points[1], Points[2], Level);
                SubDivide(Points[2], Points[3], Points[0], Level);
            }
            else if (num > 4)
            {
                IEnumerator enumerator = default(IEnumerator);
                try
                {
                    enumerator = mcolTriangles.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        CTriangle cTriangle = (CTriangle)enumerator.Current;
                        Point3D[] points = cTriangle.GetPoints();
                        SubDivide(points[0], points[1], points[2], checked(Level - 1));
                    }
                }
                finally {

                    if (enumerator is IDisposable)
                    {
                        (enumerator as IDisposable).Dispose();
                    }
                }
            }
            Gl.glEnd();
        }

        /// <summary>
        /// Splits at the three edge midpoints into three corner triangles and one middle triangle,
        /// recursing until Level reaches zero. The face normal is repeated for each final triangle.
        /// </summary>
        private void SubDivide(Point3D a, Point3D b, Point3D c, int Level)
        {
            if (Level <= 0)
            {
                Gl.glNormal3fv(ref mNormal.X);
                Gl.glVertex3fv(ref a.X);
                Gl.glVertex3fv(ref b.X);
                Gl.glVertex3fv(ref c.X);
                return;
            }
            Point3D P = MidPoint(a, b);
            Point3D P2 = MidPoint(b, c);
            Point3D P3 = MidPoint(c, a);
            SubDivide(a, P, P3, checked(Level - 1));
            SubDivide(b, P2, P, checked(Level - 1));
            SubDivide(c, P3, P2, checked(Level - 1));
            SubDivide(P, P2, P3, checked(Level - 1));
        }
        private Point3D MidPoint(Point3D a, Point3D B)
        {
            Point3D result = default(Point3D);
            result.X = (a.X + B.X) / 2;
            result.Y = (a.Y + B.Y) / 2;
            result.Z = (a.Z + B.Z) / 2;
            return result;
        }

        /// <summary>
        /// Divides the position by the spacing, so 150 with a spacing of 300 gives 0.5. A spacing
        /// of zero or less returns only the sign of pos: -1, 0 or 1.
        /// </summary>
        private double SpacingFactor(double pos, short spacing)
        {
            double result;
            if ((int)spacing > 0)
            {
                result = pos / (double)spacing;
            }
            else if (pos > 0)
            {
                result = 1;
            }
            else if (pos < 0)
            {
                result = -1;
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Float version of the same rule: pos / spacing, or the sign of pos when the spacing is
        /// not positive.
        /// </summary>
        private float SpacingFactor(float pos, short spacing)
        {
            float result;
            if ((int)spacing > 0)
            {
                result = pos / (float)spacing;
            }
            else if (pos > 0.0f)
            {
                result = 1f;
            }
            else if (pos < 0.0f)
            {
                result = -1f;
            }
            else
            {
                result = 0f;
            }
            return result;
        }

        /// <summary>
        /// The point the tiling of a wall-like face runs from: the end of the face furthest back
        /// along its length in plan, at floor level. Horizontal faces use their first point.
        /// </summary>
        private Point3D TextureOrigin()
        {
            Point3D result = Points[0];
            // (Z, -X) of the normal is the plan direction along a vertical face; a normal of
            // (0,0,1) gives (1,0), so the corner with the smallest X wins. A horizontal normal
            // (0,±1,0) gives (0,0), every projection is zero, and the strict comparison keeps
            // Points[0].
            float dirX = mNormal.Z;
            float dirZ = -mNormal.X;
            for (int i = 1; i < numPts; i++)
            {
                if (Points[i].X * dirX + Points[i].Z * dirZ < result.X * dirX + result.Z * dirZ)
                {
                    result = Points[i];
                }
            }
            result.Y = 0;
            return result;
        }

        /// <summary>
        /// Position of P in the face's texture plane, before spacing: horizontal faces use plan X
        /// and Z turned by TextureRotation, other faces the distance along the face and the
        /// height.
        /// </summary>
        private void PlanarCoords(Point3D P, Point3D O, out double S, out double T)
        {
            if (mDirection != 0)
            {
                double x = P.X - O.X;
                double z = P.Z - O.Z;
                // Turns plan offsets by TextureRotation; at π/2, S becomes z and T becomes -x.
                S = x * Math.Cos(TextureRotation) + z * Math.Sin(TextureRotation);
                T = z * Math.Cos(TextureRotation) - x * Math.Sin(TextureRotation);
            }
            else
            {
                // Along the face, S is the plan distance from the origin, and T is height above
                // the origin, which TextureOrigin puts at Y = 0.
                S = modFunctions.Distance2D(P, O);
                T = P.Y - O.Y;
            }
            // Bit 64 swaps the two axes, turning the texture through a quarter turn.
            if ((Flags & 64) > 0)
            {
                double swap = S;
                S = T;
                T = swap;
            }
        }

        /// <summary>
        /// Finds the face's extent in the texture plane. PF_TILE_B (tiles) stretches the spacing
        /// so that a whole number of tiles fits across the face; PF_TILE_A keeps it as set.
        /// </summary>
        private void SetTextureExtents()
        {
            Point3D O = TextureOrigin();
            // Opposite extremes, so the first point sets all four values.
            minX = double.MaxValue;
            minY = double.MaxValue;
            maxX = double.MinValue;
            maxY = double.MinValue;
            for (int i = 0; i < numPts; i++)
            {
                double S, T;
                PlanarCoords(Points[i], O, out S, out T);
                minX = Math.Min(minX, S);
                maxX = Math.Max(maxX, S);
                minY = Math.Min(minY, T);
                maxY = Math.Max(maxY, T);
            }
            correctSpacingX = SpacingX;
            correctSpacingY = SpacingY;
            // Bit 8 rounds to a whole number of repeats. Across 1000 units with spacing 300,
            // round(3.33) is 3, so the spacing becomes 333.3; across 100 units the rounding gives
            // 0, the Math.Max floor makes it 1, and the spacing becomes 100.
            if ((Flags & 8) > 0)
            {
                if (SpacingX > 0)
                    correctSpacingX = (maxX - minX) / Math.Max(1.0, Math.Round((maxX - minX) / SpacingX));
                if (SpacingY > 0)
                    correctSpacingY = (maxY - minY) / Math.Max(1.0, Math.Round((maxY - minY) / SpacingY));
            }
        }

        /// <summary>
        /// A/B tiling of one point, measured from the face's lowest corner in the texture plane.
        /// SetTextureExtents must have run.
        /// </summary>
        private Point2D TexCoordAB(Point3D P)
        {
            double S, T;
            // TextureOrigin is worked out again on every call, so origin and extents always come
            // from the same mNormal and points.
            PlanarCoords(P, TextureOrigin(), out S, out T);
            Point2D result;
            // When the spacing is not positive, the coordinate falls back to SpacingFactor's sign
            // result. With minX 0 and spacing 300, a point at S = 600 gets 2.
            result.X = correctSpacingX > 0 ? (S - minX) / correctSpacingX : SpacingFactor(S - minX, SpacingX);
            result.Y = correctSpacingY > 0 ? (T - minY) / correctSpacingY : SpacingFactor(T - minY, SpacingY);
            return result;
        }

        private void CalcTexCoordsAB()
        {
            // Extents must be ready before TexCoordAB runs, and TC is sized to the current point
            // count.
            SetTextureExtents();
            TC = new Point2D[numPts];
            for (int i = 0; i < numPts; i++)
            {
                TC[i] = TexCoordAB(Points[i]);
            }
        }

        /// <summary>
        /// The wall tiling (PF_TILE_C): along the face from its origin and up from the floor, so
        /// the tile rows keep to the same heights on every strip.
        /// </summary>
        private void CalcTexCoordsC()
        {
            Point3D O = TextureOrigin();
            TC = new Point2D[numPts];
            for (int i = 0; i < numPts; i++)
            {
                double S, T;
                PlanarCoords(Points[i], O, out S, out T);
                // Unlike A/B tiling, minX is not subtracted, so coordinates count from the origin
                // and floor. A height of 450 with SpacingY 300 gives 1.5 on every strip.
                TC[i].X = SpacingFactor(S, SpacingX);
                TC[i].Y = SpacingFactor(T, SpacingY);
            }
        }

        public void DrawNoiseTexture()
        {
            // Uses a fixed scale of 300 model units per repeat, independent of SpacingX and
            // SpacingY, and always draws GL_QUADS from the points.
            Point3D P = TextureOrigin();
            Gl.glBegin(7);
            Gl.glNormal3fv(ref mNormal.X);
            int num = 0;
            int num2 = numPts - 1;
            int num3 = num;
            while (num3 <= num2)
            {
                Gl.glTexCoord2f(modFunctions.Distance2D(Points[num3], P) / 300f, Points[num3].Y / 300f);
                Gl.glVertex3fv(ref Points[num3].X);
                num3 = checked(num3 + 1);
            }
            Gl.glEnd();
        }
        public bool NearSpotLight(CPoint lt)
        {
            Plane3D Plane;
            double num2;
            bool flag;
            // With a unit normal the plane sum is the light's signed distance, so a room face
            // counts as near only when the light is in front of it and less than 600 units away.
            if (mFaceType == CPolygon.FaceTypeEnum.ftROOM)
            {
                Plane = this.Plane;
                num2 = Plane.a * lt.X + Plane.B * lt.Y + Plane.c * lt.Z + Plane.D;
                flag = (num2 > 0.0 & num2 < 600.0);
            }
            else {
                // Other faces are tested in plan: the outline's X/Z and the light's X/Z go to
                // modFunctions.PtNearPolygon with a limit of 1000.
                Point3D[] points = GetPoints();
                PointF[] array = new PointF[checked(Information.UBound(points, 1) + 1)];
                int num3 = 0;
                int num4 = Information.UBound(points, 1);
                int num5 = num3;
                while (num5 <= num4)
                {
                    array[num5].X = points[num5].X;
                    array[num5].Y = points[num5].Z;
                    num5 = checked(num5 + 1);
                }
                PointF P = default(PointF);
                P.X = lt.X;
                P.Y = lt.Z;
                flag = modFunctions.PtNearPolygon(P, array, 1000f);
            }
            return flag;
        }
    }
}
