/*
 * Shows a license activation dialog that tidies the typed code into dash-separated groups of four,
 * sends it to an online check on Activate, and reports the result in a message box. A caller shows
 * the form and reads the public fields afterwards: Ok and Code are set only on successful
 * activation, and Telephone is set when the hidden offline-activation link is clicked. The control
 * properties are wired so that each assignment of a control in InitializeComponent also attaches
 * that control's event handlers. The offline link is hidden on load and revealed only by
 * double-clicking the logo while holding Ctrl and Alt.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace LORDETRA
{
    [DesignerGenerated()]
    public class frmActivate : Form
    {

        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Components is only disposed when called from Dispose(), not from a finalizer,
                // and the finally block makes sure the base Form is disposed even if that throws.
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Result fields read by the caller after the dialog closes; the constructor resets them,
        /// so a new instance always starts as not activated.
        /// </summary>
        public bool Telephone;
        public bool Ok;
        public string Code;
        public bool Trial;

        public frmActivate()
        {
            // The Load handler is attached before InitializeComponent, but it only runs when the
            // form is first shown, by which time every control exists.
            Load += frmActivate_Load;
            Telephone = false;
            Ok = false;
            Code = "";
            Trial = false;
            InitializeComponent();
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            imgLogo = new PictureBox();
            GroupBox1 = new GroupBox();
            txtLicence = new TextBox();
            GroupBox2 = new GroupBox();
            lnkOfflineActivation = new LinkLabel();
            Label2 = new Label();
            Label3 = new Label();
            Label1 = new Label();
            btnActivate = new Button();
            lblVersion = new Label();
            Label4 = new Label();
            ((System.ComponentModel.ISupportInitialize)imgLogo).BeginInit();
            GroupBox1.SuspendLayout();
            GroupBox2.SuspendLayout();
            SuspendLayout();
            // 
            // imgLogo
            // 
            imgLogo.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            imgLogo.Cursor = Cursors.Default;
            imgLogo.Location = new Point(42, 12);
            imgLogo.Name = "imgLogo";
            imgLogo.Size = new Size(240, 50);
            imgLogo.SizeMode = PictureBoxSizeMode.Zoom;
            imgLogo.TabIndex = 19;
            imgLogo.TabStop = false;
            // 
            // GroupBox1
            // 
            GroupBox1.Controls.Add(Label4);
            GroupBox1.Controls.Add(lblVersion);
            GroupBox1.Controls.Add(btnActivate);
            GroupBox1.Controls.Add(Label1);
            GroupBox1.Controls.Add(txtLicence);
            GroupBox1.Location = new Point(12, 68);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new Size(300, 191);
            GroupBox1.TabIndex = 24;
            GroupBox1.TabStop = false;
            // 
            // txtLicence
            // 
            txtLicence.Location = new Point(87, 131);
            txtLicence.Name = "txtLicence";
            txtLicence.Size = new Size(202, 20);
            txtLicence.TabIndex = 25;
            // 
            // GroupBox2
            // 
            GroupBox2.Controls.Add(lnkOfflineActivation);
            GroupBox2.Controls.Add(Label3);
            GroupBox2.Controls.Add(Label2);
            GroupBox2.Location = new Point(12, 265);
            GroupBox2.Name = "GroupBox2";
            GroupBox2.Size = new Size(300, 115);
            GroupBox2.TabIndex = 26;
            GroupBox2.TabStop = false;
            // 
            // lnkOfflineActivation
            // 
            lnkOfflineActivation.ActiveLinkColor = Color.FromArgb(64, 64, 64);
            lnkOfflineActivation.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left);
            lnkOfflineActivation.AutoSize = true;
            lnkOfflineActivation.LinkColor = Color.Gray;
            lnkOfflineActivation.Location = new Point(6, 86);
            lnkOfflineActivation.Name = "lnkOfflineActivation";
            lnkOfflineActivation.Size = new Size(87, 13);
            lnkOfflineActivation.TabIndex = 26;
            lnkOfflineActivation.TabStop = true;
            lnkOfflineActivation.Text = "Offline Activation";
            // 
            // Label2
            // 
            Label2.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            Label2.BackColor = SystemColors.Control;
            Label2.Cursor = Cursors.Default;
            Label2.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Label2.ForeColor = SystemColors.ControlText;
            Label2.Location = new Point(27, 84);
            Label2.Name = "Label2";
            Label2.RightToLeft = RightToLeft.No;
            Label2.Size = new Size(246, 16);
            Label2.TabIndex = 24;
            Label2.Text = "(0100) 5550100";
            Label2.TextAlign = ContentAlignment.TopCenter;
            // 
            // Label3
            // 
            Label3.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            Label3.BackColor = SystemColors.Control;
            Label3.Cursor = Cursors.Default;
            Label3.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Label3.ForeColor = SystemColors.ControlText;
            Label3.Location = new Point(6, 13);
            Label3.Name = "Label3";
            Label3.RightToLeft = RightToLeft.No;
            Label3.Size = new Size(288, 70);
            Label3.TabIndex = 25;
            Label3.Text = "Visit http://my.licensing-portal.example to manage your licenses.\r\n\r\nFor assistance telephone:";
            Label3.TextAlign = ContentAlignment.TopCenter;
            // 
            // Label1
            // 
            Label1.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            Label1.BackColor = SystemColors.Control;
            Label1.Cursor = Cursors.Default;
            Label1.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Label1.ForeColor = SystemColors.ControlText;
            Label1.Location = new Point(6, 36);
            Label1.Name = "Label1";
            Label1.RightToLeft = RightToLeft.No;
            Label1.Size = new Size(288, 85);
            Label1.TabIndex = 26;
            Label1.Text = "To unlock your software enter your license code and click Activate.\r\n\r\nThis process requires that you are connected to the internet.";
            Label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // btnActivate
            // 
            btnActivate.Location = new Point(113, 158);
            btnActivate.Name = "btnActivate";
            btnActivate.Size = new Size(75, 23);
            btnActivate.TabIndex = 27;
            btnActivate.Text = "Activate";
            btnActivate.UseVisualStyleBackColor = true;
            // 
            // lblVersion
            // 
            lblVersion.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            lblVersion.BackColor = Color.Transparent;
            lblVersion.Cursor = Cursors.Default;
            lblVersion.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblVersion.ForeColor = Color.FromArgb(0, 0, 128);
            lblVersion.Location = new Point(56, 16);
            lblVersion.Name = "lblVersion";
            lblVersion.RightToLeft = RightToLeft.No;
            lblVersion.Size = new Size(188, 16);
            lblVersion.TabIndex = 28;
            lblVersion.Text = "Version";
            lblVersion.TextAlign = ContentAlignment.TopCenter;
            // 
            // Label4
            // 
            Label4.AutoSize = true;
            Label4.Location = new Point(6, 134);
            Label4.Name = "Label4";
            Label4.Size = new Size(75, 13);
            Label4.TabIndex = 29;
            Label4.Text = "License Code:";
            // 
            // frmActivate
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(324, 392);
            Controls.Add(GroupBox2);
            Controls.Add(GroupBox1);
            Controls.Add(imgLogo);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MaximumSize = new Size(330, 420);
            MinimizeBox = false;
            MinimumSize = new Size(330, 390);
            Name = "frmActivate";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "frmActivate";
            ((System.ComponentModel.ISupportInitialize)imgLogo).EndInit();
            GroupBox1.ResumeLayout(false);
            GroupBox1.PerformLayout();
            GroupBox2.ResumeLayout(false);
            GroupBox2.PerformLayout();
            ResumeLayout(false);
        }

        private PictureBox _imgLogo;

        /// <summary>
        /// Assigning a control first detaches the DoubleClick handler from any previous PictureBox,
        /// then attaches it to the new one, so replacing the control never leaves a stale or
        /// doubled subscription.
        /// </summary>
        public virtual PictureBox imgLogo
        {
            get
            {
                return _imgLogo;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_imgLogo != null)
                {
                    _imgLogo.DoubleClick -= imgLogo_DoubleClick;
                }

                _imgLogo = value;
                if (_imgLogo != null)
                {
                    _imgLogo.DoubleClick += imgLogo_DoubleClick;
                }
            }
        }

        private GroupBox _GroupBox1;

        internal virtual GroupBox GroupBox1
        {
            get
            {
                return _GroupBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox1 = value;
            }
        }

        private TextBox _txtLicence;

        /// <summary>
        /// Same detach-then-attach pattern as imgLogo, but for both KeyPress (character filtering)
        /// and TextChanged (reformatting).
        /// </summary>
        internal virtual TextBox txtLicence
        {
            get
            {
                return _txtLicence;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_txtLicence != null)
                {
                    _txtLicence.KeyPress -= txtLicence_KeyPress;
                    _txtLicence.TextChanged -= txtLicence_TextChanged;
                }

                _txtLicence = value;
                if (_txtLicence != null)
                {
                    _txtLicence.KeyPress += txtLicence_KeyPress;
                    _txtLicence.TextChanged += txtLicence_TextChanged;
                }
            }
        }

        private Button _btnActivate;

        internal virtual Button btnActivate
        {
            get
            {
                return _btnActivate;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnActivate != null)
                {
                    _btnActivate.Click -= btnActivate_Click;
                }

                _btnActivate = value;
                if (_btnActivate != null)
                {
                    _btnActivate.Click += btnActivate_Click;
                }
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

        private GroupBox _GroupBox2;

        internal virtual GroupBox GroupBox2
        {
            get
            {
                return _GroupBox2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox2 = value;
            }
        }

        private LinkLabel _lnkOfflineActivation;

        internal virtual LinkLabel lnkOfflineActivation
        {
            get
            {
                return _lnkOfflineActivation;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_lnkOfflineActivation != null)
                {
                    _lnkOfflineActivation.LinkClicked -= lnkOfflineActivation_LinkClicked_1;
                }

                _lnkOfflineActivation = value;
                if (_lnkOfflineActivation != null)
                {
                    _lnkOfflineActivation.LinkClicked += lnkOfflineActivation_LinkClicked_1;
                }
            }
        }

        private Label _Label3;

        public virtual Label Label3
        {
            get
            {
                return _Label3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }

        private Label _Label2;

        public virtual Label Label2
        {
            get
            {
                return _Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        private Label _lblVersion;

        public virtual Label lblVersion
        {
            get
            {
                return _lblVersion;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblVersion = value;
            }
        }

        private Label _Label4;

        internal virtual Label Label4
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

        private void frmActivate_Load(object sender, EventArgs e)
        {
            // Hidden on every load, so offline activation is offered only after the Ctrl+Alt logo
            // gesture.
            lnkOfflineActivation.Visible = false;
            // The caption and the version label both use modMain.VersionName(), so the two always
            // show the same version.
            Text = My.MyProject.Application.Info.Title + " " + modMain.VersionName();
            lblVersion.Text = "Version " + modMain.VersionName();
            imgLogo.Image = modMain.LogoImage();
        }

        private void imgLogo_DoubleClick(object sender, EventArgs e)
        {
            // Both modifier keys must be held at the moment of the double-click; either one alone
            // does nothing.
            if (My.MyProject.Computer.Keyboard.AltKeyDown & My.MyProject.Computer.Keyboard.CtrlKeyDown)
            {
                lnkOfflineActivation.Visible = true;
            }
        }

        private void txtLicence_TextChanged(object sender, EventArgs e)
        {
            // Caret position is saved before the text is rewritten, because assigning Text moves
            // the caret.
            int pos = txtLicence.SelectionStart;
            string s = txtLicence.Text;

            s = s.ToUpper();
            // Existing dashes are stripped so the grouping can be rebuilt from scratch each time,
            // which keeps repeated calls stable.
            s = s.Replace("-", "");
            int offset = 0;
            // Inserts a dash after every fourth code character; offset counts dashes already
            // inserted so each index lands after them. Example: "abcd1234efgh5678" becomes
            // "ABCD1234EFGH5678", then dashes go in at 4, 9 and 14, giving "ABCD-1234-EFGH-5678".
            // Input of four or fewer characters gets no dash.
            for (int i = 4; i <= 12; i += 4)
            {
                if (s.Length > i + offset)
                {
                    s = s.Substring(0, i + offset) + "-" + s.Substring(i + offset);
                }

                offset += 1;
            }

            pos += offset;

            // Nineteen is sixteen code characters plus three dashes; anything longer is cut off
            // here.
            if (s.Length > 19)
                s = s.Substring(0, 19);

            // If setting Text raises this handler again, the recomputation produces the same
            // string, so the formatting settles after one pass.
            txtLicence.Text = s;
            txtLicence.SelectionStart = pos;
        }

        private void txtLicence_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace (character 8) and other control keys pass through so editing keys still
            // work.
            if (e.KeyChar == 8)
                return;
            if (char.IsControl(e.KeyChar))
                return;
            // Because & binds tighter than |, this rejects characters below '0', between '9' and
            // 'A', between 'Z' and 'a', and above 'z'. That leaves only ASCII digits and letters,
            // and setting Handled discards every other printable key.
            if ((e.KeyChar < '0') | (e.KeyChar > '9') & (e.KeyChar < 'A') | (e.KeyChar > 'Z') & (e.KeyChar < 'a') | (e.KeyChar > 'z'))
                e.Handled = true;
        }

        private void lnkOfflineActivation_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Telephone is set before closing so the caller can tell offline activation was
            // chosen; Ok stays false on this path.
            Telephone = true;
            Close();
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            // The button is disabled to block repeat clicks during the check. DoEvents lets the
            // disabled state paint before the call blocks the UI thread.
            btnActivate.Enabled = false;
            Application.DoEvents();

            // The formatted text, dashes included, is passed to the check as it stands.
            var result = modMain.licenseManager.OnlineCheck(txtLicence.Text, true);

            switch (result)
            {
                case Licensing.ActivationResult.INVALID:
                    MessageBox.Show("The license code is not valid.", "License Code Invalid", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case Licensing.ActivationResult.INVALID_CODE_FORMAT:
                    MessageBox.Show("Please enter the full 16 characters of the license code.", "Incomplete Code", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case Licensing.ActivationResult.ASSIGNED:
                    MessageBox.Show("The license code is already assigned to another machine. To unassign it please sign in to http://my.licensing-portal.example.", "License Code In Use", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case Licensing.ActivationResult.SUCCESS:
                    // Code and Ok are set before Close so the caller sees them once the dialog
                    // returns.
                    Code = txtLicence.Text;
                    Ok = true;
                    MessageBox.Show("Activation Successful!", "Success!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Close();
                    break;
                case Licensing.ActivationResult.UNKNOWN_ERROR:
                    MessageBox.Show("An unknown error occurred while attempting to activate the software. Please ensure you are connected to the Internet.", "Activation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case Licensing.ActivationResult.EXPIRED:
                    MessageBox.Show("The license code has expired.", "License Code Invalid", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
            }

            // Runs for every outcome, including after a successful Close, so a failed attempt
            // leaves the button usable for another try. Result values not listed in the switch
            // show no message.
            btnActivate.Enabled = true;
        }
    }
}
