/*
 * Dialog that edits one TExtra record's code, description, cost and fixed flag. The caller passes
 * the record and a record number to Init before showing the form. Load copies the record into the
 * controls, and Shown highlights the code box. OK runs CommitValues, which checks each field in
 * turn and looks for a duplicate code through modMain.XList. Only when every check passes does it
 * write the fields back, set OK to true and close the form. Cancel closes without writing
 * anything, which leaves OK false.
 */
#pragma warning disable CS1591

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace LORDETRA
{
    /// <summary>
    /// The controls are exposed as properties whose setters attach event handlers. This means the
    /// assignments in InitializeComponent are what connect the Click and KeyPress handlers.
    /// </summary>
    [DesignerGenerated()]
    internal class frmExtra : Form
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        public frmExtra()
        {
            this.Load += new EventHandler(frmExtra_Load);
            this.Shown += this.frmExtra_Shown;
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

        /// <summary>
        /// Load resets this to false each time, and only a successful CommitValues sets it to true.
        /// After the dialog closes, callers check it to know whether Extra holds edited values.
        /// </summary>
        public bool OK;
        private TExtra mExtra;
        private string mCaption;
        private int mRecNo;


        internal TExtra Extra
        {
            get
            {
                return mExtra;
            }
        }

        /// <summary>
        /// Call this before the form loads, because frmExtra_Load reads mExtra directly and would
        /// throw on a null record. OmitRecNo is stored and later passed to XList.DuplicateCode
        /// along with the typed code.
        /// </summary>
        internal void Init(TExtra E, int OmitRecNo)
        {
            mExtra = E;
            mRecNo = OmitRecNo;
        }


        private void cmdCancel_Click(object Sender, EventArgs eventArgs)
        {
            this.Close();
        }

        private void cmdOK_Click(object Sender, EventArgs eventArgs)
        {
            if (this.CommitValues())
                this.Close();
        }

        private void frmExtra_Load(object Sender, EventArgs eventArgs)
        {
            OK = false;
            this.txtCode.Text = mExtra.Code;
            this.txtDescription.Text = mExtra.Description;
            // Cost is displayed through modFunctions.Format2DP and read back with
            // Conversions.ToSingle in CommitValues.
            this.txtCost.Text = modFunctions.Format2DP(mExtra.Cost);
            this.chkFixed.Checked = mExtra.FixedCost;
        }

        private void frmExtra_Shown(object sender, EventArgs e) =>
            modFunctions.Highlight(this.txtCode);

        /// <summary>
        /// Runs the checks in this order: code, duplicate code, description, then cost within
        /// -10000 to 10000. A true result from any check means failure and stops the sequence
        /// there, so later fields are not examined and nothing is written. The record changes only
        /// when every check returns false.
        /// </summary>
        private bool CommitValues()
        {
            bool CommitValuesRet = default;
            if (modInput.CheckText(this.txtCode, 15, "Code", false))
                return CommitValuesRet;
            if (this.DuplicateCode())
            {
            }
            else if (modInput.CheckText(this.txtDescription, 50, "Description", false))
            {
            }
            else if (modInput.CheckNum(this.txtCost, -10000, 10000, "Price"))
            {
            }
            else
            {
                // Fields are written only here, after all checks pass, so a rejected OK leaves the
                // record exactly as it was loaded.
                mExtra.Code = this.txtCode.Text;
                mExtra.Description = this.txtDescription.Text;
                mExtra.Cost = Conversions.ToSingle(this.txtCost.Text);
                mExtra.FixedCost = this.chkFixed.Checked;

                CommitValuesRet = true;
                this.OK = true;
            }

            return CommitValuesRet;
        }

        /// <summary>
        /// Setting Handled to the result of CheckFloatKey drops the keystroke whenever that call
        /// returns true, which filters what can be typed into the cost box.
        /// </summary>
        private void txtCost_KeyPress(object Sender, KeyPressEventArgs e) =>
            e.Handled = modInput.CheckFloatKey(e.KeyChar, true);

        /// <summary>
        /// Returns true when XList reports the typed code as a duplicate for the record number
        /// given to Init. Before returning, it shows a critical message and highlights the code
        /// box.
        /// </summary>
        private bool DuplicateCode()
        {
            bool DuplicateCodeRet = default;
            if (modMain.XList.DuplicateCode(this.txtCode.Text, mRecNo))
            {
                Interaction.MsgBox(("Duplicate code not allowed"), MsgBoxStyle.Critical, ("Unit code"));
                modFunctions.Highlight(this.txtCode);
                DuplicateCodeRet = true;
            }

            return DuplicateCodeRet;
        }

        // Required by the Windows Form Designer

        private CheckBox _chkFixed;

        public virtual CheckBox chkFixed
        {
            get
            {
                return _chkFixed;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _chkFixed = value;
            }
        }

        private TextBox _txtCost;

        public virtual TextBox txtCost
        {
            get
            {
                return _txtCost;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Unhooks KeyPress from any previous control before storing the new one, so
                // replacing the control never leaves the handler attached to an old box or
                // attached twice.
                if (_txtCost is object)
                {
                    _txtCost.KeyPress -= txtCost_KeyPress;
                }

                _txtCost = value;
                if (_txtCost is object)
                {
                    _txtCost.KeyPress += txtCost_KeyPress;
                }
            }
        }

        private TextBox _txtCode;

        public virtual TextBox txtCode
        {
            get
            {
                return _txtCode;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtCode = value;
            }
        }

        private TextBox _txtDescription;

        public virtual TextBox txtDescription
        {
            get
            {
                return _txtDescription;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtDescription = value;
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
                // Uses the same detach-then-attach pattern as txtCost, here for Click, so
                // cmdOK_Click runs for whichever button is currently assigned.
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

        private Label _lblCost;

        public virtual Label lblCost
        {
            get
            {
                return _lblCost;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblCost = value;
            }
        }

        private Label _Label4;

        public virtual Label Label4
        {
            get
            {
                return _Label4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }

        private Label _Label1;

        public virtual Label Label1
        {
            get
            {
                return _Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.chkFixed = new CheckBox();
            this.txtCost = new TextBox();
            this.txtCode = new TextBox();
            this.txtDescription = new TextBox();
            this.cmdCancel = new Button();
            this.cmdOK = new Button();
            this.lblCost = new Label();
            this.Label4 = new Label();
            this.Label1 = new Label();
            this.SuspendLayout();
            // 
            // chkFixed
            // 
            this.chkFixed.AutoSize = true;
            this.chkFixed.BackColor = SystemColors.Control;
            this.chkFixed.Checked = true;
            this.chkFixed.CheckState = CheckState.Checked;
            this.chkFixed.Cursor = Cursors.Default;
            this.chkFixed.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.chkFixed.ForeColor = SystemColors.ControlText;
            this.chkFixed.Location = new Point(183, 84);
            this.chkFixed.Name = "chkFixed";
            this.chkFixed.RightToLeft = RightToLeft.No;
            this.chkFixed.Size = new Size(51, 17);
            this.chkFixed.TabIndex = 3;
            this.chkFixed.Text = "Fixed";
            this.chkFixed.UseVisualStyleBackColor = false;
            // 
            // txtCost
            // 
            this.txtCost.AcceptsReturn = true;
            this.txtCost.BackColor = SystemColors.Window;
            this.txtCost.Cursor = Cursors.IBeam;
            this.txtCost.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtCost.ForeColor = SystemColors.WindowText;
            this.txtCost.Location = new Point(87, 81);
            this.txtCost.MaxLength = 0;
            this.txtCost.Name = "txtCost";
            this.txtCost.RightToLeft = RightToLeft.No;
            this.txtCost.Size = new Size(73, 20);
            this.txtCost.TabIndex = 2;
            // 
            // txtCode
            // 
            this.txtCode.AcceptsReturn = true;
            this.txtCode.BackColor = SystemColors.Window;
            this.txtCode.Cursor = Cursors.IBeam;
            this.txtCode.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtCode.ForeColor = SystemColors.WindowText;
            this.txtCode.Location = new Point(88, 15);
            this.txtCode.MaxLength = 0;
            this.txtCode.Name = "txtCode";
            this.txtCode.RightToLeft = RightToLeft.No;
            this.txtCode.Size = new Size(94, 20);
            this.txtCode.TabIndex = 0;
            // 
            // txtDescription
            // 
            this.txtDescription.AcceptsReturn = true;
            this.txtDescription.BackColor = SystemColors.Window;
            this.txtDescription.Cursor = Cursors.IBeam;
            this.txtDescription.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtDescription.ForeColor = SystemColors.WindowText;
            this.txtDescription.Location = new Point(87, 48);
            this.txtDescription.MaxLength = 0;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.RightToLeft = RightToLeft.No;
            this.txtDescription.Size = new Size(238, 20);
            this.txtDescription.TabIndex = 1;
            // 
            // cmdCancel
            // 
            this.cmdCancel.BackColor = SystemColors.Control;
            this.cmdCancel.Cursor = Cursors.Default;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmdCancel.ForeColor = SystemColors.ControlText;
            this.cmdCancel.Location = new Point(249, 120);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = RightToLeft.No;
            this.cmdCancel.Size = new Size(73, 25);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // cmdOK
            // 
            this.cmdOK.BackColor = SystemColors.Control;
            this.cmdOK.Cursor = Cursors.Default;
            this.cmdOK.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmdOK.ForeColor = SystemColors.ControlText;
            this.cmdOK.Location = new Point(169, 120);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.RightToLeft = RightToLeft.No;
            this.cmdOK.Size = new Size(73, 25);
            this.cmdOK.TabIndex = 4;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            // 
            // lblCost
            // 
            this.lblCost.AutoSize = true;
            this.lblCost.BackColor = Color.Transparent;
            this.lblCost.Cursor = Cursors.Default;
            this.lblCost.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblCost.ForeColor = SystemColors.ControlText;
            this.lblCost.Location = new Point(18, 84);
            this.lblCost.Name = "lblCost";
            this.lblCost.RightToLeft = RightToLeft.No;
            this.lblCost.Size = new Size(31, 13);
            this.lblCost.TabIndex = 8;
            this.lblCost.Text = "Price";
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.BackColor = Color.Transparent;
            this.Label4.Cursor = Cursors.Default;
            this.Label4.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Label4.ForeColor = SystemColors.ControlText;
            this.Label4.Location = new Point(18, 19);
            this.Label4.Name = "Label4";
            this.Label4.RightToLeft = RightToLeft.No;
            this.Label4.Size = new Size(32, 13);
            this.Label4.TabIndex = 7;
            this.Label4.Text = "Code";
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.BackColor = Color.Transparent;
            this.Label1.Cursor = Cursors.Default;
            this.Label1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Label1.ForeColor = SystemColors.ControlText;
            this.Label1.Location = new Point(18, 51);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = RightToLeft.No;
            this.Label1.Size = new Size(60, 13);
            this.Label1.TabIndex = 6;
            this.Label1.Text = "Description";
            // 
            // frmExtra
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(337, 159);
            this.Controls.Add(this.chkFixed);
            this.Controls.Add(this.txtCost);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.lblCost);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.Label1);
            this.Cursor = Cursors.Default;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Location = new Point(143, 186);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExtra";
            this.RightToLeft = RightToLeft.No;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Item Information";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
