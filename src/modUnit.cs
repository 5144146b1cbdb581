using System.IO;

namespace LORDETRA
{

    internal static class modUnit
    {
        #region "Constants"

        /// <summary>
        /// These are fixed heights; edits here change every unit that uses the defaults.
        /// </summary>
        public const float SOH = 600f;               // Standard Overhead Storage Height
        public const float DOH = 900f;               // Standard Double Overhead Storage Height
        public const float OMH = 1050;              // Standard Single Overhead Storage Height
        public const float MWH = 450f;               // Microwave Height
        public const float DRH = 720f;               // Drawer Units Height
        public const float LDH = 1245f;             // Larder, Tall Storage Height



        // Other defines not stored kept within an int to maintain binary compatibility

        // These used to be in NU2 File Version 6 but now recreated from NU2 bit field
        // can be changed during layout editing and so should be calculated from
        // the bit field properties when it is stored.

        public const int ufBASEU = 1;               // Unit has base unit
        /// <summary>
        /// Unit property flags are powers of two combined in one int, e.g. ufBASEU | ufHOBSINK = 5.
        /// </summary>
        public const int ufWALLU = 2;               // Unit has wall unit
        public const int ufHOBSINK = 4;               // Unit supports a Hob or Sink and so gets a worktop cutout
        public const int ufAPPLIANCE = 8;               // Unit supports a appliance window
        public const int ufDRESSER = 16;              // Unit has dresser
        public const int ufMIDWAY = 32;              // Unit has midway unit
        public const int ufMISC = 64;              // Item considered miscellaneous
        public const int ufCANOPY = 128;             // Item has canopies to left and right
        public const int ufWORKTOP_LEVEL = 256;             // Item has a separate worktop level
        public const int ufCHEST = 512;             // bit set if this unit is hinged

        // More file 6 bits for unit properties
        public const int ufROBE = 1024;            // this item should be aligned with robe hanger units
        public const int ufMIRROR = 2048;            // this item should be aligned with mirror front units
        public const int ufGLASS = 4096;            // this item should be aligned with glass fronted units
        public const int ufGLASS8 = 8192;            // this item should be aligned with glass fronted units
        public const int ufMIRRORF = 16384;           // this item should be aligned with mirrored door units
                                                      // New style swing a used for glass and mirros

        public const int ufSHOWER_NONE = 2048;          // watertight screen and watertight walls no shower
        public const int ufSHOWER_EXPOSED = 4096;          // watertight screen but walls filled vertically
        public const int ufSHOWER_ELECTRIC = 8192;          // watertight screen and walls and electric shower

        public const int ufSCREEN_NONE = 16384;         // flag to indicate no automatic fitting of screen on BaseU


        // Additional flags for NU2 Version 9

        public const int ufMODEL = 32768;         // Unit has 3d model generated
        public const int ufFIXEDSIZE = 65536;         // Do not scale this unit, dimensions are set by value stored in CUnit
        public const int ufFILLER = 131072;
        public const int ufSPLASHBACK = 262144;
        /// <summary>
        /// Same value as ufTAP_MM, so setting either flag also reads as the other.
        /// </summary>
        public const int ufMobileMarker = 524288;
        public const int ufTAP_MM = 524288;         // if bit set (default) travel mixer tap position should be marked on the back wall
        public const int ufTAP_DM = 1048576;          // if bit set (default), vertical divider mixer tap position should be marked on the worktop
        public const int ufTAP_NONE = 2097152;          // if bit set do not add a tap to a hob or sink in hob.
        public const int ufPIVOT = 4194304;          // set the pivot to the zero bit, This is to make sure all wall units are on the zero plane.

        // the following section is to add model specific finishes
        public const int ufOVERRIDE_FINISH = 8388608;
        public const int ufOVERRIDE_FASCIA = 16777216;
        public const int ufOVERRIDE_PLINTH = 33554432;

        public const int ufLEGS = 67108864;          // if bit set we add legs instead of a base plinth
        public const int ufPLINTH_NONE = 134217728;
        public const int ufLIGHT = 268435456;         // if bit we flag this unit as a worktop or wall light

        /// <summary>
        /// This is bit 29. Only bit 30 is left before the int sign bit, so a further flag must go
        /// there or move to a wider type.
        /// </summary>
        public const int ufINSET = 536870912;// 9.0.388 add an extra facade to this unit
        #endregion
    }

}
