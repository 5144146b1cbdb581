/*
 * Modal dialog that edits four customer text fields held on a CRoom. The room comes in through the
 * constructor, Load copies its name, address, phone and notes into the boxes, and only cmdOK_Click
 * copies the box contents back and sets OK. Cancel, Esc or closing the window leave the room as it
 * was with OK false, so the caller checks OK once the dialog has closed.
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
	/// Edits the customer details of a room: name, address, phone and notes. They are written back
	/// to the room only on OK.
	/// </summary>
	[DesignerGenerated]
	internal class frmCustomer : Form
	{
		private IContainer components;

		[AccessedThroughProperty("cmdOK")]
		private Button _cmdOK;

		[AccessedThroughProperty("cmdCancel")]
		private Button _cmdCancel;

		[AccessedThroughProperty("txtName")]
		private TextBox _txtName;

		[AccessedThroughProperty("txtAddress")]
		private TextBox _txtAddress;

		[AccessedThroughProperty("txtPhone")]
		private TextBox _txtPhone;

		[AccessedThroughProperty("txtNotes")]
		private TextBox _txtNotes;

		[AccessedThroughProperty("Label1")]
		private Label _Label1;

		[AccessedThroughProperty("Label2")]
		private Label _Label2;

		[AccessedThroughProperty("Label3")]
		private Label _Label3;

		[AccessedThroughProperty("Label4")]
		private Label _Label4;

		/// <summary>
		/// Set only by the constructor that takes a room; Load and cmdOK_Click both dereference it,
		/// so the form has to be built with a room.
		/// </summary>
		private CRoom mRoom;

		/// <summary>
		/// False until OK is clicked; the caller reads it after the dialog closes to know whether
		/// the room was updated.
		/// </summary>
		public bool OK = false;

		[DebuggerNonUserCode]
		public frmCustomer()
		{
			Load += new EventHandler(frmCustomer_Load);
			InitializeComponent();
		}

		public frmCustomer(CRoom rm)
		{
			// Load is hooked before InitializeComponent, but it only fires when the form is first
			// shown, and by then mRoom has been set.
			Load += new EventHandler(frmCustomer_Load);
			InitializeComponent();

			// The details are read from and written to this room.
			mRoom = rm;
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
				// The handler is taken off the old button before it goes on the new one, so
				// replacing the button never leaves two Click subscriptions.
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

		public virtual TextBox txtName
		{
			get
			{
				return _txtName;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtName = value;
			}
		}

		public virtual TextBox txtAddress
		{
			get
			{
				return _txtAddress;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtAddress = value;
			}
		}

		public virtual TextBox txtPhone
		{
			get
			{
				return _txtPhone;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtPhone = value;
			}
		}

		public virtual TextBox txtNotes
		{
			get
			{
				return _txtNotes;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtNotes = value;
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

		/// <summary>
		/// The text boxes take tab order 0 to 3 and the buttons 4 and 5, so Tab runs through the
		/// fields first; AcceptsReturn makes Enter add a line break in address and notes, and Esc
		/// clicks cmdCancel because it is the CancelButton.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			cmdOK = new Button();
			cmdCancel = new Button();
			txtName = new TextBox();
			txtAddress = new TextBox();
			txtPhone = new TextBox();
			txtNotes = new TextBox();
			Label1 = new Label();
			Label2 = new Label();
			Label3 = new Label();
			Label4 = new Label();
			SuspendLayout();
			Label1.AutoSize = true;
			Label1.Location = new Point(12, 15);
			Label1.Name = "Label1";
			Label1.Size = new Size(35, 13);
			Label1.TabIndex = 6;
			Label1.Text = "Name";
			txtName.Location = new Point(72, 12);
			txtName.Name = "txtName";
			txtName.Size = new Size(280, 20);
			txtName.TabIndex = 0;
			Label2.AutoSize = true;
			Label2.Location = new Point(12, 41);
			Label2.Name = "Label2";
			Label2.Size = new Size(45, 13);
			Label2.TabIndex = 7;
			Label2.Text = "Address";
			txtAddress.AcceptsReturn = true;
			txtAddress.Location = new Point(72, 38);
			txtAddress.Multiline = true;
			txtAddress.Name = "txtAddress";
			txtAddress.Size = new Size(280, 72);
			txtAddress.TabIndex = 1;
			Label3.AutoSize = true;
			Label3.Location = new Point(12, 119);
			Label3.Name = "Label3";
			Label3.Size = new Size(38, 13);
			Label3.TabIndex = 8;
			Label3.Text = "Phone";
			txtPhone.Location = new Point(72, 116);
			txtPhone.Name = "txtPhone";
			txtPhone.Size = new Size(160, 20);
			txtPhone.TabIndex = 2;
			Label4.AutoSize = true;
			Label4.Location = new Point(12, 145);
			Label4.Name = "Label4";
			Label4.Size = new Size(35, 13);
			Label4.TabIndex = 9;
			Label4.Text = "Notes";
			txtNotes.AcceptsReturn = true;
			txtNotes.Location = new Point(72, 142);
			txtNotes.Multiline = true;
			txtNotes.Name = "txtNotes";
			txtNotes.ScrollBars = ScrollBars.Vertical;
			txtNotes.Size = new Size(280, 88);
			txtNotes.TabIndex = 3;
			cmdOK.Location = new Point(198, 242);
			cmdOK.Name = "cmdOK";
			cmdOK.Size = new Size(73, 25);
			cmdOK.TabIndex = 4;
			cmdOK.Text = "OK";
			cmdOK.UseVisualStyleBackColor = true;
			cmdCancel.DialogResult = DialogResult.Cancel;
			cmdCancel.Location = new Point(279, 242);
			cmdCancel.Name = "cmdCancel";
			cmdCancel.Size = new Size(73, 25);
			cmdCancel.TabIndex = 5;
			cmdCancel.Text = "Cancel";
			cmdCancel.UseVisualStyleBackColor = true;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cmdCancel;
			ClientSize = new Size(364, 279);
			Controls.Add(Label1);
			Controls.Add(txtName);
			Controls.Add(Label2);
			Controls.Add(txtAddress);
			Controls.Add(Label3);
			Controls.Add(txtPhone);
			Controls.Add(Label4);
			Controls.Add(txtNotes);
			Controls.Add(cmdOK);
			Controls.Add(cmdCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmCustomer";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Customer Details";
			ResumeLayout(false);
			PerformLayout();
		}

		private void frmCustomer_Load(object sender, EventArgs e)
		{
			txtName.Text = mRoom.CustomerName;
			txtAddress.Text = mRoom.CustomerAddress;
			txtPhone.Text = mRoom.CustomerPhone;
			txtNotes.Text = mRoom.CustomerNotes;
		}

		private void cmdCancel_Click(object eventSender, EventArgs eventArgs)
		{
			// Only closes the form, so the typed text is dropped, the room keeps its old details
			// and OK stays false.
			Close();
		}

		private void cmdOK_Click(object eventSender, EventArgs eventArgs)
		{
			// Each box's text is copied exactly as typed, so an empty box clears that detail on
			// the room.
			mRoom.CustomerName = txtName.Text;
			mRoom.CustomerAddress = txtAddress.Text;
			mRoom.CustomerPhone = txtPhone.Text;
			mRoom.CustomerNotes = txtNotes.Text;
			// Set only after all four fields are written, so OK true means the room holds the new
			// details.
			OK = true;
			Close();
		}
	}
}
