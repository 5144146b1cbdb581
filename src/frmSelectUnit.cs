/*
 * Modal list dialog that picks one unit and returns its record number. Init stores the unit list
 * and the category, Load has the list fill lstUnits and selects the first entry, and OK or a
 * double-click copies the selected entry's RecNo into RecordNumber and sets OK. With nothing
 * selected, OK does nothing and the dialog stays open.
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
	/// Picks a unit of one category from the default (system) unit file. RecordNumber is the
	/// picked unit's record in that file; read it only when OK is true.
	/// </summary>
	[DesignerGenerated]
	internal class frmSelectUnit : Form
	{
		private IContainer components;

		[AccessedThroughProperty("cmdOK")]
		private Button _cmdOK;

		[AccessedThroughProperty("cmdCancel")]
		private Button _cmdCancel;

		[AccessedThroughProperty("lstUnits")]
		private ListBox _lstUnits;

		private CUnitList mList;

		private int mUnitTypeIndex;

		public bool OK = false;

		/// <summary>
		/// Holds the RecNo of the chosen entry, not its position in lstUnits.
		/// </summary>
		public int RecordNumber;

		[DebuggerNonUserCode]
		public frmSelectUnit()
		{
			Load += new EventHandler(frmSelectUnit_Load);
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

		public virtual ListBox lstUnits
		{
			get
			{
				return _lstUnits;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_lstUnits != null)
				{
					// Double-click is routed to cmdOK_Click itself, so it passes through the same
					// empty-selection check as the OK button.
					_lstUnits.DoubleClick -= new EventHandler(cmdOK_Click);
				}
				_lstUnits = value;
				if (_lstUnits != null)
				{
					_lstUnits.DoubleClick += new EventHandler(cmdOK_Click);
				}
			}
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			cmdOK = new Button();
			cmdCancel = new Button();
			lstUnits = new ListBox();
			SuspendLayout();
			lstUnits.Location = new Point(12, 12);
			lstUnits.Name = "lstUnits";
			lstUnits.Size = new Size(410, 225);
			lstUnits.TabIndex = 0;
			cmdOK.Location = new Point(268, 248);
			cmdOK.Name = "cmdOK";
			cmdOK.Size = new Size(73, 25);
			cmdOK.TabIndex = 1;
			cmdOK.Text = "OK";
			cmdOK.UseVisualStyleBackColor = true;
			cmdCancel.DialogResult = DialogResult.Cancel;
			cmdCancel.Location = new Point(349, 248);
			cmdCancel.Name = "cmdCancel";
			cmdCancel.Size = new Size(73, 25);
			cmdCancel.TabIndex = 2;
			cmdCancel.Text = "Cancel";
			cmdCancel.UseVisualStyleBackColor = true;
			AcceptButton = cmdOK;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cmdCancel;
			ClientSize = new Size(434, 285);
			Controls.Add(lstUnits);
			Controls.Add(cmdOK);
			Controls.Add(cmdCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmSelectUnit";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Select Unit";
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Index is the category whose default units are listed.
		/// </summary>
		public void Init(CUnitList list, int index)
		{
			// Only stores the values; the list is built in Load, so Init has to be called before
			// the form is shown.
			mList = list;
			mUnitTypeIndex = index;
		}

		private void frmSelectUnit_Load(object sender, EventArgs e)
		{
			mList.BuildUnitList(lstUnits, mUnitTypeIndex, true);
			// The tab in each entry separates code from description, as in frmCustom.
			modFunctions.SetTab(lstUnits, 85);
			// An empty category leaves SelectedIndex at -1, and cmdOK_Click then returns without
			// closing.
			if (lstUnits.Items.Count > 0)
				lstUnits.SelectedIndex = 0;
		}

		private void cmdCancel_Click(object eventSender, EventArgs eventArgs)
		{
			Close();
		}

		private void cmdOK_Click(object eventSender, EventArgs eventArgs)
		{
			if (lstUnits.SelectedIndex < 0)
				return;

			// Each entry is expected to be a modMain.TListItem as added by BuildUnitList; an entry
			// of any other type would make this cast throw InvalidCastException.
			RecordNumber = ((modMain.TListItem)lstUnits.SelectedItem).RecNo;
			OK = true;
			Close();
		}
	}
}
