/*
 * Modal dialog that edits a TUnit's code, description, width, depth and height. Init has to run
 * before the form is shown: it stores the unit and the mode and makes code and description
 * read-only in mode 0. Load then fills the boxes from U, and keystrokes in the three size boxes
 * pass through one shared filter. cmdOK_Click validates every editable box, then writes U and sets
 * OK.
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
	/// <summary>
	/// Shows a unit's code, description and sizes. U is the unit with the entered values; read it
	/// only when OK is true.
	/// </summary>
	[DesignerGenerated]
	internal class frmProperties : Form
	{
		private IContainer components;

		[AccessedThroughProperty("cmdOK")]
		private Button _cmdOK;

		[AccessedThroughProperty("cmdCancel")]
		private Button _cmdCancel;

		[AccessedThroughProperty("txtCode")]
		private TextBox _txtCode;

		[AccessedThroughProperty("txtDescription")]
		private TextBox _txtDescription;

		[AccessedThroughProperty("txtWidth")]
		private TextBox _txtWidth;

		[AccessedThroughProperty("txtDepth")]
		private TextBox _txtDepth;

		[AccessedThroughProperty("txtHeight")]
		private TextBox _txtHeight;

		[AccessedThroughProperty("Label1")]
		private Label _Label1;

		[AccessedThroughProperty("Label2")]
		private Label _Label2;

		[AccessedThroughProperty("Label3")]
		private Label _Label3;

		[AccessedThroughProperty("Label4")]
		private Label _Label4;

		[AccessedThroughProperty("Label5")]
		private Label _Label5;

		public bool OK = false;

		/// <summary>
		/// Receives the entered sizes in cmdOK_Click; its code and description are replaced only
		/// when mMode is not 0.
		/// </summary>
		public TUnit U;

		/// <summary>
		/// Copied from Init's Mode; cmdOK_Click checks it again to decide whether code and
		/// description are validated and saved.
		/// </summary>
		private int mMode;

		[DebuggerNonUserCode]
		public frmProperties()
		{
			Load += new EventHandler(frmProperties_Load);
			InitializeComponent();
		}

		[DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
				components.Dispose();
			base.Dispose(Disposing);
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

		public virtual Button cmdCancel
		{
			get
			{
				return _cmdCancel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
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

		public virtual TextBox txtWidth
		{
			get
			{
				return _txtWidth;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// The width, depth and height setters all attach the same txtDim_KeyPress handler,
				// so one filter serves all three size boxes.
				if (_txtWidth != null)
				{
					_txtWidth.KeyPress -= new KeyPressEventHandler(txtDim_KeyPress);
				}
				_txtWidth = value;
				if (_txtWidth != null)
				{
					_txtWidth.KeyPress += new KeyPressEventHandler(txtDim_KeyPress);
				}
			}
		}

		public virtual TextBox txtDepth
		{
			get
			{
				return _txtDepth;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_txtDepth != null)
				{
					_txtDepth.KeyPress -= new KeyPressEventHandler(txtDim_KeyPress);
				}
				_txtDepth = value;
				if (_txtDepth != null)
				{
					_txtDepth.KeyPress += new KeyPressEventHandler(txtDim_KeyPress);
				}
			}
		}

		public virtual TextBox txtHeight
		{
			get
			{
				return _txtHeight;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_txtHeight != null)
				{
					_txtHeight.KeyPress -= new KeyPressEventHandler(txtDim_KeyPress);
				}
				_txtHeight = value;
				if (_txtHeight != null)
				{
					_txtHeight.KeyPress += new KeyPressEventHandler(txtDim_KeyPress);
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

		public virtual Label Label5
		{
			get
			{
				return _Label5;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label5 = value;
			}
		}

		/// <summary>
		/// AcceptButton sends Enter to cmdOK_Click, and CancelButton sends Esc to cmdCancel, whose
		/// DialogResult also closes a modal dialog.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			cmdOK = new Button();
			cmdCancel = new Button();
			txtCode = new TextBox();
			txtDescription = new TextBox();
			txtWidth = new TextBox();
			txtDepth = new TextBox();
			txtHeight = new TextBox();
			Label1 = new Label();
			Label2 = new Label();
			Label3 = new Label();
			Label4 = new Label();
			Label5 = new Label();
			SuspendLayout();
			Label1.AutoSize = true;
			Label1.Location = new Point(12, 15);
			Label1.Name = "Label1";
			Label1.Size = new Size(32, 13);
			Label1.TabIndex = 7;
			Label1.Text = "Code";
			txtCode.Location = new Point(84, 12);
			txtCode.Name = "txtCode";
			txtCode.Size = new Size(110, 20);
			txtCode.TabIndex = 0;
			Label2.AutoSize = true;
			Label2.Location = new Point(12, 41);
			Label2.Name = "Label2";
			Label2.Size = new Size(60, 13);
			Label2.TabIndex = 8;
			Label2.Text = "Description";
			txtDescription.Location = new Point(84, 38);
			txtDescription.Name = "txtDescription";
			txtDescription.Size = new Size(260, 20);
			txtDescription.TabIndex = 1;
			Label3.AutoSize = true;
			Label3.Location = new Point(12, 67);
			Label3.Name = "Label3";
			Label3.Size = new Size(35, 13);
			Label3.TabIndex = 9;
			Label3.Text = "Width";
			txtWidth.Location = new Point(84, 64);
			txtWidth.Name = "txtWidth";
			txtWidth.Size = new Size(81, 20);
			txtWidth.TabIndex = 2;
			Label4.AutoSize = true;
			Label4.Location = new Point(12, 93);
			Label4.Name = "Label4";
			Label4.Size = new Size(36, 13);
			Label4.TabIndex = 10;
			Label4.Text = "Depth";
			txtDepth.Location = new Point(84, 90);
			txtDepth.Name = "txtDepth";
			txtDepth.Size = new Size(81, 20);
			txtDepth.TabIndex = 3;
			Label5.AutoSize = true;
			Label5.Location = new Point(12, 119);
			Label5.Name = "Label5";
			Label5.Size = new Size(38, 13);
			Label5.TabIndex = 11;
			Label5.Text = "Height";
			txtHeight.Location = new Point(84, 116);
			txtHeight.Name = "txtHeight";
			txtHeight.Size = new Size(81, 20);
			txtHeight.TabIndex = 4;
			cmdOK.Location = new Point(190, 150);
			cmdOK.Name = "cmdOK";
			cmdOK.Size = new Size(73, 25);
			cmdOK.TabIndex = 5;
			cmdOK.Text = "OK";
			cmdOK.UseVisualStyleBackColor = true;
			cmdCancel.DialogResult = DialogResult.Cancel;
			cmdCancel.Location = new Point(271, 150);
			cmdCancel.Name = "cmdCancel";
			cmdCancel.Size = new Size(73, 25);
			cmdCancel.TabIndex = 6;
			cmdCancel.Text = "Cancel";
			cmdCancel.UseVisualStyleBackColor = true;
			AcceptButton = cmdOK;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cmdCancel;
			ClientSize = new Size(356, 187);
			Controls.Add(Label1);
			Controls.Add(txtCode);
			Controls.Add(Label2);
			Controls.Add(txtDescription);
			Controls.Add(Label3);
			Controls.Add(txtWidth);
			Controls.Add(Label4);
			Controls.Add(txtDepth);
			Controls.Add(Label5);
			Controls.Add(txtHeight);
			Controls.Add(cmdOK);
			Controls.Add(cmdCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmProperties";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Unit Properties";
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Mode is 0 for a unit of the design, whose code and description stay as they are;
		/// any other value is a unit of a unit list, whose code and description can change too.
		/// </summary>
		public void Init(ref TUnit unit, ref int Mode)
		{
			// Cleared here so that reusing the dialog for another unit does not report an earlier
			// OK.
			OK = false;
			U = unit;
			mMode = Mode;
			// Read-only boxes are still filled by Load and shown, but they cannot be typed into;
			// for example, Mode 0 locks both and Mode 1 unlocks both.
			txtCode.ReadOnly = mMode == 0;
			txtDescription.ReadOnly = mMode == 0;
		}

		private void frmProperties_Load(object sender, EventArgs e)
		{
			// Trim removes the spaces around the stored code and description, so the boxes show
			// the text without padding.
			txtCode.Text = Strings.Trim(U.UserCode);
			txtDescription.Text = Strings.Trim(U.Description);
			// OutputDim writes each stored size into its box; cmdOK_Click reads the sizes back
			// through CheckDim.
			modInput.OutputDim(txtWidth, U.Width);
			modInput.OutputDim(txtDepth, U.Depth);
			modInput.OutputDim(txtHeight, U.Height);
		}

		private void cmdCancel_Click(object eventSender, EventArgs eventArgs)
		{
			Close();
		}

		private void cmdOK_Click(object eventSender, EventArgs eventArgs)
		{
			// Checked in order; a rejected entry keeps the dialog open and U unchanged.
			if (mMode != 0)
			{
				// A true result from CheckText means the entry was refused, so the handler
				// returns; 15 and 50 are the limits passed for code and description.
				if (modInput.CheckText(txtCode, 15, "Code", false))
					return;
				if (modInput.CheckText(txtDescription, 50, "Description", false))
					return;
			}
			int width = 0;
			// CheckDim is given two ranges, 0 to 10000 and 0 to 400, and on success leaves the
			// accepted size in width through the ref argument.
			if (modInput.CheckDim(txtWidth, 0, 10000, 0f, 400f, "Width", ref width))
				return;
			int depth = 0;
			if (modInput.CheckDim(txtDepth, 0, 10000, 0f, 400f, "Depth", ref depth))
				return;
			int height = 0;
			if (modInput.CheckDim(txtHeight, 0, 10000, 0f, 400f, "Height", ref height))
				return;

			if (mMode != 0)
			{
				U.UserCode = txtCode.Text;
				U.Description = txtDescription.Text;
			}
			// checked makes any size outside -32768 to 32767 throw OverflowException instead of
			// wrapping; without it, 40000 would become -25536.
			U.Width = checked((short)width);
			U.Depth = checked((short)depth);
			U.Height = checked((short)height);
			OK = true;
			Close();
		}

		private void txtDim_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Setting Handled to true stops the key, so CheckDimKey returns true for each
			// character a size may not contain.
			e.Handled = modInput.CheckDimKey(e.KeyChar);
		}
	}
}
