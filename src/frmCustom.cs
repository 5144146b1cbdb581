/*
 * Dialog for editing two lists held in modMain, UnitList and LightList, one unit type at a time.
 * On load both lists get BeginEdit, and SwitchList points currentList at one of them when the
 * list-type combo changes; the unit-type combo then rebuilds lstUnits from currentList. The button
 * handlers change records in currentList through the record number (RecNo) carried by each
 * TListItem, then rebuild or patch lstUnits and set mfDirty. Save calls Save on both lists and
 * sets mfSaved before closing. Any other close path calls CancelEdit on both lists, asking first
 * when mfDirty is set. SetButtons enables the controls from the current selection, list and unit
 * type.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
namespace LORDETRA
{
	[Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	internal class frmCustom : System.Windows.Forms.Form
	{
		
		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			// Disposing is true only for an explicit Dispose call, and only then is the component
			// container released; the base form is disposed in either case.
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		
		[System.Runtime.CompilerServices.AccessedThroughProperty("chkAsk")]
		private System.Windows.Forms.CheckBox _chkAsk;
		[System.Runtime.CompilerServices.AccessedThroughProperty("cmdHeight")]
		private System.Windows.Forms.Button _cmdHeight;
		[System.Runtime.CompilerServices.AccessedThroughProperty("cmdDepth")]
		private System.Windows.Forms.Button _cmdDepth;
		[System.Runtime.CompilerServices.AccessedThroughProperty("lstUnits")]
		private System.Windows.Forms.ListBox _lstUnits;
		[System.Runtime.CompilerServices.AccessedThroughProperty("cmdAdd")]
		private System.Windows.Forms.Button _cmdAdd;
		[System.Runtime.CompilerServices.AccessedThroughProperty("cmdRemove")]
		private System.Windows.Forms.Button _cmdRemove;
		[System.Runtime.CompilerServices.AccessedThroughProperty("cmdEdit")]
		private System.Windows.Forms.Button _cmdEdit;
		[System.Runtime.CompilerServices.AccessedThroughProperty("cmdUp")]
		private System.Windows.Forms.Button _cmdUp;
		[System.Runtime.CompilerServices.AccessedThroughProperty("cmdDown")]
		private System.Windows.Forms.Button _cmdDown;
		[System.Runtime.CompilerServices.AccessedThroughProperty("cmdSave")]
		private System.Windows.Forms.Button _cmdSave;
		[System.Runtime.CompilerServices.AccessedThroughProperty("cmdRestore")]
		private System.Windows.Forms.Button _cmdRestore;
		[System.Runtime.CompilerServices.AccessedThroughProperty("cmdCancel")]
		private System.Windows.Forms.Button _cmdCancel;
		[System.Runtime.CompilerServices.AccessedThroughProperty("cboListType")]
		private System.Windows.Forms.ComboBox _cboListType;
		[System.Runtime.CompilerServices.AccessedThroughProperty("cboUnitType")]
		private System.Windows.Forms.ComboBox _cboUnitType;
		[System.Runtime.CompilerServices.AccessedThroughProperty("Frame1")]
		private System.Windows.Forms.GroupBox _Frame1;
		
		/// <summary>
		/// Set after each successful change to a list; FormClosing uses it to decide whether to ask
		/// before discarding.
		/// </summary>
		private bool mfDirty;
		/// <summary>
		/// Set only by cmdSave_Click just before Close, so FormClosing skips both the prompt and
		/// CancelEdit.
		/// </summary>
		private bool mfSaved;
		/// <summary>
		/// Either modMain.UnitList or modMain.LightList, chosen in SwitchList; every unit operation
		/// in this form goes through it.
		/// </summary>
		private CUnitList currentList;
		
		/// <summary>
		/// No handler is wired for chkAsk; cmdRemove_Click reads Checked directly.
		/// </summary>
		public virtual System.Windows.Forms.CheckBox chkAsk
		{
			get
			{
				return _chkAsk;
			}
			[System.Diagnostics.DebuggerNonUserCode()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_chkAsk = value;
			}
		}
		/// <summary>
		/// Setting a control rewires its handler: the old control is detached first so a replaced
		/// control stops calling back, and the new one is attached once. InitializeComponent's
		/// assignments go through these setters, which is how the handlers get connected.
		/// </summary>
		public virtual System.Windows.Forms.Button cmdHeight
		{
			get
			{
				return _cmdHeight;
			}
			[System.Diagnostics.DebuggerNonUserCode()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdHeight != null)
				{
					_cmdHeight.Click -= cmdHeight_Click;
				}
				_cmdHeight = value;
				if (_cmdHeight != null)
				{
					_cmdHeight.Click += cmdHeight_Click;
				}
			}
		}
		public virtual System.Windows.Forms.Button cmdDepth
		{
			get
			{
				return _cmdDepth;
			}
			[System.Diagnostics.DebuggerNonUserCode()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdDepth != null)
				{
					_cmdDepth.Click -= cmdDepth_Click;
				}
				_cmdDepth = value;
				if (_cmdDepth != null)
				{
					_cmdDepth.Click += cmdDepth_Click;
				}
			}
		}
		public virtual System.Windows.Forms.ListBox lstUnits
		{
			get
			{
				return _lstUnits;
			}
			[System.Diagnostics.DebuggerNonUserCode()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				// lstUnits carries two handlers, so both are moved together when the control is
				// replaced.
				if (_lstUnits != null)
				{
					_lstUnits.DoubleClick -= lstUnits_DoubleClick;
					_lstUnits.SelectedIndexChanged -= lstUnits_SelectedIndexChanged;
				}
				_lstUnits = value;
				if (_lstUnits != null)
				{
					_lstUnits.DoubleClick += lstUnits_DoubleClick;
					_lstUnits.SelectedIndexChanged += lstUnits_SelectedIndexChanged;
				}
			}
		}
		public virtual System.Windows.Forms.Button cmdAdd
		{
			get
			{
				return _cmdAdd;
			}
			[System.Diagnostics.DebuggerNonUserCode()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdAdd != null)
				{
					_cmdAdd.Click -= cmdAdd_Click;
				}
				_cmdAdd = value;
				if (_cmdAdd != null)
				{
					_cmdAdd.Click += cmdAdd_Click;
				}
			}
		}
		public virtual System.Windows.Forms.Button cmdRemove
		{
			get
			{
				return _cmdRemove;
			}
			[System.Diagnostics.DebuggerNonUserCode()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdRemove != null)
				{
					_cmdRemove.Click -= cmdRemove_Click;
				}
				_cmdRemove = value;
				if (_cmdRemove != null)
				{
					_cmdRemove.Click += cmdRemove_Click;
				}
			}
		}
		public virtual System.Windows.Forms.Button cmdEdit
		{
			get
			{
				return _cmdEdit;
			}
			[System.Diagnostics.DebuggerNonUserCode()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdEdit != null)
				{
					_cmdEdit.Click -= cmdEdit_Click;
				}
				_cmdEdit = value;
				if (_cmdEdit != null)
				{
					_cmdEdit.Click += cmdEdit_Click;
				}
			}
		}
		public virtual System.Windows.Forms.Button cmdUp
		{
			get
			{
				return _cmdUp;
			}
			[System.Diagnostics.DebuggerNonUserCode()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdUp != null)
				{
					_cmdUp.Click -= cmdUp_Click;
				}
				_cmdUp = value;
				if (_cmdUp != null)
				{
					_cmdUp.Click += cmdUp_Click;
				}
			}
		}
		public virtual System.Windows.Forms.Button cmdDown
		{
			get
			{
				return _cmdDown;
			}
			[System.Diagnostics.DebuggerNonUserCode()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdDown != null)
				{
					_cmdDown.Click -= cmdDown_Click;
				}
				_cmdDown = value;
				if (_cmdDown != null)
				{
					_cmdDown.Click += cmdDown_Click;
				}
			}
		}
		public virtual System.Windows.Forms.Button cmdSave
		{
			get
			{
				return _cmdSave;
			}
			[System.Diagnostics.DebuggerNonUserCode()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdSave != null)
				{
					_cmdSave.Click -= cmdSave_Click;
				}
				_cmdSave = value;
				if (_cmdSave != null)
				{
					_cmdSave.Click += cmdSave_Click;
				}
			}
		}
		public virtual System.Windows.Forms.Button cmdRestore
		{
			get
			{
				return _cmdRestore;
			}
			[System.Diagnostics.DebuggerNonUserCode()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdRestore != null)
				{
					_cmdRestore.Click -= cmdRestore_Click;
				}
				_cmdRestore = value;
				if (_cmdRestore != null)
				{
					_cmdRestore.Click += cmdRestore_Click;
				}
			}
		}
		public virtual System.Windows.Forms.Button cmdCancel
		{
			get
			{
				return _cmdCancel;
			}
			[System.Diagnostics.DebuggerNonUserCode()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdCancel != null)
				{
					_cmdCancel.Click -= cmdCancel_Click;
				}
				_cmdCancel = value;
				if (_cmdCancel != null)
				{
					_cmdCancel.Click += cmdCancel_Click;
				}
			}
		}
		public virtual System.Windows.Forms.ComboBox cboListType
		{
			get
			{
				return _cboListType;
			}
			[System.Diagnostics.DebuggerNonUserCode()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_cboListType != null)
				{
					_cboListType.SelectedIndexChanged -= cboListType_SelectedIndexChanged;
				}
				_cboListType = value;
				if (_cboListType != null)
				{
					_cboListType.SelectedIndexChanged += cboListType_SelectedIndexChanged;
				}
			}
		}
		public virtual System.Windows.Forms.ComboBox cboUnitType
		{
			get
			{
				return _cboUnitType;
			}
			[System.Diagnostics.DebuggerNonUserCode()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_cboUnitType != null)
				{
					_cboUnitType.SelectedIndexChanged -= cboUnitType_SelectedIndexChanged;
				}
				_cboUnitType = value;
				if (_cboUnitType != null)
				{
					_cboUnitType.SelectedIndexChanged += cboUnitType_SelectedIndexChanged;
				}
			}
		}
		public virtual System.Windows.Forms.GroupBox Frame1
		{
			get
			{
				return _Frame1;
			}
			[System.Diagnostics.DebuggerNonUserCode()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Frame1 = value;
			}
		}
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.chkAsk = new System.Windows.Forms.CheckBox();
			this.cmdHeight = new System.Windows.Forms.Button();
			this.cmdDepth = new System.Windows.Forms.Button();
			this.lstUnits = new System.Windows.Forms.ListBox();
			this.cmdAdd = new System.Windows.Forms.Button();
			this.cmdRemove = new System.Windows.Forms.Button();
			this.cmdEdit = new System.Windows.Forms.Button();
			this.cmdUp = new System.Windows.Forms.Button();
			this.cmdDown = new System.Windows.Forms.Button();
			this.cmdSave = new System.Windows.Forms.Button();
			this.cmdRestore = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cboListType = new System.Windows.Forms.ComboBox();
			this.cboUnitType = new System.Windows.Forms.ComboBox();
			this.Frame1 = new System.Windows.Forms.GroupBox();
			this.Frame1.SuspendLayout();
			this.SuspendLayout();
			//
			//chkAsk
			//
			this.chkAsk.BackColor = System.Drawing.SystemColors.Control;
			this.chkAsk.Checked = true;
			this.chkAsk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAsk.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkAsk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.chkAsk.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkAsk.Location = new System.Drawing.Point(288, 257);
			this.chkAsk.Name = "chkAsk";
			this.chkAsk.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkAsk.Size = new System.Drawing.Size(195, 17);
			this.chkAsk.TabIndex = 9;
			this.chkAsk.Text = "Ask for confirmation with Remove";
			this.chkAsk.UseVisualStyleBackColor = false;
			//
			//cmdHeight
			//
			this.cmdHeight.BackColor = System.Drawing.SystemColors.Control;
			this.cmdHeight.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdHeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cmdHeight.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdHeight.Location = new System.Drawing.Point(127, 254);
			this.cmdHeight.Name = "cmdHeight";
			this.cmdHeight.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdHeight.Size = new System.Drawing.Size(109, 25);
			this.cmdHeight.TabIndex = 8;
			this.cmdHeight.Text = "Change All &Heights";
			this.cmdHeight.UseVisualStyleBackColor = true;
			//
			//cmdDepth
			//
			this.cmdDepth.BackColor = System.Drawing.SystemColors.Control;
			this.cmdDepth.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdDepth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cmdDepth.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdDepth.Location = new System.Drawing.Point(12, 254);
			this.cmdDepth.Name = "cmdDepth";
			this.cmdDepth.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdDepth.Size = new System.Drawing.Size(109, 25);
			this.cmdDepth.TabIndex = 7;
			this.cmdDepth.Text = "&Change All Depths";
			this.cmdDepth.UseVisualStyleBackColor = true;
			//
			//lstUnits
			//
			this.lstUnits.BackColor = System.Drawing.SystemColors.Window;
			this.lstUnits.Cursor = System.Windows.Forms.Cursors.Default;
			this.lstUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.lstUnits.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstUnits.Items.AddRange(new object[] { "lstUnits" });
			this.lstUnits.Location = new System.Drawing.Point(20, 52);
			this.lstUnits.Name = "lstUnits";
			this.lstUnits.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lstUnits.Size = new System.Drawing.Size(410, 225);
			this.lstUnits.TabIndex = 1;
			//
			//cmdAdd
			//
			this.cmdAdd.BackColor = System.Drawing.SystemColors.Control;
			this.cmdAdd.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cmdAdd.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdAdd.Location = new System.Drawing.Point(432, 19);
			this.cmdAdd.Name = "cmdAdd";
			this.cmdAdd.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdAdd.Size = new System.Drawing.Size(73, 25);
			this.cmdAdd.TabIndex = 2;
			this.cmdAdd.Text = "&Add...";
			this.cmdAdd.UseVisualStyleBackColor = true;
			//
			//cmdRemove
			//
			this.cmdRemove.BackColor = System.Drawing.SystemColors.Control;
			this.cmdRemove.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cmdRemove.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdRemove.Location = new System.Drawing.Point(432, 52);
			this.cmdRemove.Name = "cmdRemove";
			this.cmdRemove.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdRemove.Size = new System.Drawing.Size(73, 25);
			this.cmdRemove.TabIndex = 3;
			this.cmdRemove.Text = "&Remove";
			this.cmdRemove.UseVisualStyleBackColor = true;
			//
			//cmdEdit
			//
			this.cmdEdit.BackColor = System.Drawing.SystemColors.Control;
			this.cmdEdit.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cmdEdit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdEdit.Location = new System.Drawing.Point(432, 85);
			this.cmdEdit.Name = "cmdEdit";
			this.cmdEdit.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdEdit.Size = new System.Drawing.Size(73, 25);
			this.cmdEdit.TabIndex = 4;
			this.cmdEdit.Text = "&Edit...";
			this.cmdEdit.UseVisualStyleBackColor = true;
			//
			//cmdUp
			//
			this.cmdUp.BackColor = System.Drawing.SystemColors.Control;
			this.cmdUp.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cmdUp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdUp.Location = new System.Drawing.Point(432, 124);
			this.cmdUp.Name = "cmdUp";
			this.cmdUp.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdUp.Size = new System.Drawing.Size(73, 25);
			this.cmdUp.TabIndex = 5;
			this.cmdUp.Text = "Move &Up";
			this.cmdUp.UseVisualStyleBackColor = true;
			//
			//cmdDown
			//
			this.cmdDown.BackColor = System.Drawing.SystemColors.Control;
			this.cmdDown.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cmdDown.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdDown.Location = new System.Drawing.Point(432, 157);
			this.cmdDown.Name = "cmdDown";
			this.cmdDown.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdDown.Size = new System.Drawing.Size(73, 25);
			this.cmdDown.TabIndex = 6;
			this.cmdDown.Text = "Move &Down";
			this.cmdDown.UseVisualStyleBackColor = true;
			//
			//cmdSave
			//
			this.cmdSave.BackColor = System.Drawing.SystemColors.Control;
			this.cmdSave.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cmdSave.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdSave.Location = new System.Drawing.Point(361, 338);
			this.cmdSave.Name = "cmdSave";
			this.cmdSave.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdSave.Size = new System.Drawing.Size(73, 25);
			this.cmdSave.TabIndex = 11;
			this.cmdSave.Text = "&Save";
			this.cmdSave.UseVisualStyleBackColor = true;
			//
			//cmdRestore
			//
			this.cmdRestore.BackColor = System.Drawing.SystemColors.Control;
			this.cmdRestore.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdRestore.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cmdRestore.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdRestore.Location = new System.Drawing.Point(21, 338);
			this.cmdRestore.Name = "cmdRestore";
			this.cmdRestore.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdRestore.Size = new System.Drawing.Size(109, 25);
			this.cmdRestore.TabIndex = 10;
			this.cmdRestore.Text = "Res&tore Defaults";
			this.cmdRestore.UseVisualStyleBackColor = true;
			//
			//cmdCancel
			//
			this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
			this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdCancel.Location = new System.Drawing.Point(440, 338);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdCancel.Size = new System.Drawing.Size(73, 25);
			this.cmdCancel.TabIndex = 12;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			//
			//cboListType
			//
			this.cboListType.BackColor = System.Drawing.SystemColors.Window;
			this.cboListType.Cursor = System.Windows.Forms.Cursors.Default;
			this.cboListType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboListType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cboListType.ForeColor = System.Drawing.Color.Black;
			this.cboListType.Location = new System.Drawing.Point(20, 7);
			this.cboListType.Name = "cboListType";
			this.cboListType.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cboListType.Size = new System.Drawing.Size(133, 21);
			this.cboListType.TabIndex = 0;
			//
			//cboUnitType
			//
			this.cboUnitType.BackColor = System.Drawing.SystemColors.Window;
			this.cboUnitType.Cursor = System.Windows.Forms.Cursors.Default;
			this.cboUnitType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboUnitType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.cboUnitType.ForeColor = System.Drawing.Color.Black;
			this.cboUnitType.Location = new System.Drawing.Point(163, 7);
			this.cboUnitType.Name = "cboUnitType";
			this.cboUnitType.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cboUnitType.Size = new System.Drawing.Size(133, 21);
			this.cboUnitType.TabIndex = 0;
			//
			//Frame1
			//
			this.Frame1.BackColor = System.Drawing.SystemColors.Control;
			this.Frame1.Controls.Add(this.chkAsk);
			this.Frame1.Controls.Add(this.cmdAdd);
			this.Frame1.Controls.Add(this.cmdDepth);
			this.Frame1.Controls.Add(this.cmdHeight);
			this.Frame1.Controls.Add(this.cmdDown);
			this.Frame1.Controls.Add(this.cmdRemove);
			this.Frame1.Controls.Add(this.cmdUp);
			this.Frame1.Controls.Add(this.cmdEdit);
			this.Frame1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame1.Location = new System.Drawing.Point(8, 33);
			this.Frame1.Name = "Frame1";
			this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame1.Size = new System.Drawing.Size(517, 294);
			this.Frame1.TabIndex = 13;
			this.Frame1.TabStop = false;
			//
			//frmCustom
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(534, 375);
			this.Controls.Add(this.lstUnits);
			this.Controls.Add(this.cmdSave);
			this.Controls.Add(this.cmdRestore);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cboListType);
			this.Controls.Add(this.cboUnitType);
			this.Controls.Add(this.Frame1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(96, 135);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCustom";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Customize Unit Lists";
			this.Frame1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public frmCustom() : base()
		{
			// The form's own Load and FormClosing handlers are attached here; the control handlers
			// are attached by the property setters as InitializeComponent assigns each control.
			this.FormClosing += frmCustom_FormClosing;
			this.Load += frmCustom_Load;
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}
		private void cboListType_SelectedIndexChanged(System.Object Sender, System.EventArgs e)
		{
			// The list-type combo holds the strings "Units" and "Lights", so its text selects the
			// list in SwitchList.
			SwitchList(cboListType.SelectedItem.ToString());
		}
		private void cboUnitType_SelectedIndexChanged(System.Object Sender, System.EventArgs e)
		{
			// Fills lstUnits from currentList for the chosen unit-type index. Selecting item 0
			// raises lstUnits_SelectedIndexChanged, which already calls SetButtons; the explicit
			// call below still covers an empty list, where no selection change fires.
			currentList.BuildUnitList(lstUnits, cboUnitType.SelectedIndex, false);
			if (lstUnits.Items.Count > 0)
			{
				lstUnits.SelectedIndex = 0;
			}
			SetButtons();
		}
		
		
		private void cmdAdd_Click(System.Object Sender, System.EventArgs e)
		{
			modMain.TListItem U = default(modMain.TListItem);
			
			// Each handler records a usage event through TrackEvent; here it fires even if the
			// dialogs are then cancelled.
			modMain.deskmetrics.TrackEvent("Customise Unit List, Unit Added", "");
			
			// Index, type and scroll position are captured before the dialogs so the rebuilt list
			// can be returned to the same view.
			int oldIndex = lstUnits.SelectedIndex;
			int unitType = cboUnitType.SelectedIndex;
			int oldTop = lstUnits.TopIndex;
			
			//get the new unit from the systems file
			frmSelectUnit frm = new frmSelectUnit();
			TUnit aUnit;
			using (frm)
			{
				var withBlock = frm;
				// The picker is seeded with currentList and the unit type; on OK its RecordNumber
				// is passed to GetUnit, and Cancel ends the handler with nothing changed.
				withBlock.Init(currentList, cboUnitType.SelectedIndex);
				withBlock.ShowDialog();
				if (! withBlock.OK)
				{
					return;
				}
				aUnit = currentList.GetUnit(withBlock.RecordNumber, true);
			}
			
			//and show it in a dialogue
			frmProperties frm2 = new frmProperties();
			using (frm2)
			{
				var withBlock = frm2;
				// Init takes the mode by reference, so it has to be held in a variable.
				int mode = 1;
				withBlock.Init(ref aUnit, ref mode);
				withBlock.ShowDialog();
				if (! withBlock.OK)
				{
					return;
				}
				aUnit = withBlock.U;
			}
			
			//insert the new unit into the new list
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			int recNo = 0;
			// The new unit goes right after the selected record: with the selected item's RecNo at
			// 17, AddUnit gets 18. An empty list leaves recNo at 0.
			if (lstUnits.Items.Count > 0)
			{
				object tempLateUseVar = lstUnits.SelectedItem;
				{
					var withBlock = ((modMain.TListItem) ((tempLateUseVar == null) ? U : tempLateUseVar));
					recNo = withBlock.RecNo + 1;
				}
			}
			currentList.AddUnit(aUnit, recNo, unitType);
			currentList.BuildUnitList(lstUnits, unitType, false);
			lstUnits.TopIndex = oldTop;
			// Selection moves one below the old one; with nothing selected oldIndex is -1, so the
			// first item is selected.
			lstUnits.SelectedIndex = oldIndex + 1;
			this.Cursor = System.Windows.Forms.Cursors.Default;
			
			mfDirty = true;
		}
		
		
		private void cmdCancel_Click(System.Object Sender, System.EventArgs e)
		{
			
			// Close raises FormClosing, which asks about unsaved changes and can cancel the close.
			Close();
			
		}
		
		
		private void cmdDepth_Click(System.Object Sender, System.EventArgs e)
		{
			modMain.TListItem U = default(modMain.TListItem);
			
			modMain.deskmetrics.TrackEvent("Customise Unit List, Depth Clicked", "");
			
			string prompt = "Depth of all " + Strings.Trim(cboUnitType.Text);
			frmInput frm = new frmInput();
			int newVal = 0;
			using (frm)
			{
				var withBlock = frm;
				string title = "Unit Depth";
				withBlock.Init(ref title, ref prompt, 0, 10, 3000, 0.375f, 120.0f);
				withBlock.ShowDialog();
				if (! withBlock.OK)
				{
					return;
				}
				newVal = withBlock.Dimension;
			}
			
			long tmp = 0;
			int recNo = 0;
			TUnit aUnit = default(TUnit);
			// Only the items now in lstUnits, the units of the selected type, are updated, each
			// read and written back by its RecNo. Convert.ToInt16 throws if the entered value
			// exceeds 32767.
			for (tmp = 0; tmp <= (lstUnits.Items.Count - 1); tmp++)
			{
				object tempLateUseVar = lstUnits.Items[Convert.ToInt32(tmp)];
				{
					var withBlock = ((modMain.TListItem) ((tempLateUseVar == null) ? U : tempLateUseVar));
					recNo = withBlock.RecNo;
					aUnit = currentList.GetUnit(recNo, false);
					//changed in ver 4 and above to allow for unit and edge lengths or even one length
					if ((aUnit.Flags & 65536) == 0)
					{
						// Reached only when bit 65536 of Flags is clear; units with that bit set
						// keep their depth and are not written back.
						aUnit.Depth = Convert.ToInt16(newVal);
						currentList.PutUnit(recNo, aUnit);
					}
				}
			}
			
			// Set even when the list was empty or every unit was skipped.
			mfDirty = true;
		}
		
		
		private void cmdDown_Click(System.Object Sender, System.EventArgs e)
		{
			modMain.TListItem U = default(modMain.TListItem);
			
			modMain.deskmetrics.TrackEvent("Customise Unit List, Unit Moved Down", "");
			
			object tempLateUseVar = lstUnits.SelectedItem;
			// The down button is enabled only when an item other than the last is selected, so
			// oldIndex + 1 is a valid position. Example: index 2 of 5 gives SwapItems(2, 3) and
			// selection 3.
			int recNo = ((modMain.TListItem) ((tempLateUseVar == null) ? U : tempLateUseVar)).RecNo;
			int oldIndex = lstUnits.SelectedIndex;
			
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			// The record order is changed in currentList, then mirrored in lstUnits by swapping
			// the two entries rather than rebuilding the list.
			currentList.MoveDown(recNo);
			SwapItems(oldIndex, oldIndex + 1);
			lstUnits.SelectedIndex = oldIndex + 1;
			this.Cursor = System.Windows.Forms.Cursors.Default;
			
			mfDirty = true;
			
		}
		
		
		private void cmdEdit_Click(System.Object Sender, System.EventArgs e)
		{
			modMain.TListItem U = default(modMain.TListItem);
			
			modMain.deskmetrics.TrackEvent("Customise Unit List, Unit Edited", "");
			
			int oldIndex = lstUnits.SelectedIndex;
			
			object tempLateUseVar = lstUnits.SelectedItem;
			int recNo = ((modMain.TListItem) ((tempLateUseVar == null) ? U : tempLateUseVar)).RecNo;
			
			// Returns when nothing is selected; lstUnits_DoubleClick calls this handler directly,
			// so a double-click on empty space stops here.
			if (oldIndex == -1)
			{
				return;
			}
			TUnit aUnit = currentList.GetUnit(recNo, false);
			
			frmProperties frm = new frmProperties();
			using (frm)
			{
				var withBlock = frm;
				withBlock.Init(ref aUnit, ref recNo);
				withBlock.ShowDialog();
				if (! withBlock.OK)
				{
					return;
				}
				aUnit = withBlock.U;
			}
			
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			// Only the edited entry is replaced, at the same index and with the same RecNo, built
			// from the unit's UserCode and Description; the other entries are left as they are.
			currentList.PutUnit(recNo, aUnit);
			lstUnits.Items.RemoveAt(oldIndex);
			lstUnits.Items.Insert(oldIndex, new modMain.TListItem(aUnit.UserCode, aUnit.Description, recNo));
			lstUnits.SelectedIndex = oldIndex;
			this.Cursor = System.Windows.Forms.Cursors.Default;
			
			mfDirty = true;
			
		}
		
		
		private void cmdHeight_Click(System.Object Sender, System.EventArgs e)
		{
			modMain.TListItem U = default(modMain.TListItem);
			
			modMain.deskmetrics.TrackEvent("Customise Unit List, Height Clicked", "");
			
			string prompt = "Height of all " + Strings.Trim(cboUnitType.Text);
			frmInput frm = new frmInput();
			int newVal = 0;
			using (frm)
			{
				var withBlock = frm;
				string title = "Unit Height";
				withBlock.Init(ref title, ref prompt, 0, 10, 3000, 0.375f, 120.0f);
				withBlock.ShowDialog();
				if (! withBlock.OK)
				{
					return;
				}
				newVal = withBlock.Dimension;
			}
			long tmp = 0;
			int recNo = 0;
			TUnit aUnit = default(TUnit);
			// Unlike the depth loop, this sets the height on every shown unit without checking
			// Flags. SetButtons keeps this button disabled for unit types 4 to 7 and for lights.
			for (tmp = 0; tmp <= (lstUnits.Items.Count - 1); tmp++)
			{
				object tempLateUseVar = lstUnits.Items[Convert.ToInt32(tmp)];
				{
					var withBlock1 = ((modMain.TListItem) ((tempLateUseVar == null) ? U : tempLateUseVar));
					recNo = withBlock1.RecNo;
					aUnit = currentList.GetUnit(recNo, false);
					aUnit.Height = Convert.ToInt16(newVal);
					currentList.PutUnit(recNo, aUnit);
				}
			}
			
			mfDirty = true;
			
		}
		
		
		private void cmdRemove_Click(System.Object Sender, System.EventArgs e)
		{
			modMain.TListItem U = default(modMain.TListItem);
			
			modMain.deskmetrics.TrackEvent("Customise Unit List, Unit Removed", "");
			
			object tempLateUseVar = lstUnits.SelectedItem;
			// temp is the selected entry: its Text appears in the confirmation, and its RecNo goes
			// to RemoveUnit together with the unit type.
			modMain.TListItem temp = ((modMain.TListItem) ((tempLateUseVar == null) ? U : tempLateUseVar));
			
			int oldIndex = lstUnits.SelectedIndex;
			int unitType = cboUnitType.SelectedIndex;
			int oldTop = lstUnits.TopIndex;
			
			// The prompt appears only when chkAsk is checked; Cancel leaves the list untouched.
			if (chkAsk.Checked)
			{
				string message = temp.Text + "\r\nwill be removed from the list";
				if (Interaction.MsgBox(message, MsgBoxStyle.Question | MsgBoxStyle.Critical | MsgBoxStyle.OkCancel) == MsgBoxResult.Cancel)
				{
					return;
				}
			}
			
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			currentList.RemoveUnit(temp.RecNo, unitType);
			currentList.BuildUnitList(lstUnits, unitType, false);
			// Keeps the same index if it still exists, otherwise moves to the new last item:
			// removing index 4 of 5 items leaves 4, so index 3 is selected. An emptied list gets
			// -1, which clears the selection.
			if (oldIndex < lstUnits.Items.Count)
			{
				lstUnits.SelectedIndex = oldIndex;
			}
			else
			{
				lstUnits.SelectedIndex = lstUnits.Items.Count - 1;
			}
			// TopIndex is restored after the selection so the view returns to where it was.
			lstUnits.TopIndex = oldTop;
			// Runs again because the list may now be empty or the selection may sit at an end.
			SetButtons();
			this.Cursor = System.Windows.Forms.Cursors.Default;
			
			mfDirty = true;
			
		}
		
		
		private void cmdRestore_Click(System.Object Sender, System.EventArgs e)
		{
			modMain.deskmetrics.TrackEvent("Customise Unit List, Restored", "");
			
			string message = "The units and prices from the original installation will be restored.";
			message = message + "\r\nAre you sure you want to continue ?";
			
			// Both lists are restored whichever list is displayed, but only lstUnits for
			// currentList and the current unit type is rebuilt.
			if (Interaction.MsgBox(message, MsgBoxStyle.Question | MsgBoxStyle.Critical | MsgBoxStyle.YesNo) == MsgBoxResult.Yes)
			{
				 modMain.UnitList.RestoreDefaults();
				 modMain.LightList.RestoreDefaults();
				
				mfDirty = true;
				
				currentList.BuildUnitList(lstUnits, cboUnitType.SelectedIndex, false);
				lstUnits.SelectedIndex = 0;
			}
		}
		
		
		private void cmdSave_Click(System.Object Sender, System.EventArgs e)
		{
			string message = "Are you sure you want to save the changes?";
			
			// Answering No returns before anything is saved and leaves the form open.
			if (Interaction.MsgBox(message, MsgBoxStyle.Question | MsgBoxStyle.Critical | MsgBoxStyle.YesNo) == MsgBoxResult.No)
			{
				return;
			}
			
			modMain.deskmetrics.TrackEvent("Customise Unit List, Saved", "");
			
			// Both lists are saved even if only one changed. mfSaved must be set before Close so
			// that FormClosing does not call CancelEdit on the saved lists.
			modMain.UnitList.Save();
			modMain.LightList.Save();
			
			mfSaved = true;
			
			Close();
		}
		
		
		private void cmdUp_Click(System.Object Sender, System.EventArgs e)
		{
			modMain.TListItem U = default(modMain.TListItem);
			
			modMain.deskmetrics.TrackEvent("Customise Unit List, Unit Moved Up", "");
			
			object tempLateUseVar = lstUnits.SelectedItem;
			int recNo = ((modMain.TListItem) ((tempLateUseVar == null) ? U : tempLateUseVar)).RecNo;
			int oldIndex = lstUnits.SelectedIndex;
			
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			currentList.MoveUp(recNo);
			SwapItems(oldIndex - 1, oldIndex);
			lstUnits.SelectedIndex = oldIndex - 1;
			this.Cursor = System.Windows.Forms.Cursors.Default;
			
			mfDirty = true;
		}
		
		
		private void frmCustom_FormClosing(object sender, FormClosingEventArgs e)
		{
			
			// Any close other than through Save ends the edit with CancelEdit on both lists,
			// including the Cancel button and the window's close box. When mfDirty is set the user
			// is asked first, and No sets e.Cancel, which keeps the form open and the lists in
			// edit mode. Without changes CancelEdit runs with no prompt.
			if (! mfSaved)
			{
				if (mfDirty)
				{
					string message = "Changes will be discarded.\r\nAre you sure you want to exit?";
					if (Interaction.MsgBox(message, MsgBoxStyle.Question | MsgBoxStyle.Critical | MsgBoxStyle.YesNo) == MsgBoxResult.No)
					{
						e.Cancel = true;
						modMain.deskmetrics.TrackEvent("Customise Unit List Closed", "Changes Saved");
						return;
					}
					modMain.deskmetrics.TrackEvent("Customise Unit List Closed", "Changes not Saved");
				}
				
				 modMain.UnitList.CancelEdit();
				 modMain.LightList.CancelEdit();
				modMain.deskmetrics.TrackEvent("Customise Unit List Closed", "No Changes");
			}
			else
			{
				modMain.deskmetrics.TrackEvent("Customise Unit List Closed", "No Changes");
			}
		}
		
		private void frmCustom_Load(object Sender, System.EventArgs e)
		{
			
			// Both flags start cleared on each load.
			mfDirty = false;
			mfSaved = false;
			
			cboListType.Items.AddRange(new object[] { "Units", "Lights" });
			// Setting SelectedIndex raises cboListType_SelectedIndexChanged, so SwitchList first
			// runs here, before BeginEdit. The explicit SwitchList call below runs it again once
			// both lists are in edit mode.
			cboListType.SelectedIndex = 0;
			
			 // BeginEdit on both lists pairs with Save in cmdSave_Click or with CancelEdit in
			 // FormClosing.
			 modMain.UnitList.BeginEdit();
			 modMain.LightList.BeginEdit();
			SwitchList("Units");
			
			//replaces tab character with 85 pixels
			modFunctions.SetTab(lstUnits, 85);
			
		}
		
		private void SwitchList(string list)
		{
			
			if (list == "Lights")
			{
				// Any string other than "Lights" selects the unit list.
				currentList =  modMain.LightList;
			}
			else
			{
				currentList =  modMain.UnitList;
			}
			
			// The unit-type combo is refilled for the chosen list and reset to its first type.
			// When that changes the index, cboUnitType_SelectedIndexChanged rebuilds lstUnits.
			currentList.BuildUnitTypeList(cboUnitType);
			cboUnitType.SelectedIndex = 0;
		}
		
		private void lstUnits_SelectedIndexChanged(System.Object Sender, System.EventArgs e)
		{
			// Every selection change refreshes the button states.
			SetButtons();
		}
		
		private void SetButtons()
		{
			
			//check the state of the buttons depending on whether anything is selected
			
			cmdUp.Enabled = lstUnits.SelectedIndex > 0;
			// Down needs a selection that is not the last item: with 5 items, index 4 disables it,
			// and -1 disables it as well.
			cmdDown.Enabled = lstUnits.SelectedIndex != -1 & lstUnits.SelectedIndex < lstUnits.Items.Count - 1;
			
			cmdRemove.Enabled = lstUnits.SelectedIndex != -1;
			cmdEdit.Enabled = lstUnits.SelectedIndex != -1;
			
			// The depth and height buttons depend on the list and the unit type as well as on the
			// selection.
			if (cboListType.SelectedItem.ToString() == "Units")
			{
				// Types 0 to 3 allow both bulk changes, type 4 allows depth only, and types 5 to 7
				// allow neither. Any other index matches no case and leaves both buttons as they
				// were.
				switch (cboUnitType.SelectedIndex)
				{
					//Available for all orders so able to change heights and depths
					case 0:
					case 1:
					case 2:
					case 3:
						cmdDepth.Enabled = lstUnits.SelectedIndex != -1;
						cmdHeight.Enabled = lstUnits.SelectedIndex != -1;
						break;
						
					//Only available for units in red + black orders with Height constant
					//so only able change depth
					case 4:
						cmdDepth.Enabled = lstUnits.SelectedIndex != -1;
						cmdHeight.Enabled = false;
						break;
						
					case 5:
					case 6:
					case 7:
						//no extra items allowed
						cmdDepth.Enabled = false;
						cmdHeight.Enabled = false;
						break;
				}
			}
			else
			{
				//lights
				//no extra items allowed
				cmdDepth.Enabled = false;
				cmdHeight.Enabled = false;
			}
			
		}
		
		
		/// <summary>
		/// Passing cmdEdit as the sender reuses the whole edit path, including its usage event and
		/// its return when nothing is selected.
		/// </summary>
		private void lstUnits_DoubleClick(System.Object Sender, System.EventArgs e)
		{
			//edit the properties of the selecteditem
			cmdEdit_Click(cmdEdit, new System.EventArgs());
		}
		
		/// <summary>
		/// Callers pass adjacent indexes with Index2 = Index1 + 1. Both RemoveAt calls use Index1
		/// because the second item slides into that slot once the first is removed.
		/// </summary>
		private void SwapItems(int Index1, int Index2)
		{
			modMain.TListItem U = default(modMain.TListItem);
			
			//swap the 2 items in the list for the moveup and movedown functions
			//need record numbers to find the original items in the unit lists
			object tempLateUseVar = lstUnits.Items[Index1];
			modMain.TListItem item1 = (modMain.TListItem) ((tempLateUseVar == null) ? U : tempLateUseVar);
			object tempLateUseVar2 = lstUnits.Items[Index2];
			modMain.TListItem item2 = (modMain.TListItem) ((tempLateUseVar2 == null) ? U : tempLateUseVar2);
			// The RecNo values are swapped between the two entries, so each list position keeps
			// the record number it held before the swap.
			int recNo = item1.RecNo;
			item1.RecNo = item2.RecNo;
			item2.RecNo = recNo;
			lstUnits.Items.RemoveAt(Index1);
			lstUnits.Items.RemoveAt(Index1);
			// Trace with Index1 = 2 on [A, B, C, D]: the removals leave [A, B], inserting item1
			// gives [A, B, C], and inserting item2 at 2 gives [A, B, D, C].
			lstUnits.Items.Insert(Index1, item1);
			lstUnits.Items.Insert(Index1, item2);
		}
	}
}
