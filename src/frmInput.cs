/*
 * Runs a small dialog that reads one numeric dimension from a text box. The caller passes a
 * caption, a prompt, a starting value and two pairs of bounds through Init, shows the form, and
 * then reads OK and Dimension. Each keystroke is screened by modInput.CheckDimKey. On OK,
 * modInput.CheckDim validates the text and writes the parsed value into mDimension by reference.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace LORDETRA
{
	[DesignerGenerated]
	internal class frmInput : Form
	{
		private IContainer components;

		[AccessedThroughProperty("cmdCancel")]
		private Button _cmdCancel;

		[AccessedThroughProperty("txtDim")]
		private TextBox _txtDim;

		[AccessedThroughProperty("cmdOK")]
		private Button _cmdOK;

		[AccessedThroughProperty("Label1")]
		private Label _Label1;

		/// <summary>
		/// Written only by CheckDim through its ref argument, so Dimension is meaningful only when
		/// OK is true.
		/// </summary>
		private int mDimension;

		/// <summary>
		/// Init resets this to false, and only an accepted OK click sets it true. Closing by
		/// Cancel, Escape or the title bar leaves it false.
		/// </summary>
		private bool mOK;

		private int mmLower;

		private int mmUpper;

		private float inLower;

		private float inUpper;

		[DebuggerNonUserCode]
		public frmInput()
		{
			// Both handlers run when the form is shown. Init must therefore come first, so that
			// frmInput_Load sees the real caption.
			Load += new EventHandler(frmInput_Load);
			Shown += new EventHandler(frmInput_Shown);
			InitializeComponent();
		}

		[DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
				components.Dispose();
			base.Dispose(Disposing);
		}

		public virtual Button cmdCancel
		{
			get
			{
				return _cmdCancel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// The old button is unhooked before the new one is hooked, so cmdCancel_Click is
				// never attached twice.
				if (_cmdCancel != null)
				{
					_cmdCancel.Click -= new EventHandler(cmdCancel_Click);
				}
				_cmdCancel = value;
				if (_cmdCancel != null)
				{
					_cmdCancel.Click += new EventHandler(cmdCancel_Click);
				}
			}
		}

		public virtual TextBox txtDim
		{
			get
			{
				return _txtDim;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_txtDim != null)
				{
					_txtDim.KeyPress -= new KeyPressEventHandler(txtDim_KeyPress);
				}
				_txtDim = value;
				if (_txtDim != null)
				{
					_txtDim.KeyPress += new KeyPressEventHandler(txtDim_KeyPress);
				}
			}
		}

		public virtual Button cmdOK
		{
			get
			{
				return _cmdOK;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdOK != null)
				{
					_cmdOK.Click -= new EventHandler(cmdOK_Click);
				}
				_cmdOK = value;
				if (_cmdOK != null)
				{
					_cmdOK.Click += new EventHandler(cmdOK_Click);
				}
			}
		}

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

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
            cmdCancel = new Button();
            txtDim = new TextBox();
            cmdOK = new Button();
            Label1 = new Label();
            SuspendLayout();
            cmdCancel.BackColor = SystemColors.Control;
            cmdCancel.Cursor = Cursors.Default;
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.ForeColor = SystemColors.ControlText;
            var location = new Point(96, 69);
            cmdCancel.Location = location;
            cmdCancel.Name = "cmdCancel";
            cmdCancel.RightToLeft = RightToLeft.No;
            var size = new Size(73, 25);
            cmdCancel.Size = size;
            cmdCancel.TabIndex = 2;
            cmdCancel.Text = "Cancel";
            cmdCancel.UseVisualStyleBackColor = true;
            txtDim.AcceptsReturn = true;
            txtDim.BackColor = SystemColors.Window;
            txtDim.Cursor = Cursors.IBeam;
            txtDim.ForeColor = SystemColors.WindowText;
            location = new Point(51, 36);
            txtDim.Location = location;
            txtDim.MaxLength = 0;
            txtDim.Name = "txtDim";
            txtDim.RightToLeft = RightToLeft.No;
            size = new Size(81, 20);
            txtDim.Size = size;
            txtDim.TabIndex = 0;
            cmdOK.BackColor = SystemColors.Control;
            cmdOK.Cursor = Cursors.Default;
            cmdOK.ForeColor = SystemColors.ControlText;
            location = new Point(15, 69);
            cmdOK.Location = location;
            cmdOK.Name = "cmdOK";
            cmdOK.RightToLeft = RightToLeft.No;
            size = new Size(73, 25);
            cmdOK.Size = size;
            cmdOK.TabIndex = 1;
            cmdOK.Text = "OK";
            cmdOK.UseVisualStyleBackColor = true;
            Label1.BackColor = Color.Transparent;
            Label1.Cursor = Cursors.Default;
            Label1.ForeColor = SystemColors.ControlText;
            location = new Point(4, 9);
            Label1.Location = location;
            Label1.Name = "Label1";
            Label1.RightToLeft = RightToLeft.No;
            size = new Size(173, 13);
            Label1.Size = size;
            Label1.TabIndex = 3;
            Label1.Text = "Label1";
            Label1.TextAlign = ContentAlignment.TopCenter;
            AcceptButton = cmdOK;
            var sizef = new SizeF(6f, 13f);
            AutoScaleDimensions = sizef;
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            CancelButton = cmdCancel;
            size = new Size(182, 102);
            ClientSize = size;
            Controls.Add(cmdCancel);
            Controls.Add(txtDim);
            Controls.Add(cmdOK);
            Controls.Add(Label1);
            Cursor = Cursors.Default;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            location = new Point(273, 287);
            Location = location;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmInput";
            RightToLeft = RightToLeft.No;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "Input Form";
            ResumeLayout(false);
            PerformLayout();
        }

		/// <summary>
		/// Sets the caption that frmInput_Load searches, fills the text box, and stores the bounds
		/// that cmdOK_Click uses.
		/// </summary>
		public void Init(ref string sCaption, ref string sLabel, int Curr, int mmL, int mmU, float inL, float inU)
		{
			mOK = false;
			Text = sCaption;
			Label1.Text = sLabel;
			modInput.OutputDim(txtDim, Curr);
			mmLower = mmL;
			mmUpper = mmU;
			inLower = inL;
			inUpper = inU;
		}

		public int Dimension
		{
			get
			{
				int result = mDimension;
				return result;
			}
		}

		public bool OK
		{
			get
			{
				bool result = mOK;
				return result;
			}
		}

		private void cmdCancel_Click(object eventSender, EventArgs eventArgs)
		{
			Close();
		}

		private void cmdOK_Click(object eventSender, EventArgs eventArgs)
		{
			// The dialog closes only when CheckDim returns false; otherwise it stays open for
			// another try.
			if (!modInput.CheckDim(txtDim, mmLower, mmUpper, inLower, inUpper, Text, ref mDimension))
			{
				mOK = true;
				Close();
			}
		}

		private void txtDim_KeyPress(object Sender, KeyPressEventArgs e)
		{
			// A true result sets Handled, which stops the TextBox from inserting that character.
			e.Handled = modInput.CheckDimKey(e.KeyChar);
		}

		private void frmInput_Load(object sender, EventArgs e)
		{
			// Captions containing "Align" (case-sensitive) use CornerForm. If the prefilled text
			// reads as zero, for example "0" or "abc", the box is also disabled.
			if (Strings.InStr(Text, "Align", CompareMethod.Binary) > 0)
			{
				modFunctions.CornerForm(this);
				if (Conversion.Val(txtDim.Text) == 0.0)
				{
					txtDim.Enabled = false;
				}
			}
			else
			{
				modFunctions.CentreForm(this);
			}
		}

        private void frmInput_Shown(object sender, EventArgs e)
        {
            modFunctions.Highlight(txtDim);
        }
    }
}
