/*
 * Provides a small modal prompt for one line of text. The constructor sets the caption and the
 * prompt label, and the static GetValue shows the box with a starting text and copies the result
 * back. The OK click handler copies the text box into Value before the button's DialogResult
 * closes the form.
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
	/// Asks for one line of text. Value holds the text when the dialog is closed with OK, and stays
	/// empty otherwise.
	/// </summary>
	[DesignerGenerated]
	internal class InputBox : Form
	{
		private IContainer components;

		[AccessedThroughProperty("cmdOK")]
		private Button _cmdOK;

		[AccessedThroughProperty("cmdCancel")]
		private Button _cmdCancel;

		[AccessedThroughProperty("txtValue")]
		private TextBox _txtValue;

		[AccessedThroughProperty("lblPrompt")]
		private Label _lblPrompt;

		public string Value = "";

		[DebuggerNonUserCode]
		public InputBox(string Title, string Prompt)
		{
			InitializeComponent();
			Text = Title;
			lblPrompt.Text = Prompt;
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
				// Unhooks the old button before hooking the new one, so cmdOK_Click stays attached
				// once, to whichever button is current.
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
				_cmdCancel = value;
			}
		}

		public virtual TextBox txtValue
		{
			get
			{
				return _txtValue;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtValue = value;
			}
		}

		public virtual Label lblPrompt
		{
			get
			{
				return _lblPrompt;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblPrompt = value;
			}
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			cmdOK = new Button();
			cmdCancel = new Button();
			txtValue = new TextBox();
			lblPrompt = new Label();
			SuspendLayout();
			lblPrompt.Location = new Point(12, 12);
			lblPrompt.Name = "lblPrompt";
			lblPrompt.Size = new Size(276, 13);
			lblPrompt.TabIndex = 3;
			txtValue.Location = new Point(12, 32);
			txtValue.Name = "txtValue";
			txtValue.Size = new Size(276, 20);
			txtValue.TabIndex = 0;
			cmdOK.DialogResult = DialogResult.OK;
			cmdOK.Location = new Point(134, 64);
			cmdOK.Name = "cmdOK";
			cmdOK.Size = new Size(73, 25);
			cmdOK.TabIndex = 1;
			cmdOK.Text = "OK";
			cmdOK.UseVisualStyleBackColor = true;
			cmdCancel.DialogResult = DialogResult.Cancel;
			cmdCancel.Location = new Point(215, 64);
			cmdCancel.Name = "cmdCancel";
			cmdCancel.Size = new Size(73, 25);
			cmdCancel.TabIndex = 2;
			cmdCancel.Text = "Cancel";
			cmdCancel.UseVisualStyleBackColor = true;
			AcceptButton = cmdOK;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cmdCancel;
			ClientSize = new Size(300, 101);
			Controls.Add(lblPrompt);
			Controls.Add(txtValue);
			Controls.Add(cmdOK);
			Controls.Add(cmdCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "InputBox";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Shows the box with Value as its starting text. Value is replaced only on OK.
		/// </summary>
		public static DialogResult GetValue(string Title, string Prompt, ref string Value)
		{
			using (InputBox box = new InputBox(Title, Prompt))
			{
				// This is set after the constructor, which builds the text box. Enter triggers OK
				// through AcceptButton, while Escape or the close box gives Cancel and leaves the
				// caller's string as it was.
				box.txtValue.Text = Value;
				DialogResult result = box.ShowDialog();
				if (result == DialogResult.OK)
					Value = box.Value;
				return result;
			}
		}

		private void cmdOK_Click(object eventSender, EventArgs eventArgs)
		{
			// The button's DialogResult closes the form after this.
			Value = txtValue.Text;
		}
	}
}
