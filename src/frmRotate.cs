/*
 * Shows a small fixed dialog that takes a rotation in degrees and applies it to the current
 * selection, then redraws the 2D view. The constructor hooks the Load and Shown events and builds
 * the controls through property setters, which also attach the Click and KeyPress handlers.
 * Keystrokes in the box pass through modInput.CheckIntKey. Pressing Rotate or Enter runs
 * modInput.CheckNum on the box with limits -360 and 360, then rotates and regenerates. Close or
 * Escape shuts the dialog.
 */
namespace LORDETRA
{
	/// <summary>The VR rotate form.</summary>
	[Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
	internal partial class frmRotate : System.Windows.Forms.Form
	{
		/// <summary>Free components.</summary>
		private System.ComponentModel.IContainer components;

		/// <summary>Backing field for the close button.</summary>
		[System.Runtime.CompilerServices.AccessedThroughProperty("cmdClose")]
		private System.Windows.Forms.Button _cmdClose;

		/// <summary>Backing field for the confirm button.</summary>
		[System.Runtime.CompilerServices.AccessedThroughProperty("cmdRotate")]
		private System.Windows.Forms.Button _cmdRotate;

		/// <summary>Backing field for the rotation amount box.</summary>
		[System.Runtime.CompilerServices.AccessedThroughProperty("txtRot")]
		private System.Windows.Forms.TextBox _txtRot;

		/// <summary>Backing field for the "Degrees" label.</summary>
		[System.Runtime.CompilerServices.AccessedThroughProperty("Label2")]
		private System.Windows.Forms.Label _Label2;

		/// <summary>Backing field for the "Rotate by:" label.</summary>
		[System.Runtime.CompilerServices.AccessedThroughProperty("Label3")]
		private System.Windows.Forms.Label _Label3;

		[System.Diagnostics.DebuggerNonUserCode]
		public frmRotate()
			: base()
		{
			// Attached before InitializeComponent, but they only fire once the form is shown, so
			// the controls already exist when the handlers run.
			this.Shown += new System.EventHandler(this.frmRotate_Shown);
			this.Load += new System.EventHandler(this.frmRotate_Load);
			// Controls are assigned through the properties below rather than the fields, so each
			// setter wires its event handler here.
			this.InitializeComponent();
		}

		/// <summary>Overridden Dispose method that gets called when the form gets disposed.</summary>
		/// <param name="Disposing">If the form is being disposed of.</param>
		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			// Nothing shown assigns components, so it may be null and is disposed only when set.
			if (Disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(Disposing);
		}

		/// <summary>The close button.</summary>
		public virtual System.Windows.Forms.Button cmdClose
		{
			get { return this._cmdClose; }
			[System.Runtime.CompilerServices.MethodImpl(
				System.Runtime.CompilerServices.MethodImplOptions.Synchronized
			)]
			set
			{
				// Unhook the old control before storing the new one, so swapping a control neither
				// leaves a stale handler nor subscribes twice; the Synchronized setter holds the
				// instance lock while this runs.
				if (this._cmdClose != null)
				{
					this._cmdClose.Click -= new System.EventHandler(this.cmdClose_Click);
				}
				this._cmdClose = value;
				if (this._cmdClose != null)
				{
					this._cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
				}
			}
		}

		/// <summary>The confirm button.</summary>
		public virtual System.Windows.Forms.Button cmdRotate
		{
			get { return this._cmdRotate; }
			[System.Runtime.CompilerServices.MethodImpl(
				System.Runtime.CompilerServices.MethodImplOptions.Synchronized
			)]
			set
			{
				// Same unhook-then-hook pattern as cmdClose, for the Click that runs the rotation.
				if (this._cmdRotate != null)
				{
					this._cmdRotate.Click -= new System.EventHandler(this.cmdRotate_Click);
				}
				this._cmdRotate = value;
				if (this._cmdRotate != null)
				{
					this._cmdRotate.Click += new System.EventHandler(this.cmdRotate_Click);
				}
			}
		}

		/// <summary>The rotation amount box.</summary>
		public virtual System.Windows.Forms.TextBox txtRot
		{
			get { return this._txtRot; }
			[System.Runtime.CompilerServices.MethodImpl(
				System.Runtime.CompilerServices.MethodImplOptions.Synchronized
			)]
			set
			{
				// Same pattern, for the KeyPress filter on the amount box.
				if (this._txtRot != null)
				{
					this._txtRot.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(
						this.txtRot_KeyPress
					);
				}
				this._txtRot = value;
				if (this._txtRot != null)
				{
					this._txtRot.KeyPress += new System.Windows.Forms.KeyPressEventHandler(
						this.txtRot_KeyPress
					);
				}
			}
		}

		/// <summary>The "Degrees" label.</summary>
		public virtual System.Windows.Forms.Label Label2
		{
			get { return this._Label2; }
			[System.Runtime.CompilerServices.MethodImpl(
				System.Runtime.CompilerServices.MethodImplOptions.Synchronized
			)]
			set { this._Label2 = value; }
		}

		/// <summary>The "Rotate by:" label.</summary>
		public virtual System.Windows.Forms.Label Label3
		{
			get { return this._Label3; }
			[System.Runtime.CompilerServices.MethodImpl(
				System.Runtime.CompilerServices.MethodImplOptions.Synchronized
			)]
			set { this._Label3 = value; }
		}

		/// <summary>
		/// Sets the box's starting value to "90", makes cmdRotate the AcceptButton and cmdClose the
		/// CancelButton, and sets StartPosition to Manual so the Location given here is used.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.cmdClose = new System.Windows.Forms.Button();
			this.cmdRotate = new System.Windows.Forms.Button();
			this.txtRot = new System.Windows.Forms.TextBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.Label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			//cmdClose
			//
			this.cmdClose.BackColor = System.Drawing.SystemColors.Control;
			this.cmdClose.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdClose.Location = new System.Drawing.Point(93, 72);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdClose.Size = new System.Drawing.Size(73, 25);
			this.cmdClose.TabIndex = 3;
			this.cmdClose.Text = "Close";
			this.cmdClose.UseVisualStyleBackColor = true;
			//
			//cmdRotate
			//
			this.cmdRotate.BackColor = System.Drawing.SystemColors.Control;
			this.cmdRotate.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdRotate.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdRotate.Location = new System.Drawing.Point(13, 72);
			this.cmdRotate.Name = "cmdRotate";
			this.cmdRotate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdRotate.Size = new System.Drawing.Size(73, 25);
			this.cmdRotate.TabIndex = 2;
			this.cmdRotate.Text = "Rotate";
			this.cmdRotate.UseVisualStyleBackColor = true;
			//
			//txtRot
			//
			this.txtRot.AcceptsReturn = true;
			this.txtRot.BackColor = System.Drawing.SystemColors.Window;
			this.txtRot.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtRot.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtRot.Location = new System.Drawing.Point(72, 22);
			this.txtRot.MaxLength = 0;
			this.txtRot.Name = "txtRot";
			this.txtRot.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtRot.Size = new System.Drawing.Size(49, 20);
			this.txtRot.TabIndex = 1;
			this.txtRot.Text = "90";
			//
			//Label2
			//
			this.Label2.AutoSize = true;
			this.Label2.BackColor = System.Drawing.Color.Transparent;
			this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label2.Location = new System.Drawing.Point(128, 26);
			this.Label2.Name = "Label2";
			this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label2.Size = new System.Drawing.Size(47, 13);
			this.Label2.TabIndex = 4;
			this.Label2.Text = "Degrees";
			//
			//Label3
			//
			this.Label3.AutoSize = true;
			this.Label3.BackColor = System.Drawing.Color.Transparent;
			this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label3.Location = new System.Drawing.Point(12, 26);
			this.Label3.Name = "Label3";
			this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label3.Size = new System.Drawing.Size(56, 13);
			this.Label3.TabIndex = 0;
			this.Label3.Text = "Rotate by:";
			//
			//frmRotate
			//
			this.AcceptButton = this.cmdRotate;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(184, 108);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.cmdRotate);
			this.Controls.Add(this.txtRot);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.Label3);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(16, 129);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRotate";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Rotate";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void cmdClose_Click(object Sender, System.EventArgs e)
		{
			// Escape also reaches this button through CancelButton and its Cancel DialogResult.
			this.Close();
		}

		private void cmdRotate_Click(object Sender, System.EventArgs e)
		{
			// A true result from CheckNum ends the handler, with no rotation and no redraw.
			if (modInput.CheckNum(this.txtRot, -360, 360, "Rotation"))
			{
				return;
			}
			this.Rotate();
			// Regenerate after rotating so the view shows the new positions.
			modMain.Draw2D.Regen();
		}

		/// <summary>Rotates the selection by the degrees in the box, about its centre.</summary>
		private void Rotate()
		{
			// Val reads the leading numeric part of the text, so "45" gives 45f and text with no
			// leading number gives 0.
			modMain.Selection.Rotate((float)Microsoft.VisualBasic.Conversion.Val(this.txtRot.Text));
		}

		private void frmRotate_Load(object ByValSender, System.EventArgs e)
		{
			// Runs on Load, before the dialog first appears.
			modFunctions.CornerForm(this);
		}

		private void txtRot_KeyPress(object Sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Setting Handled to CheckIntKey's result discards the key whenever that result is
			// true.
			e.Handled = modInput.CheckIntKey(e.KeyChar, true);
		}

		private void frmRotate_Shown(object sender, System.EventArgs e)
		{
			// Runs on Shown, once the dialog is visible, and applies modFunctions.Highlight to the
			// amount box.
			modFunctions.Highlight(this.txtRot);
		}
	}
}
