/*
 * Shows a fixed dialog that reads a start distance, width, floor distance, height and view, and
 * applies them to the wall in modMain.Selection. The values become a window, or tiles when Init
 * was given true. Load caches the wall and fills the fields from defaults, from the selected
 * window, or for tiles from the wall and room sizes. OK checks the four dimensions in a fixed
 * order, since each limit can depend on an earlier value, then calls AddTiles, ChangeWindow or
 * AddWindow and closes. Init must run before the form is shown, because Load reads the flag it
 * sets.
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
	/// Adds a window to the selected wall, or, when a window is the selected wall item, changes
	/// that window. After Init(true) it adds tiles instead. Distances are along the wall from its
	/// first inside point.
	/// </summary>
	[DesignerGenerated]
	internal class frm_AddW : Form
	{
		/// <summary>
		/// Never assigned in this class, so it stays null and Dispose skips it.
		/// </summary>
		private IContainer components;

		[AccessedThroughProperty("cmdOK")]
		private Button _cmdOK;

		[AccessedThroughProperty("cmdCancel")]
		private Button _cmdCancel;

		[AccessedThroughProperty("txtStart")]
		private TextBox _txtStart;

		[AccessedThroughProperty("txtWidth")]
		private TextBox _txtWidth;

		[AccessedThroughProperty("txtHeight")]
		private TextBox _txtHeight;

		[AccessedThroughProperty("txtDFL")]
		private TextBox _txtDFL;

		[AccessedThroughProperty("cboView")]
		private ComboBox _cboView;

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

		// A new window starts 1000 wide and high, 1000 from the floor.
		private const int WINDOW_SIZE = 1000;

		/// <summary>
		/// Set in Load and read again in OK for the limits and for the add or change call.
		/// </summary>
		private CWall mWall;

		/// <summary>
		/// False unless Init sets it; it picks the tiles path in both Load and OK, ahead of any
		/// selected window.
		/// </summary>
		private bool mTiles;

		[DebuggerNonUserCode]
		public frm_AddW()
		{
			Load += new EventHandler(frm_AddW_Load);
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
				// Unhooks the old control before hooking the new one so a reassignment never
				// doubles the handler; InitializeComponent's assignments are what attach
				// cmdOK_Click.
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

		public virtual TextBox txtStart
		{
			get
			{
				return _txtStart;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_txtStart != null)
				{
					_txtStart.KeyPress -= new KeyPressEventHandler(txtDim_KeyPress);
				}
				_txtStart = value;
				if (_txtStart != null)
				{
					_txtStart.KeyPress += new KeyPressEventHandler(txtDim_KeyPress);
				}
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

		public virtual TextBox txtDFL
		{
			get
			{
				return _txtDFL;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_txtDFL != null)
				{
					_txtDFL.KeyPress -= new KeyPressEventHandler(txtDim_KeyPress);
				}
				_txtDFL = value;
				if (_txtDFL != null)
				{
					_txtDFL.KeyPress += new KeyPressEventHandler(txtDim_KeyPress);
				}
			}
		}

		public virtual ComboBox cboView
		{
			get
			{
				return _cboView;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cboView = value;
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

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			cmdOK = new Button();
			cmdCancel = new Button();
			txtStart = new TextBox();
			txtWidth = new TextBox();
			txtHeight = new TextBox();
			txtDFL = new TextBox();
			cboView = new ComboBox();
			Label1 = new Label();
			Label2 = new Label();
			Label3 = new Label();
			Label4 = new Label();
			Label5 = new Label();
			SuspendLayout();
			Label1.AutoSize = true;
			Label1.Location = new Point(12, 15);
			Label1.Name = "Label1";
			Label1.Size = new Size(105, 13);
			Label1.TabIndex = 7;
			Label1.Text = "Distance from start";
			txtStart.Location = new Point(128, 12);
			txtStart.Name = "txtStart";
			txtStart.Size = new Size(81, 20);
			txtStart.TabIndex = 0;
			Label2.AutoSize = true;
			Label2.Location = new Point(12, 41);
			Label2.Name = "Label2";
			Label2.Size = new Size(35, 13);
			Label2.TabIndex = 8;
			Label2.Text = "Width";
			txtWidth.Location = new Point(128, 38);
			txtWidth.Name = "txtWidth";
			txtWidth.Size = new Size(81, 20);
			txtWidth.TabIndex = 1;
			Label3.AutoSize = true;
			Label3.Location = new Point(12, 67);
			Label3.Name = "Label3";
			Label3.Size = new Size(38, 13);
			Label3.TabIndex = 9;
			Label3.Text = "Height";
			txtHeight.Location = new Point(128, 64);
			txtHeight.Name = "txtHeight";
			txtHeight.Size = new Size(81, 20);
			txtHeight.TabIndex = 2;
			Label4.AutoSize = true;
			Label4.Location = new Point(12, 93);
			Label4.Name = "Label4";
			Label4.Size = new Size(97, 13);
			Label4.TabIndex = 10;
			Label4.Text = "Distance from floor";
			txtDFL.Location = new Point(128, 90);
			txtDFL.Name = "txtDFL";
			txtDFL.Size = new Size(81, 20);
			txtDFL.TabIndex = 3;
			Label5.AutoSize = true;
			Label5.Location = new Point(12, 120);
			Label5.Name = "Label5";
			Label5.Size = new Size(30, 13);
			Label5.TabIndex = 11;
			Label5.Text = "View";
			cboView.DropDownStyle = ComboBoxStyle.DropDownList;
			cboView.Location = new Point(128, 117);
			cboView.Name = "cboView";
			cboView.Size = new Size(160, 21);
			cboView.TabIndex = 4;
			cmdOK.Location = new Point(134, 152);
			cmdOK.Name = "cmdOK";
			cmdOK.Size = new Size(73, 25);
			cmdOK.TabIndex = 5;
			cmdOK.Text = "OK";
			cmdOK.UseVisualStyleBackColor = true;
			cmdCancel.DialogResult = DialogResult.Cancel;
			cmdCancel.Location = new Point(215, 152);
			cmdCancel.Name = "cmdCancel";
			cmdCancel.Size = new Size(73, 25);
			cmdCancel.TabIndex = 6;
			cmdCancel.Text = "Cancel";
			cmdCancel.UseVisualStyleBackColor = true;
			AcceptButton = cmdOK;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cmdCancel;
			ClientSize = new Size(300, 189);
			Controls.Add(Label1);
			Controls.Add(txtStart);
			Controls.Add(Label2);
			Controls.Add(txtWidth);
			Controls.Add(Label3);
			Controls.Add(txtHeight);
			Controls.Add(Label4);
			Controls.Add(txtDFL);
			Controls.Add(Label5);
			Controls.Add(cboView);
			Controls.Add(cmdOK);
			Controls.Add(cmdCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frm_AddW";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Add Window";
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// True makes the dialog add tiles to the wall instead of a window.
		/// </summary>
		public void Init(ref bool fTiles)
		{
			// Only reads the ref argument; the caller's variable is never written.
			mTiles = fTiles;
		}

		private void frm_AddW_Load(object sender, EventArgs e)
		{
			mWall = modMain.Selection.Wall;

			float p0x = 0;
			float p0y = 0;
			// Start 0 and view 0 complete the defaults; the tiles branch overwrites W, dFL and H.
			double W = WINDOW_SIZE;
			float dFL = WINDOW_SIZE;
			float H = WINDOW_SIZE;
			int view = 0;
			double start = 0;
			if (mTiles)
			{
				// Tiles start along the whole wall, from the top of the worktop to the ceiling.
				Text = "Add Tiles";
				Label5.Visible = false;
				cboView.Visible = false;
				// Example: a wall 2400 high with Room.sDFL plus Room.surfHeight of 900 gives dFL
				// 900 and H 1500.
				W = mWall.Length;
				dFL = modMain.Room.sDFL + modMain.Room.surfHeight;
				H = mWall.Height - dFL;
			}
			else
			{
				// The view list is filled only for windows; in tiles mode cboView stays hidden and
				// empty and OK never reads it.
				modMain.Def.BuildViewList(cboView);
				// The wall menu is shown only while no wall item is selected, so a selected item
				// means the window's properties were asked for.
				if (modMain.Selection.ActiveWallItem)
				{
					((CWindow)modMain.Selection.WallItem).GetValues(ref p0x, ref p0y, ref W, ref dFL, ref H, ref view);
					// GetLen is given the wall's first inside point, as mWall[0] and
					// get_insidePointY(0), and the window's p0 point from GetValues.
					start = modFunctions.GetLen(mWall[0], mWall.get_insidePointY(0), p0x, p0y);
					Text = "Window Properties";
				}
				// Runs after BuildViewList, since an index outside the filled items throws
				// ArgumentOutOfRangeException.
				cboView.SelectedIndex = view;
			}

			// Math.Round rounds halves to even, so a computed 1499.5 and 1500.5 both show as 1500.
			modInput.OutputDim(txtStart, Convert.ToInt32(Math.Round(start)));
			modInput.OutputDim(txtWidth, Convert.ToInt32(Math.Round(W)));
			modInput.OutputDim(txtDFL, Convert.ToInt32(Math.Round(dFL)));
			modInput.OutputDim(txtHeight, Convert.ToInt32(Math.Round(H)));
		}

		private void cmdCancel_Click(object eventSender, EventArgs eventArgs)
		{
			Close();
		}

		private void cmdOK_Click(object eventSender, EventArgs eventArgs)
		{
			// The window or tiles must fit within the wall's length and height.
			int wallLength = Convert.ToInt32(Math.Round(mWall.Length));
			int wallHeight = Convert.ToInt32(Math.Round(mWall.Height));
			int width = 0;
			// A true result from CheckDim ends OK with the dialog open and the wall unchanged. The
			// inch limits mirror the millimetre ones: on a 3000 wall the width may be 100 to 3000,
			// about 4 to 118.1.
			if (modInput.CheckDim(txtWidth, 100, wallLength, 4f, (float)(wallLength / 25.4), "Width", ref width))
				return;
			int start = 0;
			// Width, already accepted, sets this upper limit: on a 3000 wall a width of 1000
			// allows a start from 0 to 2000.
			if (modInput.CheckDim(txtStart, 0, wallLength - width, 0f, (float)((wallLength - width) / 25.4), "Distance from start", ref start))
				return;
			int dFL = 0;
			// Capped at 100 below the wall's height so the height check still has room for its 100
			// minimum: on a 2400 wall this may be 0 to 2300.
			if (modInput.CheckDim(txtDFL, 0, wallHeight - 100, 0f, (float)((wallHeight - 100) / 25.4), "Distance from floor", ref dFL))
				return;
			int height = 0;
			// Uses the accepted floor distance: on a 2400 wall with dFL 900, height may be 100 to
			// 1500, about 4 to 59.1 inches.
			if (modInput.CheckDim(txtHeight, 100, wallHeight - dFL, 4f, (float)((wallHeight - dFL) / 25.4), "Height", ref height))
				return;

			// Tiles skip the selection test, so a selected wall item is never changed in this
			// mode; the checked casts throw OverflowException for a view index above
			// short.MaxValue.
			if (mTiles)
				mWall.AddTiles(start, width, dFL, height);
			else if (modMain.Selection.ActiveWallItem)
				mWall.ChangeWindow(start, width, dFL, height, checked((short)cboView.SelectedIndex));
			else
				mWall.AddWindow(start, width, dFL, height, checked((short)cboView.SelectedIndex));
			Close();
		}

		private void txtDim_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Setting Handled to true drops the typed character, so a true result from CheckDimKey
			// rejects the key.
			e.Handled = modInput.CheckDimKey(e.KeyChar);
		}
	}
}
