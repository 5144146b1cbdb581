// Compile-only declarations for gaps that open issues still have to write (see DEVELOPERS.md).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LORDETRA
{
    // Issue 7.
    internal static class modInput
    {
        public static bool CheckDim(Control ctl, int mmLower, int mmUpper, float inLower, float inUpper, string name, ref int value) { throw new NotImplementedException(); }
        public static bool CheckDimKey(char key) { throw new NotImplementedException(); }
        public static bool CheckFloatKey(char key, bool allowNegative) { throw new NotImplementedException(); }
        public static bool CheckIntKey(char key, bool allowNegative) { throw new NotImplementedException(); }
        public static bool CheckTextKey(char key, string text, int maxLength) { throw new NotImplementedException(); }
        public static bool CheckNum(Control ctl, int lower, int upper, string name) { throw new NotImplementedException(); }
        public static bool CheckText(Control ctl, int maxLength, string name, bool required) { throw new NotImplementedException(); }
        public static bool GetDim(Control ctl, ref int value) { throw new NotImplementedException(); }
        public static void OutputDim(Control ctl, int value) { throw new NotImplementedException(); }
    }

    // Issue 7.
    internal class InputBox : Form
    {
        public string Value;
        public InputBox(string title, string prompt) { throw new NotImplementedException(); }
        public static DialogResult GetValue(string title, string prompt, ref string value) { throw new NotImplementedException(); }
    }

    // Issue 7.
    internal class frm_AddD : Form
    {
    }

    // Issue 7.
    internal class frm_AddW : Form
    {
        public void Init(ref bool fTiles) { throw new NotImplementedException(); }
    }

    // Issue 7.
    public class frm_PlannerSplash : Form
    {
        public void init(ref frm_PlannerView view) { throw new NotImplementedException(); }
        public void updateLoadStatus(string status, int progress) { throw new NotImplementedException(); }
        public void setProgressBarMaximum(int maximum) { throw new NotImplementedException(); }
    }

    // Issue 7.
    internal class frmCloudExport : Form
    {
        public Label lblDetailedStatus;
        public void SetStatus(string status) { throw new NotImplementedException(); }
        public void SetProgress(int value, int maximum) { throw new NotImplementedException(); }
    }

    // Issue 7.
    internal class frmColorPicker : Form
    {
        public int Color;
    }

    // Issue 7.
    internal class frmCustomer : Form
    {
        public bool OK;
        public frmCustomer() { throw new NotImplementedException(); }
        public frmCustomer(CRoom room) { throw new NotImplementedException(); }
    }

    // Issue 7.
    internal class frmPercent : Form
    {
        public bool OK;
        public float Percent;
    }

    // Issue 5.
    internal class frmProgress : Form
    {
        public bool Success;
        public string tempFileName;
        public frmProgress() { throw new NotImplementedException(); }
        public frmProgress(string url) { throw new NotImplementedException(); }
    }

    // Issue 7.
    internal class frmProperties : Form
    {
        public bool OK;
        public TUnit U;
        public void Init(ref TUnit unit, ref int mode) { throw new NotImplementedException(); }
    }

    // Issue 7.
    internal class frmSelectUnit : Form
    {
        public bool OK;
        public int RecordNumber;
        public void Init(CUnitList list, int index) { throw new NotImplementedException(); }
    }
}
