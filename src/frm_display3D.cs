/*
 * A 3-D view window that drives a COpenGL renderer from the keyboard, from mouse drags on the
 * picture or on three small navigation images, and from the wheel. Showing the form runs
 * StartLoading, then LoadOpenGL (GL.Init), then DoneLoading; mfShown is false throughout that
 * work, and most handlers return early while it is false. CaptureView copies the picture's screen
 * pixels into mBitmap, which Paint, Copy and Save all use. Camera positions are kept in program
 * settings as XML. CreateCubemaps renders six faces from each mobile marker and writes them, with
 * a plan image, into one zip archive.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using LORDETRA.My;
using LORDETRA.My.Resources;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Ionic.Zip;

namespace LORDETRA
{
    internal partial class frm_Display3D : System.Windows.Forms.Form
    {
        /// <summary>
        /// Renderer created in LoadOpenGL and set to null in FormClosed; every navigation handler
        /// calls into it.
        /// </summary>
        private COpenGL GL;
        /// <summary>
        /// fWalk, fSpin and fPan record which drag is in progress; mouse-down handlers set them and
        /// mouse-up handlers clear them.
        /// </summary>
        private bool fWalk;
        private bool fSpin;
        private bool fPan;
        /// <summary>
        /// Last mouse position, shared by the pic3d handlers and all three navigation images; each
        /// move handler compares against it and then overwrites it.
        /// </summary>
        private int xLast;
        private int yLast;
        /// <summary>
        /// Stays false until Load has run, so the Resize handler does no layout while the designer
        /// is still setting sizes.
        /// </summary>
        private bool mfLoaded = false;
        /// <summary>
        /// Most recent screen capture of pic3d; the form owns it and disposes it before replacing
        /// it and on close.
        /// </summary>
        private Bitmap mBitmap;
        /// <summary>
        /// True only while the renderer is ready for input; StartLoading and the export paths clear
        /// it for the length of long work.
        /// </summary>
        private bool mfShown = false;
        /// <summary>
        /// Time of the last animation step; the tick handler measures elapsed time from it, and
        /// Space resets it so the first step after a pause is not one large jump.
        /// </summary>
        private DateTime lastAnimateFrameAt;

        /// <summary>
        /// Handles navigation keys before any child control sees them; the return value decides
        /// whether the key also reaches the focused control.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // 0x100 is WM_KEYDOWN, so repeats of a held key each move the camera. Both operands of
            // the single & are always evaluated.
            if (msg.Msg == 0x100 & mfShown)
            {
                switch (keyData)
                {
                    // Left with or without Shift gives the same 5-degree turn; only Up and Down
                    // act differently with Shift.
                    case Keys.Left:
                    case Keys.Left | Keys.Shift:
                        {
                            // -5 degrees horizontally
                            GL.RotateH(-5);
                            break;
                        }

                    case Keys.Right:
                    case Keys.Right | Keys.Shift:
                        {
                            // +5 degrees horizontally
                            GL.RotateH(5);
                            break;
                        }

                    // Ctrl with an arrow key pans in steps of 250 renderer units; the sign gives
                    // the direction.
                    case Keys.Left | Keys.Control:
                        {
                            GL.PanRight(-250);
                            break;
                        }

                    case Keys.Right | Keys.Control:
                        {
                            GL.PanRight(250);
                            break;
                        }


                    // Up and Down without a modifier walk 250 units forward or back, the same step
                    // the imgWalk drag uses.
                    case Keys.Up:
                        {
                            GL.WalkForward(250);
                            break;
                        }

                    case Keys.Up | Keys.Shift:
                        {
                            // -5 degrees vertically
                            GL.RotateV(-5);
                            break;
                        }

                    case Keys.Up | Keys.Control:
                        {
                            GL.PanUp(250);
                            break;
                        }

                    case Keys.Down:
                        {
                            GL.WalkForward(-250);
                            break;
                        }

                    case Keys.Down | Keys.Shift:
                        {
                            // +5 degree vertically
                            GL.RotateV(5);
                            break;
                        }

                    case Keys.Down | Keys.Control:
                        {
                            GL.PanUp(-250);
                            break;
                        }

                    // R restores and S stores the camera through program settings, so a view saved
                    // with S survives a restart.
                    case Keys.R:
                        {
                            LoadCameraPosition();
                            break;
                        }

                    case Keys.S:
                        {
                            SaveCameraPosition();
                            break;
                        }

                    // Toggles the spin animation. The timestamp is reset first so the first tick
                    // after a pause measures from now rather than from the last frame.
                    case Keys.Space:
                        {
                            lastAnimateFrameAt = DateTime.Now;
                            tmrAnimate.Enabled = !tmrAnimate.Enabled;
                            break;
                        }

                    // Only these keys go on to normal handling: Tab moves focus, and Escape
                    // reaches CancelButton, which is cmdClose.
                    case Keys.Tab:
                    case Keys.Shift | Keys.Tab:
                    case Keys.Escape:
                    case Keys.Return:
                        {
                            return base.ProcessCmdKey(ref msg, keyData);
                        }
                }
            }

            // Every other key, and every key while loading, counts as handled, so arrows and
            // letters never reach buttons or check boxes.
            return true;
        }

        /// <summary>
        /// 0x101 is WM_KEYUP. Space acts on its key-down above; its key-up is kept from the focused
        /// control as well, so that a focused button (Close) is not clicked by it under Mono.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message msg)
        {
            // For a key message WParam holds the virtual-key code, and for Space that code equals
            // Keys.Space.
            if (msg.Msg == 0x101 & (Keys)msg.WParam.ToInt32() == Keys.Space)
                return true;
            return base.ProcessKeyPreview(ref msg);
        }

        #region Camera Position

        /// <summary>
        /// Reads the centred-camera XML stored under CameraPosCentre and applies it to the
        /// renderer; if nothing is stored, the view is left unchanged.
        /// </summary>
        protected void loadCentredCameraPosition()
        {
            try
            {
                string stored = Interaction.GetSetting(MyProject.Application.Info.Title, "Settings", "CameraPosCentre", "");
                // An empty string is the default GetSetting returns when the key is missing, and
                // it means no position is stored.
                if (Operators.CompareString(stored, "", false) != 0)
                {
                    var serializer = new XmlSerializer(typeof(CViewInfoCenteredCamera));
                    var reader = new System.IO.StringReader(stored);
                    // The cast to CViewInfoCenteredCamera fails if the stored XML holds another
                    // type; the catch below reports that like any other error.
                    CViewInfo view = ((CViewInfoCenteredCamera)serializer.Deserialize(reader));
                    GL.SetViewPosition(view);
                }
            }
            catch (Exception ex)
            {
                // A read or deserialize error is shown to the user and the camera stays where it
                // was; DoEvents lets the form repaint after the box closes.
                MessageBox.Show("There was a problem restoring the current camera position:\r\n\r\n" + ex.Message, MyProject.Application.Info.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Same as the centred loader, but reads the CameraPosFree key as a CViewInfoFreeCamera.
        /// </summary>
        protected void loadFreeCameraPosition()
        {
            try
            {
                string stored = Interaction.GetSetting(MyProject.Application.Info.Title, "Settings", "CameraPosFree", "");
                if (Operators.CompareString(stored, "", false) != 0)
                {
                    var serializer = new XmlSerializer(typeof(CViewInfoFreeCamera));
                    var reader = new System.IO.StringReader(stored);
                    CViewInfo view = ((CViewInfoFreeCamera)serializer.Deserialize(reader));
                    GL.SetViewPosition(view);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("There was a problem restoring the current camera position:\r\n\r\n" + ex.Message, MyProject.Application.Info.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Loads the camera position into the 3D window from the program settings
        /// </summary>
        /// <returns>None</returns>
        protected void LoadCameraPosition()
        {
            try
            {
                // The type decides which stored key is read; any value other than "Centre",
                // including an empty one, is treated as a free camera.
                string type = Interaction.GetSetting(MyProject.Application.Info.Title, "Settings", "CameraPosType", "");
                if (Operators.CompareString(type, "Centre", false) == 0)
                {
                    // Setting Checked raises CheckedChanged only when the value changes. When it
                    // does, the handler switches the renderer's camera type before the stored
                    // position is applied.
                    chkFreeCamera.Checked = false;
                    loadCentredCameraPosition();
                }
                else
                {
                    chkFreeCamera.Checked = true;
                    loadFreeCameraPosition();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("There was a problem restoring the current camera position:\r\n\r\n" + ex.Message, MyProject.Application.Info.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Application.DoEvents();
            }

        }

        /// <summary>
        /// Saves the camera position of the 3D window so it can be reloaded when next viewed.
        /// </summary>
        /// <returns>None</returns>
        protected void SaveCameraPosition()
        {
            try
            {
                // The renderer returns the view as CViewInfo; its runtime type shows which camera
                // mode is active.
                CViewInfo view = GL.GetViewPosition();

                // The serializer is built for the runtime type, so the XML carries the fields of
                // the concrete subclass and can be read back by the matching loader.
                var serializer = new XmlSerializer(view.GetType());
                var sw = new System.IO.StringWriter();
                serializer.Serialize(sw, view);
                // The match is on the exact type; a view of any other CViewInfo subclass is stored
                // under the Free keys.
                if (view.GetType() == typeof(CViewInfoCenteredCamera))
                {
                    Interaction.SaveSetting(MyProject.Application.Info.Title, "Settings", "CameraPosType", "Centre");
                    Interaction.SaveSetting(MyProject.Application.Info.Title, "Settings", "CameraPosCentre", sw.ToString());
                }
                else
                {
                    Interaction.SaveSetting(MyProject.Application.Info.Title, "Settings", "CameraPosType", "Free");
                    Interaction.SaveSetting(MyProject.Application.Info.Title, "Settings", "CameraPosFree", sw.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("There was a problem saving the current camera position:\r\n\r\n" + ex.Message, MyProject.Application.Info.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Application.DoEvents();
            }
        }

        #endregion

        /// <summary>
        /// A left press on the title bar begins a window drag. The view is captured first, so Paint
        /// can keep drawing a still image while the window moves.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            const int WM_NCLBUTTONDOWN = 0xA1;
            const int HTCAPTION = 2;

            int num = msg.Msg;
            if (num == WM_NCLBUTTONDOWN)
            {
                var val = msg.WParam;
                if (val.ToInt32() == HTCAPTION)
                {
                    // CaptureView reads screen pixels, so it runs only when this form has focus
                    // and the whole picture lies on the primary screen; otherwise the capture
                    // would include other windows or off-screen area.
                    if (ContainsFocus && FullyInView())
                    {
                        CaptureView();
                    }
                }
            }

            base.WndProc(ref msg);
        }

        /// <summary>
        /// Checks that the top-left and bottom-right corners of pic3d, converted to screen
        /// coordinates, both fall within the primary screen's bounds.
        /// </summary>
        private bool FullyInView()
        {
            Rectangle screenRect = Screen.PrimaryScreen.Bounds;
            if (!(screenRect.Contains(PointToScreen(new Point(pic3d.Left, pic3d.Top)))))
            {
                return false;
            }

            screenRect = Screen.PrimaryScreen.Bounds;
            // Right and Bottom are one past the last pixel, and Rectangle.Contains excludes its
            // own right and bottom edge, so a picture that ends exactly at the screen edge counts
            // as not fully in view.
            if (!(screenRect.Contains(PointToScreen(new Point(pic3d.Right, pic3d.Bottom)))))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates a single cubemap face
        /// </summary>
        /// <param name="x">X coordinate of the camera's position</param>
        /// <param name="y">Y coordinate of the camera's position</param>
        /// <param name="z">Z coordinate of the camera's position</param>
        /// <param name="filename">Filename of the output image</param>
        /// <returns>None</returns>
        private void drawCubeFace(float x, float y, float z, float horizontalRotation, float verticalRotation, string filename, ref frmCloudExport form)
        {
            // Forces a free camera, then places it relative to the current model position and sets
            // its rotation. The capture and enhance steps after that follow the same order as
            // cmdEnhance_Click.
            GL.setCameraType(CameraType.CT_FREE);
            var cameraPosition = GL.GetViewPosition();
            // Worked example: ModelPos (1000, 0, 2000) with x=200, y=1500, z=300. x becomes 700,
            // so the camera is set to (300, -1500, 1700).
            x += 500;
            GL.SetViewPosition(cameraPosition.ModelPos[0] - x,
                cameraPosition.ModelPos[1] - y,
                cameraPosition.ModelPos[2] - z);
            GL.setViewRotation(horizontalRotation, verticalRotation);
            // When the form is not ready the camera has still been moved, but no image is made and
            // the file is not written.
            if (!mfShown)
                return;
            tmrAnimate.Enabled = false;
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
            mfShown = false;
            ToggleControls(false);
            lblStatus.Visible = true;
            CaptureView();
            Label detailedStatus = form.lblDetailedStatus;
            bool exporting = true;
            // exporting is true here, and progress text goes to the export form's label, which is
            // written back after the call in case the renderer replaced it.
            CDib dib = GL.EnhanceView(ref detailedStatus, ref exporting);
            form.lblDetailedStatus = detailedStatus;
            Cursor = System.Windows.Forms.Cursors.Default;
            mfShown = true;
            ToggleControls(true);
            lblStatus.Visible = false;
            lblStatus.Refresh();
            System.Windows.Forms.Application.DoEvents();
            // Paints the enhanced image into the renderer's device context at the renderer's size,
            // then writes it to the face file.
            dib.PaintDIB(ref GL.mHDC, GL.mWidth, GL.mHeight);
            dib.SaveBitmap(filename);
            dib.CleanUp();
        }

        /// <summary>
        /// Creates a "grainy" version of the current view for the background of a 360 images
        /// </summary>
        /// <returns>None</returns>
        private void cmdEnhance_Click(object Sender, EventArgs e)
        {
            // Create a grainy version of the current view
            if (!mfShown)
                return;
            // The animation must stop before CaptureView, which returns without capturing while
            // tmrAnimate is enabled.
            tmrAnimate.Enabled = false;
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
            mfShown = false;
            ToggleControls(false);
            lblStatus.Visible = true;
            CaptureView();
            Label status = lblStatus;
            bool exporting = false;
            // The status label goes by ref so the renderer can report progress on it, and the
            // reference comes back through the property.
            CDib dib = GL.EnhanceView(ref status, ref exporting);
            lblStatus = status;
            Cursor = System.Windows.Forms.Cursors.Default;
            mfShown = true;
            ToggleControls(true);
            lblStatus.Visible = false;
            lblStatus.Refresh();
            System.Windows.Forms.Application.DoEvents();
            // Shows the enhanced result in the 3-D window through the renderer's device context.
            dib.PaintDIB(ref GL.mHDC, GL.mWidth, GL.mHeight);
            // A copy goes to C:\test.bmp; where that can't be written (under Mono it names a folder
            // "C:" in the working folder) the copy is skipped rather than ending the program.
            try
            {
                dib.SaveBitmap(@"C:\test.bmp");
            }
            catch (Exception)
            {
            }
            dib.CleanUp();
        }

        /// <summary>
        /// Displays a filesave dialog to get the name of the file to save
        /// </summary>
        /// <returns>The chosen file name, or null if the dialog was cancelled</returns>
        private string GetOutputFile()
        {
            // The dialog opens in the program's default file folder. FilterIndex is 1-based, so
            // PNG is the filter selected at first.
            string path = modMain.Def.FileDirectory;
            var dial = new SaveFileDialog();
            dial.Title = "Save Image";
            dial.Filter = "PNG Image (*.png)|*.png|GIF Image (*.gif)|*.gif|JPEG Image (*.jpg)|*.jpg|BMP Image (*.bmp)|*.bmp|All Image Formats|*.png;*.gif;*.jpg;*.bmp";
            dial.FilterIndex = 1;
            dial.InitialDirectory = path;
            if (dial.ShowDialog() == DialogResult.OK)
            {
                return dial.FileName;
            }
            else
            {
                return null;
            }
        }

        private void cmdPrint_Click(object sender, EventArgs e)
        {
            if (!mfShown)
                return;
            var doc = new System.Drawing.Printing.PrintDocument();
            doc.DocumentName = Text;
            // The renderer's PrintPage draws each page. If the print dialog is cancelled, nothing
            // is printed and the view is left unchanged.
            doc.PrintPage += GL.PrintPage;
            var dial = new PrintDialog();
            dial.Document = doc;
            if (dial.ShowDialog() == DialogResult.OK)
            {
                Cursor = System.Windows.Forms.Cursors.WaitCursor;
                doc.Print();
                Cursor = System.Windows.Forms.Cursors.Default;
                // Redraws the 3-D view after printing.
                GL.Update();
            }
        }

        private void cmdCopy_Click(object sender, EventArgs e)
        {
            if (!mfShown)
                return;
            // While the animation runs, CaptureView keeps the previous bitmap, so the clipboard
            // gets the frame captured before the animation started.
            CaptureView();
            Clipboard.SetImage(mBitmap);
        }

        /// <summary>
        /// Saves the view in the format the chosen file name's extension names; any other
        /// extension gets a PNG.
        /// </summary>
        private void cmdSave_Click(object sender, EventArgs e)
        {
            if (!mfShown)
                return;
            CaptureView();
            string file = GetOutputFile();
            if (file == null)
                return;
            ImageFormat format;
            // Example: "room.JPG" becomes ".jpg" and is saved as JPEG, while "room.jpeg" matches
            // no case and is saved as PNG.
            switch (Path.GetExtension(file).ToLower())
            {
                case ".gif":
                    format = ImageFormat.Gif;
                    break;
                case ".jpg":
                    format = ImageFormat.Jpeg;
                    break;
                case ".bmp":
                    format = ImageFormat.Bmp;
                    break;
                default:
                    format = ImageFormat.Png;
                    break;
            }
            mBitmap.Save(file, format);
        }

        /// <summary>
        /// Saves the current 3D view to a bitmap
        /// </summary>
        /// <returns>None</returns>
        private void CaptureView()
        {
            // During animation the screen changes every tick and Paint draws nothing, so the old
            // bitmap is kept.
            if (tmrAnimate.Enabled)
                return;
            if (mBitmap != null)
                mBitmap.Dispose();
            // Sized to the client area of pic3d at 24 bits per pixel; the previous bitmap was
            // disposed just above.
            mBitmap = new Bitmap(pic3d.ClientRectangle.Width, pic3d.ClientRectangle.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Point topLeft = pic3d.PointToScreen(new Point(0, 0));
            Graphics graphics = Graphics.FromImage(mBitmap);
            // Copies whatever is on screen at the picture's position, so the picture must be
            // visible and not covered when this runs.
            graphics.CopyFromScreen(topLeft.X, topLeft.Y, 0, 0, pic3d.ClientSize);
            graphics.Dispose();
        }

        /// <summary>
        /// Starts a pan drag on the pan image and records where it began.
        /// </summary>
        private void imgPan_MouseDown(object Sender, MouseEventArgs e)
        {
            int X = e.X;
            int Y = e.Y;
            fPan = true;
            xLast = X;
            yLast = Y;
        }

        private void imgPan_MouseMove(object Sender, MouseEventArgs e)
        {
            int X = e.X;
            int Y = e.Y;
            if (fPan & mfShown)
            {
                // Only the axis with the larger movement acts, and each move is a fixed step
                // whatever the distance. When the movements are equal and non-zero, the horizontal
                // branch is taken.
                if (Math.Abs(Y - yLast) > Math.Abs(X - xLast))
                {
                    // Example: from (10,10) to (13,20), |10| > |3|, so PanUp(-250) runs; moving
                    // the mouse down pans the view down.
                    GL.PanUp(-250 * Math.Sign(Y - yLast));
                }
                else if (X != xLast)
                {
                    GL.PanRight(250 * Math.Sign(X - xLast));
                }

                xLast = X;
                yLast = Y;
            }
        }

        private void imgPan_MouseUp(object Sender, MouseEventArgs e)
        {
            fPan = false;
        }

        private void imgTrackBall_MouseDown(object Sender, MouseEventArgs e)
        {
            fSpin = true;
            xLast = e.X;
            yLast = e.Y;
        }

        private void imgTrackBall_MouseMove(object Sender, MouseEventArgs e)
        {
            int X = e.X;
            int Y = e.Y;
            if (fSpin & mfShown)
            {
                // Same dominant-axis rule as panning, but each move is a 5-degree turn.
                if (Math.Abs(Y - yLast) > Math.Abs(X - xLast))
                {
                    GL.RotateV(5 * Math.Sign(Y - yLast));
                }
                else if (X != xLast)
                {
                    GL.RotateH(5 * Math.Sign(X - xLast));
                }

                xLast = X;
                yLast = Y;
            }
        }

        private void imgTrackBall_MouseUp(object Sender, MouseEventArgs e)
        {
            fSpin = false;
        }

        private void imgWalk_MouseDown(object Sender, MouseEventArgs e)
        {
            fWalk = true;
            xLast = e.X;
            yLast = e.Y;
        }

        private void imgWalk_MouseMove(object Sender, MouseEventArgs e)
        {
            int X = e.X;
            int Y = e.Y;
            if (fWalk & mfShown)
            {
                // Only vertical movement counts: moving up walks forward 250 and moving down walks
                // back 250. yLast is updated here and xLast is not.
                if (Y > yLast)
                {
                    GL.WalkForward(-250);
                }
                else if (Y < yLast)
                {
                    GL.WalkForward(250);
                }

                yLast = Y;
            }
        }

        private void imgWalk_MouseUp(object Sender, MouseEventArgs e)
        {
            fWalk = false;
        }

        private void cmdClose_Click(object Sender, EventArgs e)
        {
            Close();
        }

        private void frm_Display3D_Load(object Sender, EventArgs e)
        {
            // The designer hides several controls, so make every control visible once the form loads.
            foreach (Control c in Controls)
            {
                c.Visible = true;
            }

            // Trial copies keep Print, Copy and Save disabled; ToggleControls later leaves them
            // untouched for trials.
            cmdPrint.Enabled = !modMain.IsTrial();
            cmdCopy.Enabled = !modMain.IsTrial();
            cmdSave.Enabled = !modMain.IsTrial();
            // The viewer shows the help text and hides the export buttons; Resize then lays out
            // only Close and Enhance.
            lblInfo.Visible = modMain.IsViewer();
            cmdPrint.Visible = !modMain.IsViewer();
            cmdCopy.Visible = !modMain.IsViewer();
            cmdSave.Visible = !modMain.IsViewer();
            mfLoaded = true;
            UseWaitCursor = true;
            trkAmbient.Value = modMain.Def.Ambient;
            int newWidth = default, newHeight = default, newLeft = default, newTop = default;
            // Worked example on a 1920x1080 screen: Small gives height 756 and width 1344, capped
            // at 1.3 x 756 = 982.8, which rounds to 983, at (468, 162). Medium gives 918 x 1193 at
            // (363, 81).
            switch (modMain.Def.Size3D)
            {
                case CDefaults.winsize.wsSmall:
                    {
                        Rectangle screenRect = Screen.PrimaryScreen.Bounds;
                        newHeight = (int)Math.Round(0.7d * screenRect.Height);
                        newWidth = (int)Math.Round(0.7d * screenRect.Width);
                        // Caps the width at 1.3 times the height, so wide screens get a narrower
                        // window, still centred.
                        if (newWidth > 1.3d * newHeight)
                            newWidth = (int)Math.Round(1.3d * newHeight);
                        newLeft = (screenRect.Width - newWidth) / 2;
                        newTop = (screenRect.Height - newHeight) / 2;
                        break;
                    }

                case CDefaults.winsize.wsMedium:
                    {
                        Rectangle screenRect = Screen.PrimaryScreen.Bounds;
                        newHeight = (int)Math.Round(0.85d * screenRect.Height);
                        newWidth = (int)Math.Round(0.85d * screenRect.Width);
                        if (newWidth > 1.3d * newHeight)
                            newWidth = (int)Math.Round(1.3d * newHeight);
                        newLeft = (screenRect.Width - newWidth) / 2;
                        newTop = (screenRect.Height - newHeight) / 2;
                        break;
                    }

                case CDefaults.winsize.wsFullScreen:
                    {
                        Rectangle screenRect = Screen.PrimaryScreen.Bounds;
                        newWidth = screenRect.Width;
                        newHeight = screenRect.Height;
                        newLeft = screenRect.Left;
                        newTop = screenRect.Top;
                        // Full screen covers the whole primary screen and stays above other
                        // windows.
                        this.TopMost = true;
                        break;
                    }
            }

            // For a Size3D outside these three cases, all four values stay at zero. mfLoaded is
            // already true, so the Resize raised here lays out the controls.
            SetBounds(newLeft, newTop, newWidth, newHeight);
            chkHideFascias.Visible = false;
        }

        /// <summary>
        /// Lays the form out once Load has sized it: the picture fills the client area above a
        /// bottom strip for the navigation images and buttons, the help text runs along the
        /// picture's foot and the status label along its head.
        /// </summary>
        private void frm_Display3D_Resize(object sender, EventArgs e)
        {
            // Before Load finishes, the designer's own sizes and positions are kept.
            if (!mfLoaded)
                return;
            const int margin = 3;
            // The bottom strip is the navigation image height plus 9 pixels.
            int stripHeight = imgTrackBall.Height + 9;
            int W = ClientSize.Width - 2 * margin;
            int H = ClientSize.Height - stripHeight - margin;
            pic3d.SetBounds(margin, margin, W, H);
            picRendering.SetBounds(margin, margin, W, H);
            lblStatus.SetBounds(margin, margin, W, lblStatus.Height);
            lblInfo.SetBounds(margin, pic3d.Bottom - lblInfo.Height, W, lblInfo.Height);

            // Example with a client area of 800x600 and the designer sizes: the strip is 50 and
            // the picture is 794x547 at (3,3), ending at 550. The images sit at top 554 and x = 3,
            // 50 and 97, and the buttons sit at top 562.
            int top = pic3d.Bottom + (stripHeight - imgTrackBall.Height) / 2;
            imgPan.Location = new Point(margin, top);
            imgWalk.Location = new Point(imgPan.Right + 6, top);
            imgTrackBall.Location = new Point(imgWalk.Right + 6, top);
            int buttonTop = pic3d.Bottom + (stripHeight - cmdClose.Height) / 2;
            cmdResetCamera.Location = new Point(imgTrackBall.Right + 12, buttonTop);
            chkFreeCamera.Location = new Point(cmdResetCamera.Right + 12, buttonTop + (cmdClose.Height - chkFreeCamera.Height) / 2);
            chkHideFascias.Location = new Point(chkFreeCamera.Right + 12, chkFreeCamera.Top);

            // The buttons line up from the right edge; Print, Copy and Save are hidden in the
            // viewer and take no place there.
            Button[] buttons;
            if (modMain.IsViewer())
                buttons = new Button[] { cmdClose, cmdEnhance };
            else
                buttons = new Button[] { cmdClose, cmdSave, cmdPrint, cmdCopy, cmdEnhance };
            // Works leftwards from the right margin: each button takes its width plus a 6-pixel
            // gap. With an 800 client width, Close lands at x 724.
            int right = ClientSize.Width - margin;
            foreach (Button cmd in buttons)
            {
                right -= cmd.Width;
                cmd.Location = new Point(right, buttonTop);
                right -= 6;
            }
        }

        private void frm_Display3D_FormClosed(object Sender, FormClosedEventArgs e)
        {
            // The timer is stopped before the renderer goes away so a late tick does not reach it.
            // mfShown is cleared so the guarded handlers ignore events after closing.
            tmrAnimate.Enabled = false;
            if (mBitmap != null)
            {
                mBitmap.Dispose();
                mBitmap = null;
            }

            GL.CleanUp();
            GL = null;
            mfShown = false;
        }

        /// <summary>
        /// Displays the currently saved image as a placeholder
        /// </summary>
        /// <returns>None</returns>
        private void pic3d_Paint(object Sender, PaintEventArgs e)
        {
            modMain.LogMessage("Paint Called");
            // While animating, the last capture is out of date, so nothing is drawn over the
            // renderer's output.
            if (tmrAnimate.Enabled)
            {
                return;
            }

            if (mBitmap == null)
            {
                return;
            }

            // A drawing error on the still image is ignored and that paint pass is skipped.
            try
            {
                e.Graphics.DrawImage(mBitmap, 0, 0);
            }
            catch (Exception)
            {
            }
        }

        private void tmrAnimate_Tick(object Sender, EventArgs e)
        {
            // The turn depends on elapsed time, not on the tick count, so the spin speed does not
            // change with how often the 1 ms timer actually fires.
            var elapsed = DateTime.Now - lastAnimateFrameAt;
            float elapsedMilliseconds = (float)elapsed.TotalMilliseconds;

            // it seems like we don't need a "quick" animation,
            // so limit animation to a maximum of 100fps
            if (elapsedMilliseconds < 10)
                return;

            // Example: 25 ms since the last frame gives RotateH(0.25), which is 10 units of
            // rotation per second.
            GL.RotateH(elapsedMilliseconds / 100.0f);
            lastAnimateFrameAt = DateTime.Now;
        }

        private void LoadOpenGL()
        {
            StartLoading();
            GL = new COpenGL();
            // The orbit centre is the middle of the room's bounding box, with the rectangle's
            // vertical axis used as Z and a fixed height of 1500.
            RectangleF boundingBox = modMain.Room.BoundingBox;
            Point3D centerPoint;
            centerPoint.X = (boundingBox.Left + boundingBox.Width / 2f);
            centerPoint.Z = (boundingBox.Top + boundingBox.Height / 2f);
            centerPoint.Y = 1500f; // elevation
            // Example: box at (0,0) sized 4000x3000 gives a centre of X 2000, Z 1500; Bottom is
            // 3000, so zoomRange = 1500 + 4000 = 5500.
            float zoomRange = Math.Abs(boundingBox.Bottom - centerPoint.Z) + 4000.0f;
            CViewInfoCenteredCamera view = new CViewInfoCenteredCamera();
            // BirdsEye looks straight down. Stored reads only the centred-camera key, never the
            // free one.
            if (modMain.Def.InitialView == CDefaults.InitialViewType.BirdsEye)
            {
                view.AngleV = 90.0f;
            }
            else if (modMain.Def.InitialView == CDefaults.InitialViewType.Stored)
            {
                // retrieve stored view position
                try
                {
                    // Same key and format that SaveCameraPosition writes for a centred camera.
                    string stored = Interaction.GetSetting(MyProject.Application.Info.Title, "Settings", "CameraPosCentre", "");
                    if (Operators.CompareString(stored, "", false) != 0)
                    {
                        var serializer = new XmlSerializer(typeof(CViewInfoCenteredCamera));
                        var reader = new System.IO.StringReader(stored);
                        // Any failure here silently keeps the default centred view.
                        view = ((CViewInfoCenteredCamera)serializer.Deserialize(reader));
                    }
                }
                catch (Exception)
                {
                }
            }

            Label status = this.lblStatus;
            // Builds the renderer on pic3d. The status label goes by ref for progress and is
            // written back afterwards.
            GL.Init(this.pic3d, centerPoint, zoomRange, view, ref status);
            this.lblStatus = status;
            picRendering.Visible = false;
            pic3d.Visible = true;
            // The first capture gives Paint an image to show before any navigation.
            CaptureView();
            DoneLoading(true);
        }

        private void StartLoading()
        {
            // Stops any pending redraw, disables the controls, and shows the rendering placeholder
            // instead of the 3-D picture.
            tmrRefresh.Enabled = false;
            ToggleControls(false);
            pic3d.Visible = false;
            picRendering.Visible = true;
            // this removes the flashing border
            pic3d.Visible = false;
            picRendering.Visible = true;
            // DoEvents lets the placeholder and status label paint before the long work that
            // follows blocks the message loop.
            Application.DoEvents();
            // Input handlers stay idle until DoneLoading sets this back to true.
            mfShown = false;
        }

        private void DoneLoading(bool invalidate = true)
        {
            pic3d.Visible = true;
            picRendering.Visible = false;
            if (invalidate)
            {
                pic3d.Invalidate();
                // One redraw 100 ms after loading; the tick handler disables the timer, so it
                // fires only once.
                tmrRefresh.Interval = 100;
                tmrRefresh.Enabled = true;
            }

            ToggleControls(true);
            mfShown = true;
        }

        private void ToggleControls(bool enabled)
        {
            // For trial copies these three stay disabled whatever the argument is.
            if (modMain.IsTrial() == false)
            {
                cmdPrint.Enabled = enabled;
                cmdSave.Enabled = enabled;
                cmdCopy.Enabled = enabled;
            }

            cmdEnhance.Enabled = enabled;
            chkHideFascias.Enabled = enabled;
            // The status label shows only while the controls are disabled.
            lblStatus.Visible = !enabled;
        }

        private void frm_Display3D_Shown(object sender, EventArgs e)
        {
            // Paints the form once before the blocking load, so the window is not blank while the
            // renderer starts.
            this.Refresh();
            this.Cursor = Cursors.WaitCursor;
            StartLoading();
            // LoadOpenGL runs StartLoading again itself, then ends with DoneLoading, which sets
            // mfShown.
            LoadOpenGL();
            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            SetCursors();
            this.mfShown = true;
        }

        private void SetCursors()
        {
            // Loads a cursor from the assembly's embedded resource named "VR.Hand.cur"; all three
            // navigation images share that one instance.
            imgPan.Cursor = new Cursor(this.GetType().Assembly.GetManifestResourceStream("VR.Hand.cur"));
            imgWalk.Cursor = imgPan.Cursor;
            imgTrackBall.Cursor = imgPan.Cursor;
        }

        /// <summary>
        /// Width for a window of height H: it subtracts the fixed vertical space from H, scales the
        /// remainder by 1.42, and adds back the fixed horizontal space.
        /// </summary>
        private int WidthFit(int H) // Width to fit image
        {
            int SH = this.Height;
            int N = SH - this.ClientRectangle.Height + imgTrackBall.Height + 9;
            int PH = (pic3d.Height - pic3d.ClientRectangle.Height) * 2;
            N = N + PH;
            int SW = this.Width;
            int N2 = SW - this.ClientRectangle.Width + 6;
            int PW = (pic3d.Width - pic3d.ClientRectangle.Width) * 2;
            N2 = N2 + PW;
            // Example: 39 pixels of non-client height, a 41-pixel image, no picture border and 16
            // pixels of non-client width give N = 89 and N2 = 22; with H = 800, 1.42 x 711 + 22 =
            // 1031.62, which rounds to 1032.
            return (int)Math.Round(1.42d * (H - N) + N2);
        }

        private void pic3d_MouseDown(object sender, MouseEventArgs e)
        {
            // Left drag rotates and right drag pans; any other button only records the position.
            if (e.Button == MouseButtons.Left)
            {
                fSpin = true;
            }
            else if (e.Button == MouseButtons.Right)
            {
                fPan = true;
            }

            xLast = e.X;
            yLast = e.Y;
        }

        private void pic3d_MouseMove(object sender, MouseEventArgs e)
        {
            int X = e.X;
            int Y = e.Y;
            if (mfShown)
            {
                if (fSpin)
                {
                    if (Y != yLast)
                    {
                        // One unit of rotation for every 5 pixels: a 15-pixel drag to the right
                        // gives RotateH(3). Vertical and horizontal parts are applied separately,
                        // so diagonal drags do both.
                        float rotation = (Y - yLast) / 5.0f;
                        GL.RotateV(rotation);
                    }

                    if (X != xLast)
                    {
                        float rotation = (X - xLast) / 5.0f;
                        GL.RotateH(rotation);
                    }
                }
                else if (fPan)
                {
                    if (Y != yLast)
                    {
                        // Ten pan units per pixel, with the vertical sign flipped, so dragging
                        // down by 4 pixels gives PanUp(40).
                        float pan = (Y - yLast) * 10.0f;
                        GL.PanUp(-pan);
                    }

                    if (X != xLast)
                    {
                        float pan = (X - xLast) * 10.0f;
                        GL.PanRight(pan);
                    }

                }
            }

            // The position is updated even while loading, so the first move after loading does not
            // jump by the distance moved during the load.
            xLast = X;
            yLast = Y;
        }

        private void pic3d_MouseUp(object sender, MouseEventArgs e)
        {
            fSpin = false;
            fPan = false;
        }

        private void pic3d_MouseWheel(object sender, MouseEventArgs e)
        {
            modMain.LogMessage(e.Delta.ToString());
            if (mfShown == false)
            {
                return;
            }

            // A standard wheel notch has a Delta of 120, which gives WalkForward(180); rolling
            // away from the user walks forward. The same handler is attached to the form and to
            // pic3d.
            float zoom = e.Delta * 1.5f;
            GL.WalkForward(zoom);
        }

        private void chkHideFascias_CheckedChanged(object sender, EventArgs e)
        {
            // Setting Checked below raises this handler again. StartLoading has cleared mfShown by
            // then, so the nested call returns at once.
            if (!mfShown)
                return;
            StartLoading();
            Label status = lblStatus;
            bool hidden = GL.toggleFascias(ref status);
            lblStatus = status;
            // The box shows the state the renderer reports, which may differ from what the user
            // clicked.
            chkHideFascias.Checked = hidden;
            DoneLoading(true);
        }

        private void pic3d_Click(object sender, EventArgs e)
        {
        }

        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // A one-shot timer: it disables itself, then asks the renderer for a single redraw.
            tmrRefresh.Enabled = false;
            modMain.LogMessage("Update");
            GL.Update();
        }

        private void imgWalk_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Creates a set of 6 images from a given position so they can be used for a 360 degree view image
        /// </summary>
        /// <param name="x">X coordinate of the camera's position</param>
        /// <param name="y">Y coordinate of the camera's position</param>
        /// <param name="z">Z coordinate of the camera's position</param>
        /// <param name="orientation">Orientation of the camera</param>
        /// <returns>None</returns>
        private void create_cubemap(float x, float y, float z, float orientation, ref frmCloudExport form, string fileName, string planFile)
        {
            modMain.LogMessage("create_cubemap");
            var originalW = GL.graphicsWidth;
            var originalH = GL.graphicsHeight;
            // Faces are rendered at 512x512; the renderer's own size is put back after the archive
            // is written.
            GL.graphicsWidth = 512;
            GL.graphicsHeight = 512;

            string frontFile = modFunctions.GetTempFile();
            string backFile = modFunctions.GetTempFile();
            string bottomFile = modFunctions.GetTempFile();
            string topFile = modFunctions.GetTempFile();
            string leftFile = modFunctions.GetTempFile();
            string rightFile = modFunctions.GetTempFile();

            form.SetStatus("Creating Mobile Render (1/6)");
            form.SetProgress(2, 10);
            modMain.LogMessage("create_cubemap front");
            // Faces in order: front at the marker's heading, top at -90 and bottom at 90
            // vertically, then right, back and left at +90, +180 and +270 degrees horizontally.
            // Progress advances from 2 to 7 of 10.
            drawCubeFace(x, y, z, orientation, 0, frontFile, ref form);
            form.SetStatus("Creating Mobile Render (2/6)");
            form.SetProgress(3, 10);
            modMain.LogMessage("create_cubemap top");
            drawCubeFace(x, y, z, orientation, -90, topFile, ref form);
            form.SetStatus("Creating Mobile Render (3/6)");
            form.SetProgress(4, 10);
            modMain.LogMessage("create_cubemap bottom");
            drawCubeFace(x, y, z, orientation, 90, bottomFile, ref form);

            form.SetStatus("Creating Mobile Render (4/6)");
            form.SetProgress(5, 10);
            modMain.LogMessage("create_cubemap right");
            drawCubeFace(x, y, z, orientation + 90, 0, rightFile, ref form);
            form.SetStatus("Creating Mobile Render (5/6)");
            form.SetProgress(6, 10);
            modMain.LogMessage("create_cubemap back");
            drawCubeFace(x, y, z, orientation + 180, 0, backFile, ref form);
            form.SetStatus("Creating Mobile Render (6/6)");
            form.SetProgress(7, 10);
            modMain.LogMessage("create_cubemap left");
            drawCubeFace(x, y, z, orientation + 270, 0, leftFile, ref form);
            form.SetProgress(8, 10);

            // save out all the bitmaps into a single file so we can
            // deliver the content as a single file

            modMain.LogMessage("Exporting design to compressed viewer archive...");

            // The six faces go in under fixed names, along with the plan image, and are saved as
            // one archive at fileName.
            using (var zip = new ZipFile())
            {
                zip.AddEntry("top.bmp", File.ReadAllBytes(topFile));
                zip.AddEntry("bottom.bmp", File.ReadAllBytes(bottomFile));
                zip.AddEntry("front.bmp", File.ReadAllBytes(frontFile));
                zip.AddEntry("back.bmp", File.ReadAllBytes(backFile));
                zip.AddEntry("left.bmp", File.ReadAllBytes(leftFile));
                zip.AddEntry("right.bmp", File.ReadAllBytes(rightFile));
                zip.AddEntry("plan.png", File.ReadAllBytes(planFile));

                zip.Save(fileName);
            }

            // Clean up temp files
            System.IO.File.Delete(topFile);
            // The face files are deleted once zipped; planFile belongs to the caller and is left
            // in place.
            System.IO.File.Delete(bottomFile);
            System.IO.File.Delete(leftFile);
            System.IO.File.Delete(rightFile);
            System.IO.File.Delete(frontFile);
            System.IO.File.Delete(backFile);

            modMain.LogMessage("Upload");
            GL.graphicsWidth = originalW;
            GL.graphicsHeight = originalH;
        }

        public void CreateCubemaps(ref frmCloudExport form, string fileName, string planFile)
        {
            // Builds the controls and the renderer without showing the form. DoneLoading sets
            // mfShown, so drawCubeFace's ready check passes.
            InitializeComponent(); // Load form
            LoadOpenGL();
            foreach (CItem item in modMain.Room.Contents)
            {
                // The code comparison is binary, so only items whose Code is exactly "MobMkr" are
                // rendered.
                if (Operators.CompareString(item.Code, "MobMkr", false) == 0)
                {
                    form.SetProgress(1, 10);
                    var marker = (CMobileMarker)item;
                    // Marker coordinates map to the camera as X = CentreUnitX, Y = Height and Z =
                    // CentreUnitY, with the marker's angle as the horizontal heading.
                    create_cubemap(item.CentreUnitX, item.Height, item.CentreUnitY, (float)marker.Angle, ref form, fileName, planFile);
                    form.SetProgress(9, 10);
                    form.SetProgress(10, 10);
                }
            }
            // GL is cleaned up once every marker is rendered.
            GL.CleanUp();
        }
        #region "Camera Controls"

        private void cmdResetCamera_Click(object sender, EventArgs e)
        {
            // Puts the renderer's view back to its starting position.
            GL.resetView();
        }

        private void chkFreeCamera_CheckedChanged(object sender, EventArgs e)
        {
            // Checked selects the free camera and unchecked the centred camera. LoadCameraPosition
            // sets this box too, so the handler also runs when a stored view is restored.
            if (chkFreeCamera.Checked)
            {
                GL.setCameraType(CameraType.CT_FREE);
            }
            else 
            {
                GL.setCameraType(CameraType.CT_CENTER_BASED);
            }
        }

        #endregion
    }
}
