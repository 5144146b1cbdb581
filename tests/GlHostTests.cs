using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Tao.OpenGl;
using Tao.Platform.Windows;
using Xunit;

namespace LORDETRA.Tests
{
    public class GlHostTests
    {
        // The 3D view's own pixel format choice (COpenGL.SetupRC) draws on a picture box, and its bitmap format, with
        // the accumulation buffer Enhance uses, renders into a CDib's bits, which PaintDIB puts on the window.
        [Fact]
        public void WindowContextDrawsAndBitmapContextFillsTheDib()
        {
            var form = new Form { ClientSize = new Size(200, 100) };
            var pb = new PictureBox { Dock = DockStyle.Fill };
            form.Controls.Add(pb);
            form.Show();
            Application.DoEvents();
            // The settings' UseHW is false by default: GetFormat takes the generic software format.
            var def = modMain.Def;
            modMain.Def = (CDefaults)FormatterServices.GetUninitializedObject(typeof(CDefaults));
            var setupRC = typeof(COpenGL).GetMethod("SetupRC", BindingFlags.NonPublic | BindingFlags.Instance);
            var gl = new COpenGL();
            IntPtr hdc = User.GetDC(pb.Handle);
            var rc = (IntPtr)setupRC.Invoke(gl, new object[] { hdc, false });
            try
            {
                Assert.True(Wgl.wglMakeCurrent(hdc, rc));
                Gl.glClearColor(1f, 0f, 0f, 1f);
                Gl.glClear(Gl.GL_COLOR_BUFFER_BIT);
                Gdi.SwapBuffers(hdc);
                Assert.Equal(Color.Red.ToArgb(), ScreenPixel(pb).ToArgb());

                var dib = new CDib();
                // 41 pixels make a row of 123 bytes, which the bitmap pads to 124.
                IntPtr mdc = dib.CreateDIB(41, 20);
                var brc = (IntPtr)setupRC.Invoke(gl, new object[] { mdc, true });
                Assert.True(Wgl.wglMakeCurrent(mdc, brc));
                Gl.glClearColor(0f, 0f, 1f, 1f);
                Gl.glClear(Gl.GL_COLOR_BUFFER_BIT);
                Gl.glAccum(Gl.GL_LOAD, 1f);
                Gl.glClearColor(0f, 1f, 0f, 1f);
                Gl.glClear(Gl.GL_COLOR_BUFFER_BIT);
                Gl.glAccum(Gl.GL_RETURN, 1f);
                Wgl.wglMakeCurrent(hdc, rc);
                Wgl.wglDeleteContext(brc);
                dib.PaintDIB(ref hdc, 200, 100);
                string file = System.IO.Path.GetTempFileName();
                dib.SaveBitmap(file);
                // The file and info headers, then every padded row.
                Assert.Equal(14 + 44 + 124 * 20, new System.IO.FileInfo(file).Length);
                System.IO.File.Delete(file);
                dib.CleanUp();
                Assert.Equal(Color.Blue.ToArgb(), ScreenPixel(pb).ToArgb());
            }
            finally
            {
                Wgl.wglMakeCurrent(IntPtr.Zero, IntPtr.Zero);
                User.ReleaseDC(pb.Handle, hdc);
                Wgl.wglDeleteContext(rc);
                form.Close();
                modMain.Def = def;
            }
        }

        private static Color ScreenPixel(Control control)
        {
            using (var bitmap = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.CopyFromScreen(control.PointToScreen(new Point(control.Width / 2, control.Height / 2)), Point.Empty, new Size(1, 1));
                return bitmap.GetPixel(0, 0);
            }
        }
    }
}
