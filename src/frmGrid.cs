/*
 * Dialog that edits the horizontal and vertical spacing of modMain.Draw2D.Grid. Load fills the two
 * boxes from the current spacing through modInput.OutputDim, and Shown highlights the width box.
 * KeyPress handlers filter typed characters through CheckDimKey. OK parses both boxes with
 * CheckDim, stores the results as the grid's SpacingX and SpacingY, closes the form and then calls
 * Draw2D.Regen. Cancel closes with the grid unchanged.
 */
#pragma warning disable CS1591

using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace LORDETRA
{
    [DesignerGenerated()]
    internal class frmGrid : Form
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        public frmGrid()
        {
            this.Load += new EventHandler(frmGrid_Load);
            this.Shown += this.frmGrid_Shown;
            this.InitializeComponent();
        }

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (components is object)
                {
                    components.Dispose();
                }
            }

            base.Dispose(Disposing);
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        private void cmdCancel_Click(object Sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Width is checked first. A true result from CheckDim means failure and returns before
        /// Height is read, so neither spacing changes unless both boxes pass. The locals Width and
        /// Height hide the form's own size properties inside this method.
        /// </summary>
        private void cmdOK_Click(object Sender, EventArgs e)
        {
            int Width = default;
            if (modInput.CheckDim(this.txtWidth, 10, 5000, 0.5f, 180f, "Width", ref Width)) return;
            int Height = default;
            if (modInput.CheckDim(this.txtHeight, 10, 5000, 0.5f, 180f, "Height", ref Height)) return;
            // The checked casts throw an OverflowException, rather than wrapping, if a value from
            // CheckDim falls outside the short range.
            modMain.Draw2D.Grid.SpacingX = checked((short)Width);
            modMain.Draw2D.Grid.SpacingY = checked((short)Height);
            // Close runs before Regen, so the redraw happens after the dialog is dismissed.
            this.Close();
            modMain.Draw2D.Regen();
        }

        private void frmGrid_Load(object Sender, EventArgs e)
        {
            // Each stored spacing is written into its box, so pressing OK without edits stores the
            // same values back.
            modInput.OutputDim(this.txtWidth, modMain.Draw2D.Grid.SpacingX);
            modInput.OutputDim(this.txtHeight, modMain.Draw2D.Grid.SpacingY);
        }

        private void frmGrid_Shown(object sender, EventArgs e) =>
            modFunctions.Highlight(this.txtWidth);

        /// <summary>
        /// When CheckDimKey returns true, setting Handled drops the keystroke. The width and height
        /// boxes share this same filter.
        /// </summary>
        private void txtHeight_KeyPress(object Sender, KeyPressEventArgs e) =>
            e.Handled = modInput.CheckDimKey(e.KeyChar);

        private void txtWidth_KeyPress(object Sender, KeyPressEventArgs e) =>
            e.Handled = modInput.CheckDimKey(e.KeyChar);

        // Required by the Windows Form Designer

        private TextBox _txtHeight;

        public virtual TextBox txtHeight
        {
            get
            {
                return _txtHeight;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Moves KeyPress from any previous height box to the new one. The assignment in
                // InitializeComponent is what first connects txtHeight_KeyPress.
                if (_txtHeight is object)
                {
                    _txtHeight.KeyPress -= txtHeight_KeyPress;
                }

                _txtHeight = value;
                if (_txtHeight is object)
                {
                    _txtHeight.KeyPress += txtHeight_KeyPress;
                }
            }
        }

        private TextBox _txtWidth;

        public virtual TextBox txtWidth
        {
            get
            {
                return _txtWidth;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_txtWidth is object)
                {
                    _txtWidth.KeyPress -= txtWidth_KeyPress;
                }

                _txtWidth = value;
                if (_txtWidth is object)
                {
                    _txtWidth.KeyPress += txtWidth_KeyPress;
                }
            }
        }

        private Button _cmdOK;

        public virtual Button cmdOK
        {
            get
            {
                return _cmdOK;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Detaching and then attaching keeps cmdOK_Click connected only to the current
                // button. cmdOK is also the form's AcceptButton, so pressing Enter triggers it.
                if (_cmdOK is object)
                {
                    _cmdOK.Click -= cmdOK_Click;
                }

                _cmdOK = value;
                if (_cmdOK is object)
                {
                    _cmdOK.Click += cmdOK_Click;
                }
            }
        }

        private Button _cmdCancel;

        public virtual Button cmdCancel
        {
            get
            {
                return _cmdCancel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Apart from this Click wiring, the button's DialogResult.Cancel and the form's
                // CancelButton setting also let Escape dismiss the dialog.
                if (_cmdCancel is object)
                {
                    _cmdCancel.Click -= cmdCancel_Click;
                }

                _cmdCancel = value;
                if (_cmdCancel is object)
                {
                    _cmdCancel.Click += cmdCancel_Click;
                }
            }
        }

        private Label _lblHeight;

        public virtual Label lblHeight
        {
            get
            {
                return _lblHeight;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblHeight = value;
            }
        }

        private Label _lblWidth;

        public virtual Label lblWidth
        {
            get
            {
                return _lblWidth;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblWidth = value;
            }
        }

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.txtHeight = new TextBox();
            this.txtWidth = new TextBox();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.lblHeight = new Label();
            this.lblWidth = new Label();
            this.SuspendLayout();
            // 
            // txtHeight
            // 
            this.txtHeight.AcceptsReturn = true;
            this.txtHeight.BackColor = SystemColors.Window;
            this.txtHeight.Cursor = Cursors.IBeam;
            this.txtHeight.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtHeight.ForeColor = SystemColors.WindowText;
            this.txtHeight.Location = new Point(88, 61);
            this.txtHeight.MaxLength = 0;
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.RightToLeft = RightToLeft.No;
            this.txtHeight.Size = new Size(53, 20);
            this.txtHeight.TabIndex = 1;
            // 
            // txtWidth
            // 
            this.txtWidth.AcceptsReturn = true;
            this.txtWidth.BackColor = SystemColors.Window;
            this.txtWidth.Cursor = Cursors.IBeam;
            this.txtWidth.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtWidth.ForeColor = SystemColors.WindowText;
            this.txtWidth.Location = new Point(88, 24);
            this.txtWidth.MaxLength = 0;
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.RightToLeft = RightToLeft.No;
            this.txtWidth.Size = new Size(53, 20);
            this.txtWidth.TabIndex = 0;
            // 
            // cmdOK
            // 
            this.cmdOK.BackColor = SystemColors.Control;
            this.cmdOK.Cursor = Cursors.Default;
            this.cmdOK.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmdOK.ForeColor = SystemColors.ControlText;
            this.cmdOK.Location = new Point(16, 108);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.RightToLeft = RightToLeft.No;
            this.cmdOK.Size = new Size(73, 25);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            // 
            // cmdCancel
            // 
            this.cmdCancel.BackColor = SystemColors.Control;
            this.cmdCancel.Cursor = Cursors.Default;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmdCancel.ForeColor = SystemColors.ControlText;
            this.cmdCancel.Location = new Point(96, 108);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = RightToLeft.No;
            this.cmdCancel.Size = new Size(73, 25);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // lblHeight
            // 
            this.lblHeight.BackColor = Color.Transparent;
            this.lblHeight.Cursor = Cursors.Default;
            this.lblHeight.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblHeight.ForeColor = SystemColors.ControlText;
            this.lblHeight.Location = new Point(32, 64);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.RightToLeft = RightToLeft.No;
            this.lblHeight.Size = new Size(41, 16);
            this.lblHeight.TabIndex = 5;
            this.lblHeight.Text = "Height";
            // 
            // lblWidth
            // 
            this.lblWidth.BackColor = Color.Transparent;
            this.lblWidth.Cursor = Cursors.Default;
            this.lblWidth.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblWidth.ForeColor = SystemColors.ControlText;
            this.lblWidth.Location = new Point(36, 27);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.RightToLeft = RightToLeft.No;
            this.lblWidth.Size = new Size(41, 16);
            this.lblWidth.TabIndex = 4;
            this.lblWidth.Text = "Width";
            // 
            // frmGrid
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(188, 148);
            this.Controls.Add(this.txtHeight);
            this.Controls.Add(this.txtWidth);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.lblWidth);
            this.Cursor = Cursors.Default;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Location = new Point(138, 134);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGrid";
            this.RightToLeft = RightToLeft.No;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Set Grid Size";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
