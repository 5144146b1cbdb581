/*
 * Holds one placed point: a position, two rotation values and three booleans, all written together
 * by Init and read back only through getters, plus a set of CPolygon.PolygonFlag bits. addFlag ORs
 * bits into that set and flagPresent tests them, so the two work on the same short field.
 */
using Microsoft.VisualBasic;
using System.Runtime.InteropServices;

namespace LORDETRA
{
    internal class CPoint
    {
        private float mX;
        public float X
        {
            get
            {
                return mX;
            }
        }
        private float mY;
        public float Y
        {
            get
            {
                return mY;
            }
        }
        private float mZ;
        public float Z
        {
            get
            {
                return mZ;
            }
        }

        private float mAy;
        public float Ay
        {
            get
            {
                return mAy;
            }
        }

        private float mAz;
        public float Az
        {
            get
            {
                return mAz;
            }
        }

        private bool mfDrawer;
        public bool Drawer
        {
            get
            {
                return mfDrawer;
            }
        }

        private bool mfSmall;
        public bool Small
        {
            get
            {
                return mfSmall;
            }
        }

        private bool mfUseDefault;
        public bool UseDefault
        {
            get
            {
                return mfUseDefault;
            }
        }

        /// <summary>
        /// Leaves every value at zero or false, and the flag set empty, until Init and addFlag are
        /// called.
        /// </summary>
        public CPoint()
        {
        }

        //===============================================Init
        public void Init(float X, float Y, float Z, [Optional, DefaultParameterValue(0f)] float roty, [Optional, DefaultParameterValue(0f)] float rotz, [Optional, DefaultParameterValue(false)] ref bool fDrawer, [Optional, DefaultParameterValue(false)] ref bool fSmall, [Optional, DefaultParameterValue(false)] ref bool useDefault)
        { 
            // Copies every argument as it is now; the ref booleans are only read, so later changes
            // to the caller's variables do not reach the stored values.
            mX = X;
            mY = Y;
            mZ = Z;
            mAy = roty;
            mAz = rotz;
            mfDrawer = fDrawer;
            mfSmall = fSmall;
            mfUseDefault = useDefault;
        }
        //===============================================
        private short flags;
        public void addFlag(LORDETRA.CPolygon.PolygonFlag flag)
        {
            // ORing keeps the flags added earlier, and adding the same flag twice leaves the set
            // unchanged.
            flags |= (short)flag;
        }
        public bool flagPresent(LORDETRA.CPolygon.PolygonFlag flag)
        {
            // True when any bit of the argument is set, not all of them: passing PF_TILE_A |
            // PF_TILE_B (4 | 8 = 12) returns true when only 4 was added.
            if ((flags & (short)flag) > 0)
                return true;
            return false;
        }
        //===============================================
    }
}
