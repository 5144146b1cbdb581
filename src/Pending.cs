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

namespace LORDETRA
{
    // Issue 3: the main window's designer part.
    internal partial class frm_Display
    {
        private void InitializeComponent() { throw new NotImplementedException(); }
        private void frm_Display_Resize(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void contentSplit_Resize(object sender, EventArgs e) { throw new NotImplementedException(); }
        internal virtual VScrollBar scrR { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual StatusStrip StatusStrip { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ImageList ImageList1 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual PictureBox picLogo { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuDownloadCode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFileOpen { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFileExit { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFile { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFileNew { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFileSave { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFileSaveAs { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFilePrintSetup { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFilePrint { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFileCustomer { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuFileExport { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditUndelete { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditDeleteSuite { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditDeleteBUnits { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditDeleteWUnits { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditDeleteWorktops { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditDeleteCornice { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditDeleteLights { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditDeleteContents { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEditDelete { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuEdit { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuToolsExport { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuToolsCosts { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuToolsCustom { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuToolsPrice { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuTools { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuHelpContents { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuViewOptions { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuViewZoomAll { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuView3D { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuView { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuHelpAbout { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuHelp { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual ToolStripMenuItem mnuDebug { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual MenuStrip MainMenu1 { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual TextBox txtConsole { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        internal virtual VRSplitContainer contentSplit { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    }

}
