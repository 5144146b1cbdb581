/*
 * Lets the user set a colour with three spinners, each 0 to 255, and a preview box. Load splits
 * the caller's Color into red, green and blue, and every spinner change repaints the preview. OK
 * turns the preview colour back into an OLE value in Color before closing. Cancel, Escape or the
 * close box leave Color as the caller set it.
 */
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
	/// Mixes a colour from its red, green and blue parts. Color is an OLE colour: the caller sets
	/// it before showing the dialog and reads it afterwards; only OK changes it.
	/// </summary>
	[DesignerGenerated]
	internal class frmColorPicker : Form
	{
		private IContainer components;

		[AccessedThroughProperty("cmdOK")]
		private Button _cmdOK;

		[AccessedThroughProperty("cmdCancel")]
		private Button _cmdCancel;

		[AccessedThroughProperty("updRed")]
		private NumericUpDown _updRed;

		[AccessedThroughProperty("updGreen")]
		private NumericUpDown _updGreen;

		[AccessedThroughProperty("updBlue")]
		private NumericUpDown _updBlue;

		[AccessedThroughProperty("picColour")]
		private PictureBox _picColour;

		[AccessedThroughProperty("Label1")]
		private Label _Label1;

		[AccessedThroughProperty("Label2")]
		private Label _Label2;

		[AccessedThroughProperty("Label3")]
		private Label _Label3;

		/// <summary>
		/// Must be set before the form is first shown, because Load reads it.
		/// </summary>
		public int Color;

		[DebuggerNonUserCode]
		public frmColorPicker()
		{
			Load += new EventHandler(frmColorPicker_Load);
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

		public virtual NumericUpDown updRed
		{
			get
			{
				return _updRed;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// All three spinners share upd_ValueChanged. Each setter unhooks the old control
				// before hooking the new one, so the handler is attached once.
				if (_updRed != null)
				{
					_updRed.ValueChanged -= new EventHandler(upd_ValueChanged);
				}
				_updRed = value;
				if (_updRed != null)
				{
					_updRed.ValueChanged += new EventHandler(upd_ValueChanged);
				}
			}
		}

		public virtual NumericUpDown updGreen
		{
			get
			{
				return _updGreen;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_updGreen != null)
				{
					_updGreen.ValueChanged -= new EventHandler(upd_ValueChanged);
				}
				_updGreen = value;
				if (_updGreen != null)
				{
					_updGreen.ValueChanged += new EventHandler(upd_ValueChanged);
				}
			}
		}

		public virtual NumericUpDown updBlue
		{
			get
			{
				return _updBlue;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_updBlue != null)
				{
					_updBlue.ValueChanged -= new EventHandler(upd_ValueChanged);
				}
				_updBlue = value;
				if (_updBlue != null)
				{
					_updBlue.ValueChanged += new EventHandler(upd_ValueChanged);
				}
			}
		}

		public virtual PictureBox picColour
		{
			get
			{
				return _picColour;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_picColour = value;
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

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			cmdOK = new Button();
			cmdCancel = new Button();
			updRed = new NumericUpDown();
			updGreen = new NumericUpDown();
			updBlue = new NumericUpDown();
			picColour = new PictureBox();
			Label1 = new Label();
			Label2 = new Label();
			Label3 = new Label();
			((ISupportInitialize)updRed).BeginInit();
			((ISupportInitialize)updGreen).BeginInit();
			((ISupportInitialize)updBlue).BeginInit();
			((ISupportInitialize)picColour).BeginInit();
			SuspendLayout();
			Label1.AutoSize = true;
			Label1.Location = new Point(12, 16);
			Label1.Name = "Label1";
			Label1.Size = new Size(27, 13);
			Label1.TabIndex = 5;
			Label1.Text = "Red";
			Label2.AutoSize = true;
			Label2.Location = new Point(12, 44);
			Label2.Name = "Label2";
			Label2.Size = new Size(36, 13);
			Label2.TabIndex = 6;
			Label2.Text = "Green";
			Label3.AutoSize = true;
			Label3.Location = new Point(12, 72);
			Label3.Name = "Label3";
			Label3.Size = new Size(28, 13);
			Label3.TabIndex = 7;
			Label3.Text = "Blue";
			updRed.Location = new Point(56, 14);
			updRed.Maximum = 255;
			updRed.Name = "updRed";
			updRed.Size = new Size(56, 20);
			updRed.TabIndex = 0;
			updGreen.Location = new Point(56, 42);
			updGreen.Maximum = 255;
			updGreen.Name = "updGreen";
			updGreen.Size = new Size(56, 20);
			updGreen.TabIndex = 1;
			updBlue.Location = new Point(56, 70);
			updBlue.Maximum = 255;
			updBlue.Name = "updBlue";
			updBlue.Size = new Size(56, 20);
			updBlue.TabIndex = 2;
			picColour.BorderStyle = BorderStyle.FixedSingle;
			picColour.Location = new Point(128, 14);
			picColour.Name = "picColour";
			picColour.Size = new Size(76, 76);
			picColour.TabStop = false;
			cmdOK.Location = new Point(50, 106);
			cmdOK.Name = "cmdOK";
			cmdOK.Size = new Size(73, 25);
			cmdOK.TabIndex = 3;
			cmdOK.Text = "OK";
			cmdOK.UseVisualStyleBackColor = true;
			cmdCancel.DialogResult = DialogResult.Cancel;
			cmdCancel.Location = new Point(131, 106);
			cmdCancel.Name = "cmdCancel";
			cmdCancel.Size = new Size(73, 25);
			cmdCancel.TabIndex = 4;
			cmdCancel.Text = "Cancel";
			cmdCancel.UseVisualStyleBackColor = true;
			AcceptButton = cmdOK;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cmdCancel;
			ClientSize = new Size(216, 143);
			Controls.Add(Label1);
			Controls.Add(Label2);
			Controls.Add(Label3);
			Controls.Add(updRed);
			Controls.Add(updGreen);
			Controls.Add(updBlue);
			Controls.Add(picColour);
			Controls.Add(cmdOK);
			Controls.Add(cmdCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmColorPicker";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Colour";
			((ISupportInitialize)updRed).EndInit();
			((ISupportInitialize)updGreen).EndInit();
			((ISupportInitialize)updBlue).EndInit();
			((ISupportInitialize)picColour).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		private void frmColorPicker_Load(object sender, EventArgs e)
		{
			// Each assignment that changes a spinner's value already repaints the preview through
			// ValueChanged.
			updRed.Value = modFunctions.GetRed(Color);
			updGreen.Value = modFunctions.GetGreen(Color);
			updBlue.Value = modFunctions.GetBlue(Color);
			// Setting a spinner to the value it already holds raises no ValueChanged. For black
			// (all 0), the preview would keep its default colour without this call.
			upd_ValueChanged(sender, e);
		}

		private void upd_ValueChanged(object sender, EventArgs e)
		{
			// The spinners stay within 0 to 255, the range FromArgb accepts, and the result is
			// fully opaque.
			picColour.BackColor = System.Drawing.Color.FromArgb((int)updRed.Value, (int)updGreen.Value, (int)updBlue.Value);
		}

		private void cmdCancel_Click(object eventSender, EventArgs eventArgs)
		{
			Close();
		}

		private void cmdOK_Click(object eventSender, EventArgs eventArgs)
		{
			// ToOle puts red in the low byte: red 255, green 128 and blue 0 give 255 + 128 × 256 =
			// 33023.
			Color = ColorTranslator.ToOle(picColour.BackColor);
			Close();
		}
	}
}
