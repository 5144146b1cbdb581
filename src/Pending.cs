// Compile-only declarations for gaps that open issues still have to write (see DEVELOPERS.md).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LORDETRA
{
    // Issue 5.
    internal class frmProgress : Form
    {
        public bool Success;
        public string tempFileName;
        public frmProgress() { throw new NotImplementedException(); }
        public frmProgress(string url) { throw new NotImplementedException(); }
    }

}
