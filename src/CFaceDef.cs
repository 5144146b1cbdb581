/*
 * Builds a face's list of CItemDef parts and draws them into a box, optionally reserving a plain
 * strip at its top. The constructor strips an optional "$"-marked two-character suffix from the
 * name. It then either makes one CItemDef from the name alone, or finds the name in the door
 * style's face stream and makes one CItemDef per row listed there. BuildFace first runs AddFiller,
 * which may emit a plain strip through CFaceBuilder and shrink the box, then hands the shrunk
 * outlines to every item.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LORDETRA
{
    [OptionText()]
    public class CFaceDef
    {

        // Generate a face component from its definition
        // Face components are drawers, doors, slices
        private string mFaceName;
        /// <summary>
        /// Only the first finish is kept, and only the filler strip uses it.
        /// </summary>
        private TFinish mFinish;
        /// <summary>
        /// Set once from the door style; chooses the fixed 550 base in FillerHeight.
        /// </summary>
        private bool InsetFrame;
        public Collection Items;

        /// <summary>
        /// Finish needs at least one entry; when it has more than one, it needs at least as many
        /// entries as the row count.
        /// </summary>
        internal CFaceDef(string name, short DoorStyleIndex, List<TFinish> Finish)
        {
            string realName = "";
            // A trailing "$" marks a two-character suffix: for "\Door12$", realName becomes "12"
            // and name becomes "\Door".
            if (Operators.CompareString(Strings.Right(name, 1), "$", true) == 0)
            {
                realName = Strings.Mid(name, Strings.Len(name) - 2, 2);
                name = Strings.Left(name, Strings.Len(name) - 3);
            }
            mFaceName = name;
            mFinish = Finish[0];
            InsetFrame = modMain.cMan.InsetFrame(DoorStyleIndex);
            Items = new Collection();
            string argstrComparison = mFaceName;
            // These names skip the stream and get one item built from name, style and first
            // finish.
            if (Operators.CompareString(argstrComparison, "\\Decor", true) == 0 || Operators.CompareString(argstrComparison, "\\DecorR", true) == 0 || Operators.CompareString(argstrComparison, "\\TGPanel", true) == 0 || Operators.CompareString(argstrComparison, "\\Filler", true) == 0 || Operators.CompareString(argstrComparison, "\\Plain", true) == 0 || Operators.CompareString(argstrComparison, "\\300BWR", true) == 0 || Operators.CompareString(argstrComparison, "\\Pilaster", true) == 0 || Operators.CompareString(argstrComparison, "\\PilasterR", true) == 0 || Operators.CompareString(argstrComparison, "\\Alcove", true) == 0 || Operators.CompareString(argstrComparison, "\\MantleC", true) == 0 || Operators.CompareString(argstrComparison, "\\MantleU", true) == 0 || Operators.CompareString(argstrComparison, "\\MantleT", true) == 0)
            {
                Items.Add(new CItemDef(mFaceName, DoorStyleIndex, Finish[0]));
            }
            else
            {
                var argfr = modMain.Def.SrFaces(DoorStyleIndex);
                // Reads until a line equals the face name, ignoring case; the next line is the row
                // count, and each CItemDef reads its own rows from the same stream. Only the first
                // match is used; with no match Items stays empty.
                while (argfr.Peek() != -1)
                {
                    if (Operators.CompareString(argfr.ReadLine(), mFaceName, true) == 0)
                    {
                        int NumR = Conversions.ToInteger(argfr.ReadLine());
                        int loopTo = NumR - 1;
                        for (int r = 0; r <= loopTo; r++)
                        {
                            if (Finish.Count == 1)
                            {
                                Items.Add(new CItemDef(argfr, realName, mFaceName, DoorStyleIndex, Finish[0], r));
                            }
                            else
                            {
                                Items.Add(new CItemDef(argfr, realName, mFaceName, DoorStyleIndex, Finish[r], r));
                            }
                        }
                        break;
                    }
                }

                argfr.Close();
            }
        }

        /// <summary>
        /// Returns true if any item reports reflections, and every item is built either way.
        /// AddFiller changes the vertex arrays before the items see them.
        /// </summary>
        internal bool BuildFace(Point3D[] bv, Point3D[] tv, bool fHand, int top, int bot, bool ShowReflections, float fasciaOffset, [Optional, DefaultParameterValue(false)] bool toggleable, [Optional, DefaultParameterValue(null)] ref CUnit unit, [Optional, DefaultParameterValue(false)] bool slidingdoor)
        {
            bool reflectionsFound = false;
            AddFiller(ref bv, ref tv);
            foreach (Object item in Items)
            {
                var tmp = ((CItemDef)item);
                if (tmp.BuildFace(bv, tv, fHand, ShowReflections, fasciaOffset, top, bot, toggleable, ref unit, ref slidingdoor))
                    reflectionsFound = true;
            }

            return reflectionsFound;
        }

        /// <summary>
        /// Sets every bottom vertex to Y=bot and every top vertex to Y=top; tv must be at least as
        /// long as bv.
        /// </summary>
        private void SetSlice(ref Point3D[] bv, ref Point3D[] tv, int bot, int top)
        {
            int loopTo = Information.UBound(bv, 1);
            for (int i = 0; i <= loopTo; i++)
            {
                bv[i].Y = bot;
                tv[i].Y = top;
            }
        }

        private void AddFiller(ref Point3D[] bv, ref Point3D[] tv)
        {
            int TH = (int)Math.Round((double)tv[1].Y), BH = (int)Math.Round((double)bv[1].Y);
            int FH = (int)Math.Round((double)FillerHeight(mFaceName, TH - BH));
            if (FH == 0)
                return;
            // The filler takes the top FH of the box as a plain object; the arrays are then reset
            // to the part below it, which the items fill.
            SetSlice(ref bv, ref tv, TH - FH, TH);
            CFaceBuilder.AddObject(bv, tv, mFinish, "\\Plain");
            SetSlice(ref bv, ref tv, BH, TH - FH);
        }

        /// <summary>
        /// Zero unless the name has an aperture height. With hit = H minus aperture and a base of
        /// 550 for inset frames, or else 720 minus the room's top drawer height: inset, H 1300,
        /// aperture 600 gives hit 700, inside 570..700, so 150. H 1400 gives hit 800, inside
        /// 740..870, so 80. A hit of 720 falls between the ranges and gives 0.
        /// </summary>
        private float FillerHeight(string FaceName, float H)
        {
            float ah = ApertureHeight(FaceName);
            float result;
            if (ah == 0.0f)
            {
                result = 0.0f;
            }
            else
            {
                float db;
                if (InsetFrame)
                {
                    db = 550.0f;
                }
                else
                {
                    db = 720.0f - modMain.Room.TopDrawerHeight;
                }

                float hit = H - ah;
                if (hit >= db + 20.0f && hit <= 700.0f)
                {
                    result = H - ah - db;
                }
                else if (hit >= 740f && hit <= 870.0f)
                {
                    result = H - ah - 720.0f;
                }
                else
                {
                    result = 0.0f;
                }
            }
            return result;
        }

        /// <summary>
        /// Six listed names give 450, two give 600, any other name 0, which turns the filler off.
        /// </summary>
        private float ApertureHeight(string FaceName)
        {
            float result = default;
            string argstrComparison = FaceName;
            if (Operators.CompareString(argstrComparison, "\\CMakerM", true) == 0 || Operators.CompareString(argstrComparison, "\\MWaveM", true) == 0 || Operators.CompareString(argstrComparison, "\\CMaker2DM", true) == 0 || Operators.CompareString(argstrComparison, "\\MWave2DM", true) == 0 || Operators.CompareString(argstrComparison, "\\CMaker3DM", true) == 0 || Operators.CompareString(argstrComparison, "\\MWave3DM", true) == 0)
            {
                result = 450.0f;
            }
            else if (Operators.CompareString(argstrComparison, "\\SOvenM", true) == 0 || Operators.CompareString(argstrComparison, "\\SOven2DM", true) == 0)
            {
                result = 600.0f;
            }

            return result;
        }
    }
}
