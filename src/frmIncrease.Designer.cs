using System;

namespace LORDETRA
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	internal partial class frmIncrease : System.Windows.Forms.Form
	{

		[System.Diagnostics.DebuggerNonUserCode()]
		public frmIncrease()
		{
			// Load sets the flag that lets the option handlers act, so the CheckedChanged events
			// raised when InitializeComponent sets the All options' Checked are ignored.
			this.Load += new System.EventHandler(frmIncrease_Load);
			InitializeComponent();
		}

		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Assigning a control moves the CheckedChanged handler from the old instance to the new
		/// one, so the handler never runs on a discarded button or twice on the same one. The other
		/// wired controls below follow the same pattern.
		/// </summary>
		public virtual System.Windows.Forms.RadioButton optSingleGroup {
			get { return _optSingleGroup; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				if (_optSingleGroup != null) {
					_optSingleGroup.CheckedChanged -= optSingleGroup_CheckedChanged;
				}
				_optSingleGroup = value;
				if (_optSingleGroup != null) {
					_optSingleGroup.CheckedChanged += optSingleGroup_CheckedChanged;
				}
			}
		}
		private System.Windows.Forms.RadioButton _optSingleGroup;

		public virtual System.Windows.Forms.RadioButton optAllGroups {
			get { return _optAllGroups; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				if (_optAllGroups != null) {
					_optAllGroups.CheckedChanged -= optAllGroups_CheckedChanged;
				}
				_optAllGroups = value;
				if (_optAllGroups != null) {
					_optAllGroups.CheckedChanged += optAllGroups_CheckedChanged;
				}
			}
		}
		private System.Windows.Forms.RadioButton _optAllGroups;
		/// <summary>
		/// Filled with the lettered price groups on load. It starts disabled and is enabled only
		/// while Single Group is checked.
		/// </summary>
		public virtual System.Windows.Forms.ComboBox cboRange {
			get { return _cboRange; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_cboRange = value;
			}
		}
		private System.Windows.Forms.ComboBox _cboRange;

		public virtual System.Windows.Forms.GroupBox fraGroups {
			get { return _fraGroups; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_fraGroups = value;
			}
		}
		private System.Windows.Forms.GroupBox _fraGroups;
		public virtual System.Windows.Forms.RadioButton optSingleType {
			get { return _optSingleType; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				if (_optSingleType != null) {
					_optSingleType.CheckedChanged -= optSingleType_CheckedChanged;
				}
				_optSingleType = value;
				if (_optSingleType != null) {
					_optSingleType.CheckedChanged += optSingleType_CheckedChanged;
				}
			}
		}
		private System.Windows.Forms.RadioButton _optSingleType;

		public virtual System.Windows.Forms.RadioButton optAllTypes {
			get { return _optAllTypes; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				if (_optAllTypes != null) {
					_optAllTypes.CheckedChanged -= optAllTypes_CheckedChanged;
				}
				_optAllTypes = value;
				if (_optAllTypes != null) {
					_optAllTypes.CheckedChanged += optAllTypes_CheckedChanged;
				}
			}
		}
		private System.Windows.Forms.RadioButton _optAllTypes;
		/// <summary>
		/// Filled from the unit list passed to Init. It starts disabled and is enabled only while
		/// Single Category is checked.
		/// </summary>
		public virtual System.Windows.Forms.ComboBox cboUnitType {
			get { return _cboUnitType; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_cboUnitType = value;
			}
		}
		private System.Windows.Forms.ComboBox _cboUnitType;

		public virtual System.Windows.Forms.GroupBox fraTypes {
			get { return _fraTypes; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_fraTypes = value;
			}
		}
		private System.Windows.Forms.GroupBox _fraTypes;
		/// <summary>
		/// This is also the form's AcceptButton, so Enter raises the same Click and runs the same
		/// validation.
		/// </summary>
		public virtual System.Windows.Forms.Button cmdOK {
			get { return _cmdOK; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				if (_cmdOK != null) {
					_cmdOK.Click -= cmdOK_Click;
				}
				_cmdOK = value;
				if (_cmdOK != null) {
					_cmdOK.Click += cmdOK_Click;
				}
			}
		}
		private System.Windows.Forms.Button _cmdOK;
		/// <summary>
		/// This is also the CancelButton, so Escape raises this Click. Its DialogResult of Cancel
		/// closes a modal dialog even without the handler, leaving OK false.
		/// </summary>
		public virtual System.Windows.Forms.Button cmdCancel {
			get { return _cmdCancel; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				if (_cmdCancel != null) {
					_cmdCancel.Click -= cmdCancel_Click;
				}
				_cmdCancel = value;
				if (_cmdCancel != null) {
					_cmdCancel.Click += cmdCancel_Click;
				}
			}
		}
		private System.Windows.Forms.Button _cmdCancel;
		/// <summary>
		/// Keystrokes pass through CheckFloatKey, but pasted text skips that filter, which is why
		/// OK checks the value again.
		/// </summary>
		public virtual System.Windows.Forms.TextBox txtPercent {
			get { return _txtPercent; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				if (_txtPercent != null) {
					_txtPercent.KeyPress -= txtPercent_KeyPress;
				}
				_txtPercent = value;
				if (_txtPercent != null) {
					_txtPercent.KeyPress += txtPercent_KeyPress;
				}
			}
		}
		private System.Windows.Forms.TextBox _txtPercent;
		public virtual System.Windows.Forms.Label Label1 {
			get { return _Label1; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_Label1 = value;
			}
		}
		private System.Windows.Forms.Label _Label1;
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.fraGroups = new System.Windows.Forms.GroupBox();
			this.optSingleGroup = new System.Windows.Forms.RadioButton();
			this.optAllGroups = new System.Windows.Forms.RadioButton();
			this.cboRange = new System.Windows.Forms.ComboBox();
			this.fraTypes = new System.Windows.Forms.GroupBox();
			this.optSingleType = new System.Windows.Forms.RadioButton();
			this.optAllTypes = new System.Windows.Forms.RadioButton();
			this.cboUnitType = new System.Windows.Forms.ComboBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.txtPercent = new System.Windows.Forms.TextBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.fraGroups.SuspendLayout();
			this.fraTypes.SuspendLayout();
			this.SuspendLayout();
			//
			//fraGroups
			//
			this.fraGroups.BackColor = System.Drawing.SystemColors.Control;
			this.fraGroups.Controls.Add(this.optSingleGroup);
			this.fraGroups.Controls.Add(this.optAllGroups);
			this.fraGroups.Controls.Add(this.cboRange);
			this.fraGroups.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.fraGroups.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraGroups.Location = new System.Drawing.Point(188, 15);
			this.fraGroups.Name = "fraGroups";
			this.fraGroups.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraGroups.Size = new System.Drawing.Size(169, 145);
			this.fraGroups.TabIndex = 5;
			this.fraGroups.TabStop = false;
			this.fraGroups.Text = "Apply to Price Groups";
			//
			//optSingleGroup
			//
			this.optSingleGroup.AutoSize = true;
			this.optSingleGroup.BackColor = System.Drawing.SystemColors.Control;
			this.optSingleGroup.Cursor = System.Windows.Forms.Cursors.Default;
			this.optSingleGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.optSingleGroup.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optSingleGroup.Location = new System.Drawing.Point(16, 67);
			this.optSingleGroup.Name = "optSingleGroup";
			this.optSingleGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optSingleGroup.Size = new System.Drawing.Size(86, 17);
			this.optSingleGroup.TabIndex = 7;
			this.optSingleGroup.TabStop = true;
			this.optSingleGroup.Text = "Single Group";
			this.optSingleGroup.UseVisualStyleBackColor = false;
			//
			//optAllGroups
			//
			this.optAllGroups.AutoSize = true;
			this.optAllGroups.BackColor = System.Drawing.SystemColors.Control;
			this.optAllGroups.Checked = true;
			this.optAllGroups.Cursor = System.Windows.Forms.Cursors.Default;
			this.optAllGroups.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.optAllGroups.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optAllGroups.Location = new System.Drawing.Point(16, 31);
			this.optAllGroups.Name = "optAllGroups";
			this.optAllGroups.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optAllGroups.Size = new System.Drawing.Size(76, 17);
			this.optAllGroups.TabIndex = 6;
			this.optAllGroups.TabStop = true;
			this.optAllGroups.Text = "All  Groups";
			this.optAllGroups.UseVisualStyleBackColor = false;
			//
			//cboRange
			//
			this.cboRange.BackColor = System.Drawing.SystemColors.Window;
			this.cboRange.Cursor = System.Windows.Forms.Cursors.Default;
			this.cboRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboRange.Enabled = false;
			this.cboRange.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.cboRange.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboRange.Location = new System.Drawing.Point(16, 102);
			this.cboRange.Name = "cboRange";
			this.cboRange.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cboRange.Size = new System.Drawing.Size(117, 22);
			this.cboRange.TabIndex = 8;
			//
			//fraTypes
			//
			this.fraTypes.BackColor = System.Drawing.SystemColors.Control;
			this.fraTypes.Controls.Add(this.optSingleType);
			this.fraTypes.Controls.Add(this.optAllTypes);
			this.fraTypes.Controls.Add(this.cboUnitType);
			this.fraTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.fraTypes.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraTypes.Location = new System.Drawing.Point(8, 15);
			this.fraTypes.Name = "fraTypes";
			this.fraTypes.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraTypes.Size = new System.Drawing.Size(169, 145);
			this.fraTypes.TabIndex = 1;
			this.fraTypes.TabStop = false;
			this.fraTypes.Text = "Apply to Unit Categories";
			//
			//optSingleType
			//
			this.optSingleType.AutoSize = true;
			this.optSingleType.BackColor = System.Drawing.SystemColors.Control;
			this.optSingleType.Cursor = System.Windows.Forms.Cursors.Default;
			this.optSingleType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.optSingleType.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optSingleType.Location = new System.Drawing.Point(16, 67);
			this.optSingleType.Name = "optSingleType";
			this.optSingleType.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optSingleType.Size = new System.Drawing.Size(99, 17);
			this.optSingleType.TabIndex = 3;
			this.optSingleType.TabStop = true;
			this.optSingleType.Text = "Single Category";
			this.optSingleType.UseVisualStyleBackColor = false;
			//
			//optAllTypes
			//
			this.optAllTypes.AutoSize = true;
			this.optAllTypes.BackColor = System.Drawing.SystemColors.Control;
			this.optAllTypes.Checked = true;
			this.optAllTypes.Cursor = System.Windows.Forms.Cursors.Default;
			this.optAllTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.optAllTypes.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optAllTypes.Location = new System.Drawing.Point(16, 31);
			this.optAllTypes.Name = "optAllTypes";
			this.optAllTypes.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optAllTypes.Size = new System.Drawing.Size(89, 17);
			this.optAllTypes.TabIndex = 2;
			this.optAllTypes.TabStop = true;
			this.optAllTypes.Text = "All Categories";
			this.optAllTypes.UseVisualStyleBackColor = false;
			//
			//cboUnitType
			//
			this.cboUnitType.BackColor = System.Drawing.SystemColors.Window;
			this.cboUnitType.Cursor = System.Windows.Forms.Cursors.Default;
			this.cboUnitType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboUnitType.Enabled = false;
			this.cboUnitType.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.cboUnitType.ForeColor = System.Drawing.Color.Black;
			this.cboUnitType.Location = new System.Drawing.Point(16, 102);
			this.cboUnitType.Name = "cboUnitType";
			this.cboUnitType.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cboUnitType.Size = new System.Drawing.Size(133, 22);
			this.cboUnitType.TabIndex = 4;
			//
			//cmdOK
			//
			this.cmdOK.BackColor = System.Drawing.SystemColors.Control;
			this.cmdOK.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdOK.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.cmdOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdOK.Location = new System.Drawing.Point(204, 219);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdOK.Size = new System.Drawing.Size(73, 25);
			this.cmdOK.TabIndex = 10;
			this.cmdOK.Text = "OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			//
			//cmdCancel
			//
			this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
			this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdCancel.Location = new System.Drawing.Point(284, 219);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdCancel.Size = new System.Drawing.Size(73, 25);
			this.cmdCancel.TabIndex = 11;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			//
			//txtPercent
			//
			this.txtPercent.AcceptsReturn = true;
			this.txtPercent.BackColor = System.Drawing.SystemColors.Window;
			this.txtPercent.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtPercent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.txtPercent.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtPercent.Location = new System.Drawing.Point(161, 182);
			this.txtPercent.MaxLength = 0;
			this.txtPercent.Name = "txtPercent";
			this.txtPercent.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtPercent.Size = new System.Drawing.Size(81, 20);
			this.txtPercent.TabIndex = 0;
			this.txtPercent.Text = "0.0";
			//
			//Label1
			//
			this.Label1.AutoSize = true;
			this.Label1.BackColor = System.Drawing.SystemColors.Control;
			this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label1.Location = new System.Drawing.Point(24, 185);
			this.Label1.Name = "Label1";
			this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label1.Size = new System.Drawing.Size(121, 13);
			this.Label1.TabIndex = 9;
			this.Label1.Text = "Price Increase (Percent)";
			//
			//frmIncrease
			//
			this.AcceptButton = this.cmdOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(368, 256);
			this.Controls.Add(this.fraGroups);
			this.Controls.Add(this.fraTypes);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.txtPercent);
			this.Controls.Add(this.Label1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(222, 249);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmIncrease";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Increase Unit Prices";
			this.fraGroups.ResumeLayout(false);
			this.fraGroups.PerformLayout();
			this.fraTypes.ResumeLayout(false);
			this.fraTypes.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
