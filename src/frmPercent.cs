/*
 * Modal dialog that asks for one percentage and hands it back through public fields. The box
 * starts at "0.0", keystrokes are filtered as they are typed, and cmdOK_Click checks the whole
 * entry before converting it with Conversion.Val into Percent and setting OK. Cancel or Esc close
 * the dialog with OK false and Percent left at 0.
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
	/// Asks for the percentage by which the extras' prices are raised. The caller reads Percent
	/// only when OK is true.
	/// </summary>
	[DesignerGenerated]
	internal class frmPercent : Form
	{
		private IContainer components;

		[AccessedThroughProperty("cmdOK")]
		private Button _cmdOK;

		[AccessedThroughProperty("cmdCancel")]
		private Button _cmdCancel;

		[AccessedThroughProperty("txtPercent")]
		private TextBox _txtPercent;

		[AccessedThroughProperty("Label1")]
		private Label _Label1;

		public bool OK = false;
		/// <summary>
		/// Set only on an accepted OK; for example, the entry "12.5" gives 12.5f, and pressing OK
		/// without typing gives 0.
		/// </summary>
		public float Percent = 0;

		[DebuggerNonUserCode]
		public frmPercent()
		{
			Shown += new EventHandler(frmPercent_Shown);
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

		public virtual TextBox txtPercent
		{
			get
			{
				return _txtPercent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_txtPercent != null)
				{
					_txtPercent.KeyPress -= new KeyPressEventHandler(txtPercent_KeyPress);
				}
				_txtPercent = value;
				if (_txtPercent != null)
				{
					_txtPercent.KeyPress += new KeyPressEventHandler(txtPercent_KeyPress);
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

		/// <summary>
		/// AcceptButton sends Enter to cmdOK_Click, which runs the range check, and CancelButton
		/// sends Esc to cmdCancel_Click.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			cmdOK = new Button();
			cmdCancel = new Button();
			txtPercent = new TextBox();
			Label1 = new Label();
			SuspendLayout();
			Label1.AutoSize = true;
			Label1.Location = new Point(12, 18);
			Label1.Name = "Label1";
			Label1.Size = new Size(121, 13);
			Label1.TabIndex = 3;
			Label1.Text = "Price Increase (Percent)";
			txtPercent.Location = new Point(146, 15);
			txtPercent.Name = "txtPercent";
			txtPercent.Size = new Size(81, 20);
			txtPercent.TabIndex = 0;
			txtPercent.Text = "0.0";
			cmdOK.Location = new Point(73, 52);
			cmdOK.Name = "cmdOK";
			cmdOK.Size = new Size(73, 25);
			cmdOK.TabIndex = 1;
			cmdOK.Text = "OK";
			cmdOK.UseVisualStyleBackColor = true;
			cmdCancel.DialogResult = DialogResult.Cancel;
			cmdCancel.Location = new Point(154, 52);
			cmdCancel.Name = "cmdCancel";
			cmdCancel.Size = new Size(73, 25);
			cmdCancel.TabIndex = 2;
			cmdCancel.Text = "Cancel";
			cmdCancel.UseVisualStyleBackColor = true;
			AcceptButton = cmdOK;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cmdCancel;
			ClientSize = new Size(240, 89);
			Controls.Add(Label1);
			Controls.Add(txtPercent);
			Controls.Add(cmdOK);
			Controls.Add(cmdCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmPercent";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Increase Prices";
			ResumeLayout(false);
			PerformLayout();
		}

		private void cmdCancel_Click(object eventSender, EventArgs eventArgs)
		{
			Close();
		}

		private void cmdOK_Click(object eventSender, EventArgs eventArgs)
		{
			// The same limits as frmIncrease; a rejected entry keeps the dialog open.
			if (modInput.CheckNum(txtPercent, -100, 1000, "Price Increase"))
				return;

			// Val reads the leading number of the text with '.' as the decimal point, and the
			// double it returns is narrowed to float.
			Percent = Convert.ToSingle(Conversion.Val(txtPercent.Text));
			OK = true;
			Close();
		}

		private void frmPercent_Shown(object sender, EventArgs e)
		{
			// Runs on Shown, once the dialog is on screen and the box already holds its starting
			// "0.0".
			modFunctions.Highlight(txtPercent);
		}

		private void txtPercent_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Setting Handled to true stops the key from reaching the box, so CheckFloatKey
			// returns true for each character it refuses.
			e.Handled = modInput.CheckFloatKey(e.KeyChar, true);
		}
	}
}
