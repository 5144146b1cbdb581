/*
 * A small colour/finish tile: a picture box with a caption centred beneath it, tagged with an
 * integer index. The constructor positions the tile, sets the caption and asks modMain.cMan to
 * draw the picture for that index. It then centres the caption under the picture. Clicking the
 * picture raises Clicked with the tile itself. UpdateImage redraws the picture from a colour and
 * texture, and CleanUp disposes the picture's current image.
 */
using System.Drawing;
using System;

namespace LORDETRA
{

    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class FinishControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        public delegate void ClickedEventHandler(FinishControl ctl);

        // UserControl overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Required by the Windows Form Designer
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.picCol = new System.Windows.Forms.PictureBox();
            this.lblCol = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)this.picCol).BeginInit();
            this.SuspendLayout();
            //
            //picCol
            //
            this.picCol.BackColor = System.Drawing.SystemColors.Control;
            this.picCol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.picCol.Cursor = System.Windows.Forms.Cursors.Default;
            this.picCol.ForeColor = System.Drawing.SystemColors.ControlText;
            this.picCol.Location = new System.Drawing.Point(18, 6);
            this.picCol.Name = "picCol";
            this.picCol.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.picCol.Size = new System.Drawing.Size(36, 36);
            this.picCol.TabIndex = 59;
            this.picCol.TabStop = false;
            //
            //lblCol
            //
            this.lblCol.AutoSize = true;
            this.lblCol.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblCol.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblCol.Location = new System.Drawing.Point(0, 46);
            this.lblCol.Name = "lblCol";
            this.lblCol.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblCol.Size = new System.Drawing.Size(69, 13);
            this.lblCol.TabIndex = 60;
            this.lblCol.Text = "Taps/Fittings";
            this.lblCol.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            //FinishControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96.0f, 96.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.picCol);
            this.Controls.Add(this.lblCol);
            this.Name = "FinishControl";
            this.Size = new System.Drawing.Size(72, 72);
            ((System.ComponentModel.ISupportInitialize)this.picCol).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.PictureBox _picCol;

        public virtual System.Windows.Forms.PictureBox picCol
        {
            get
            {
                return _picCol;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // Unhooks the old box first so that a replaced picture box stops raising Clicked
                // for this tile.
                if (_picCol != null)
                {
                    _picCol.Click -= picCol_Click;
                }

                _picCol = value;
                if (_picCol != null)
                {
                    _picCol.Click += picCol_Click;
                }
            }
        }
        private System.Windows.Forms.Label _lblCol;

        public virtual System.Windows.Forms.Label lblCol
        {
            get
            {
                return _lblCol;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblCol = value;
            }
        }
        public event ClickedEventHandler Clicked;

        private int mIndex;

        public FinishControl(int Index, int X, int Y, string Text)
        {
            InitializeComponent();
            Location = new Point(X, Y);
            TabStop = false;
            lblCol.Text = Text;
            mIndex = Index;
            // The designer width is 36, so the image is stretched to fill the box unless the box
            // is 32 pixels wide or less.
            if (picCol.Width > 32)
            {
                picCol.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            }

            modMain.cMan.ApplyPicture((LORDETRA.colType)mIndex, picCol);
            // With the designer sizes this is (18 + 54 - 69) / 2 = 1.5, which Math.Round takes to
            // 2. The checked cast throws OverflowException rather than wrapping.
            lblCol.Left = checked((int)Math.Round((picCol.Left + picCol.Right - lblCol.Width) / 2.0d));
        }

        public int Index
        {
            get
            {
                return mIndex;
            }
        }

        private void picCol_Click(object sender, EventArgs e)
        {
            // Passing the tile lets one handler serve many tiles and tell them apart by Index.
            Clicked?.Invoke(this);
        }

        public void UpdateImage(int Color, string Texture)
        {
            modMain.cMan.ApplyPicture(Color, Texture, picCol);
        }

        public void CleanUp()
        {
            // Only the image is disposed; the picture box itself stays in place.
            if (picCol.Image != null)
            {
                picCol.Image.Dispose();
            }
        }
    }

}
