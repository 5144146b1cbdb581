/*
 * Builds a room outline one wall at a time and hands it to a CRoom. Each Set Wall turns the typed
 * length and angle into an end point from the current point (curX, curY), and stores it in the
 * 1-based Walls array. Complete Room adds a closing wall back to the start. OK moves the outline
 * to the origin, uses the signed area to choose the order the walls are passed to CRoom.AddWall,
 * then calls Init. The preview is redrawn by invalidating picPreview, whose Paint handler draws
 * through the transform ScaleToFit computes from the same wall data. numWalls and fComplete decide
 * which controls SetControls enables.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;

 namespace LORDETRA {
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	internal partial class frm_Room : System.Windows.Forms.Form
	{
		// Designated routine for the Rooms design

		private struct TWall
		{
			/// <summary>
			/// Wall number copied from txtNumber, which NewWall sets to numWalls + 1 before the
			/// wall is stored.
			/// </summary>
			public int N;
			/// <summary>
			/// X1/Y1 is the wall's start and x2/y2 its end, in plan units (cms per the routine
			/// comments); each wall starts where the previous one ended.
			/// </summary>
			public double X1;
			public double x2;
			public double Y1;
			public double y2;
			/// <summary>
			/// Wall length; when a collinear wall is merged in, the added length is summed here.
			/// </summary>
			public double lN;
			/// <summary>
			/// Thickness, copied from th, which is read only before the first wall.
			/// </summary>
			public double wd;
			public float ht;
			/// <summary>
			/// Direction in degrees from (X1, Y1) to (x2, y2), used with Cos and Sin in
			/// cmdSetWall_Click.
			/// </summary>
			public double angle;
		}

		/// <summary>
		/// Becomes true only after cmdOK_Click has added the walls to the room; Load resets it to
		/// false.
		/// </summary>
		public bool OK;
		/// <summary>
		/// The TextChanged handlers return until Load sets this, because InitializeComponent sets
		/// the text boxes' Text after their handlers are already attached.
		/// </summary>
		private bool mInitialized;
		/// <summary>
		/// Indexed from 1 to numWalls; slot 0 is never used.
		/// </summary>
		private frm_Room.TWall[] Walls;
		private CRoom mRoom;
		private int numWalls;
		/// <summary>
		/// Set by FinishRoom and cleared by cmdRemoveWall_Click; while true, wall entry is locked
		/// and only OK is enabled.
		/// </summary>
		private bool fComplete;
		/// <summary>
		/// Start of the first wall and target of the closing wall; Load sets both to 0.
		/// </summary>
		private int startx;
		private int starty;
		/// <summary>
		/// End of the last stored wall, where the next wall begins.
		/// </summary>
		private double curX;
		private double curY;
		/// <summary>
		/// Wall length in plan units, written through ref by GetDim in CheckWall and by CheckDim in
		/// cmdSetWall_Click.
		/// </summary>
		private int curL;
		/// <summary>
		/// Thickness and height, validated only while numWalls is 0 and then copied into every
		/// wall.
		/// </summary>
		private int th;
		private int ht;
		/// <summary>
		/// Plan-to-pixel transform from ScaleToFit: pixel = (plan + shift) * mMag.
		/// </summary>
		private float mxShift;
		private float myShift;
		private float mMag;
		/// <summary>
		/// Defaults: a new wall's length, the initial height and the initial thickness.
		/// </summary>
		private const short WLENGTH = 5000;
		private const short WHEIGHT = 2430;
		private const short WTHICK = 200;

		public System.Windows.Forms.ToolTip ToolTip1;
		private System.Windows.Forms.Button _cmdHelp;
		
		private System.Windows.Forms.Button _cmdCancel;
		
		private System.Windows.Forms.Button _cmdOK;
		
		private System.Windows.Forms.PictureBox _picPreview;
		
		private System.Windows.Forms.TextBox _txtNumber;
		
		private System.Windows.Forms.TextBox _txtLength;
		
		private System.Windows.Forms.TextBox _txtWidth;
		
		private System.Windows.Forms.TextBox _txtHeight;
		
		private System.Windows.Forms.TextBox _txtAngle;
		
		private System.Windows.Forms.Button _cmdPlus45;
		
		private System.Windows.Forms.Button _cmdMinus45;
		
		private System.Windows.Forms.Button _cmdSetWall;
		
		private System.Windows.Forms.Button _cmdCompleteRoom;
		
		private System.Windows.Forms.Button _cmdRemoveWall;
		
		private System.Windows.Forms.Label _Label2;
		
		private System.Windows.Forms.Label _Label3;
		
		private System.Windows.Forms.Label _Label5;
		
		private System.Windows.Forms.Label _Label4;
		
		private System.Windows.Forms.Label _Label6;
		
		private System.Windows.Forms.GroupBox _Frame1;
		
		private System.Windows.Forms.PictureBox _Image1;

		[DebuggerNonUserCode()]
		public frm_Room()
		{
			// Load is hooked before InitializeComponent runs; nothing happens until the form
			// loads.
			Load += frm_Room_Load;

			Walls = new frm_Room.TWall[101];
			InitializeComponent();
		}
		
		public virtual System.Windows.Forms.Button cmdHelp
		{
			get
			{
				return _cmdHelp;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// The old control's handler is detached before the field is replaced, so only the
				// control currently held raises cmdHelp_Click; the other event properties follow
				// the same pattern.
				if (_cmdHelp != null)
				{
					_cmdHelp.Click -= cmdHelp_Click;
				}
				_cmdHelp = value;
				if (_cmdHelp != null)
				{
					_cmdHelp.Click += cmdHelp_Click;
				}
			}
		}
		
		public virtual System.Windows.Forms.Button cmdCancel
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
					_cmdCancel.Click -= cmdCancel_Click;
				}
				_cmdCancel = value;
				if (_cmdCancel != null)
				{
					_cmdCancel.Click += cmdCancel_Click;
				}
			}
		}
		
		public virtual System.Windows.Forms.Button cmdOK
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
					_cmdOK.Click -= cmdOK_Click;
				}
				_cmdOK = value;
				if (_cmdOK != null)
				{
					_cmdOK.Click += cmdOK_Click;
				}
			}
		}
		
		public virtual System.Windows.Forms.PictureBox picPreview
		{
			get
			{
				return _picPreview;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_picPreview != null)
				{
					_picPreview.Paint -= picPreview_Paint;
				}
				_picPreview = value;
				if (_picPreview != null)
				{
					_picPreview.Paint += picPreview_Paint;
				}
			}
		}
		
		public virtual System.Windows.Forms.TextBox txtNumber
		{
			get
			{
				return _txtNumber;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                _txtNumber = value;
			}
		}
		
		public virtual System.Windows.Forms.TextBox txtLength
		{
			get
			{
				return _txtLength;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_txtLength != null)
				{
					_txtLength.KeyPress -= txtLength_KeyPress;
					_txtLength.TextChanged -= txtLength_TextChanged;
				}
				_txtLength = value;
				if (_txtLength != null)
				{
					_txtLength.KeyPress += txtLength_KeyPress;
					_txtLength.TextChanged += txtLength_TextChanged;
				}
			}
		}
		
		public virtual System.Windows.Forms.TextBox txtWidth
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
					_txtWidth.KeyPress -= txtWidth_KeyPress;
				}
				_txtWidth = value;
				if (_txtWidth != null)
				{
					_txtWidth.KeyPress += txtWidth_KeyPress;
				}
			}
		}
		
		public virtual System.Windows.Forms.TextBox txtHeight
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
					_txtHeight.KeyPress -= txtHeight_KeyPress;
				}
				_txtHeight = value;
				if (_txtHeight != null)
				{
					_txtHeight.KeyPress += txtHeight_KeyPress;
				}
			}
		}
		
		public virtual System.Windows.Forms.TextBox txtAngle
		{
			get
			{
				return _txtAngle;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_txtAngle != null)
				{
					_txtAngle.KeyPress -= txtAngle_KeyPress;
					_txtAngle.TextChanged -= txtAngle_TextChanged;
				}
				_txtAngle = value;
				if (_txtAngle != null)
				{
					_txtAngle.KeyPress += txtAngle_KeyPress;
					_txtAngle.TextChanged += txtAngle_TextChanged;
				}
			}
		}
		
		public virtual System.Windows.Forms.Button cmdPlus45
		{
			get
			{
				return _cmdPlus45;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdPlus45 != null)
				{
					_cmdPlus45.Click -= cmdPlus45_Click;
				}
				_cmdPlus45 = value;
				if (_cmdPlus45 != null)
				{
					_cmdPlus45.Click += cmdPlus45_Click;
				}
			}
		}
		
		public virtual System.Windows.Forms.Button cmdMinus45
		{
			get
			{
				return _cmdMinus45;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdMinus45 != null)
				{
					_cmdMinus45.Click -= cmdMinus45_Click;
				}
				_cmdMinus45 = value;
				if (_cmdMinus45 != null)
				{
					_cmdMinus45.Click += cmdMinus45_Click;
				}
			}
		}
		
		public virtual System.Windows.Forms.Button cmdSetWall
		{
			get
			{
				return _cmdSetWall;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdSetWall != null)
				{
					_cmdSetWall.Click -= cmdSetWall_Click;
				}
				_cmdSetWall = value;
				if (_cmdSetWall != null)
				{
					_cmdSetWall.Click += cmdSetWall_Click;
				}
			}
		}
		
		public virtual System.Windows.Forms.Button cmdCompleteRoom
		{
			get
			{
				return _cmdCompleteRoom;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdCompleteRoom != null)
				{
					_cmdCompleteRoom.Click -= cmdCompleteRoom_Click;
				}
				_cmdCompleteRoom = value;
				if (_cmdCompleteRoom != null)
				{
					_cmdCompleteRoom.Click += cmdCompleteRoom_Click;
				}
			}
		}
		
		public virtual System.Windows.Forms.Button cmdRemoveWall
		{
			get
			{
				return _cmdRemoveWall;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdRemoveWall != null)
				{
					_cmdRemoveWall.Click -= cmdRemoveWall_Click;
				}
				_cmdRemoveWall = value;
				if (_cmdRemoveWall != null)
				{
					_cmdRemoveWall.Click += cmdRemoveWall_Click;
				}
			}
		}
		
		public virtual System.Windows.Forms.Label Label2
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
		
		public virtual System.Windows.Forms.Label Label3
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
		
		public virtual System.Windows.Forms.Label Label5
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
		
		public virtual System.Windows.Forms.Label Label4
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
		
		public virtual System.Windows.Forms.Label Label6
		{
			get
			{
				return _Label6;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                _Label6 = value;
			}
		}
		
		public virtual System.Windows.Forms.GroupBox Frame1
		{
			get
			{
				return _Frame1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                _Frame1 = value;
			}
		}
		
		public virtual System.Windows.Forms.PictureBox Image1
		{
			get
			{
				return _Image1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                _Image1 = value;
			}
		}
		
		// Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			// components is released only on an explicit Dispose, not on finalization.
			if (Disposing)
			{
				if (!(components == null))
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		//Required by the Windows Form Designer
		
		private System.ComponentModel.IContainer components;
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_Room));
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.cmdCompleteRoom = new System.Windows.Forms.Button();
			this.cmdRemoveWall = new System.Windows.Forms.Button();
			this.Image1 = new System.Windows.Forms.PictureBox();
			this.picPreview = new System.Windows.Forms.PictureBox();
			this.cmdHelp = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdOK = new System.Windows.Forms.Button();
			this.Frame1 = new System.Windows.Forms.GroupBox();
			this.txtNumber = new System.Windows.Forms.TextBox();
			this.txtLength = new System.Windows.Forms.TextBox();
			this.txtWidth = new System.Windows.Forms.TextBox();
			this.txtHeight = new System.Windows.Forms.TextBox();
			this.txtAngle = new System.Windows.Forms.TextBox();
			this.cmdPlus45 = new System.Windows.Forms.Button();
			this.cmdMinus45 = new System.Windows.Forms.Button();

			this.cmdSetWall = new System.Windows.Forms.Button();
			this.Label2 = new System.Windows.Forms.Label();
			this.Label3 = new System.Windows.Forms.Label();
			this.Label5 = new System.Windows.Forms.Label();
			this.Label4 = new System.Windows.Forms.Label();
			this.Label6 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)this.Image1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.picPreview).BeginInit();
			this.Frame1.SuspendLayout();
			this.SuspendLayout();
			this.cmdCompleteRoom.BackColor = System.Drawing.SystemColors.Control;
			this.cmdCompleteRoom.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdCompleteRoom.Enabled = false;
			this.cmdCompleteRoom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdCompleteRoom.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdCompleteRoom.Location = new System.Drawing.Point(27, 285);
			this.cmdCompleteRoom.Name = "cmdCompleteRoom";
			this.cmdCompleteRoom.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdCompleteRoom.Size = new System.Drawing.Size(99, 25);
			this.cmdCompleteRoom.TabIndex = 8;
			this.cmdCompleteRoom.Text = "&Complete Room";
			this.ToolTip1.SetToolTip(this.cmdCompleteRoom, "Automatically close the room");
			this.cmdCompleteRoom.UseVisualStyleBackColor = true;
			this.cmdRemoveWall.BackColor = System.Drawing.SystemColors.Control;
			this.cmdRemoveWall.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdRemoveWall.Enabled = false;
			this.cmdRemoveWall.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdRemoveWall.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdRemoveWall.Location = new System.Drawing.Point(27, 249);
			this.cmdRemoveWall.Name = "cmdRemoveWall";
			this.cmdRemoveWall.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdRemoveWall.Size = new System.Drawing.Size(99, 25);
			this.cmdRemoveWall.TabIndex = 7;
			this.cmdRemoveWall.Text = "&Remove Wall";
			this.ToolTip1.SetToolTip(this.cmdRemoveWall, "Remove the last wall");
			this.cmdRemoveWall.UseVisualStyleBackColor = true;
			this.Image1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Image1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Image1.Image = ((System.Drawing.Image)(resources.GetObject("Image1.Image")));
			this.Image1.Location = new System.Drawing.Point(246, 204);
			this.Image1.Name = "Image1";
			this.Image1.Size = new System.Drawing.Size(104, 84);
			this.Image1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.Image1.TabIndex = 14;
			this.Image1.TabStop = false;
			this.ToolTip1.SetToolTip(this.Image1, "Angle Guideline");
			this.picPreview.BackColor = System.Drawing.SystemColors.Control;
			this.picPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.picPreview.Cursor = System.Windows.Forms.Cursors.Default;
			this.picPreview.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.picPreview.ForeColor = System.Drawing.SystemColors.ControlText;
			this.picPreview.Location = new System.Drawing.Point(192, 11);
			this.picPreview.Name = "picPreview";
			this.picPreview.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.picPreview.Size = new System.Drawing.Size(207, 175);
			this.picPreview.TabIndex = 13;
			this.picPreview.TabStop = false;
			this.ToolTip1.SetToolTip(this.picPreview, "Room Preview");
			this.cmdHelp.BackColor = System.Drawing.SystemColors.Control;
			this.cmdHelp.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdHelp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdHelp.Location = new System.Drawing.Point(341, 306);
			this.cmdHelp.Name = "cmdHelp";
			this.cmdHelp.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdHelp.Size = new System.Drawing.Size(73, 25);
			this.cmdHelp.TabIndex = 11;
			this.cmdHelp.Text = "&Help";
			this.cmdHelp.UseVisualStyleBackColor = true;
			this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
			this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdCancel.Location = new System.Drawing.Point(261, 306);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdCancel.Size = new System.Drawing.Size(73, 25);
			this.cmdCancel.TabIndex = 10;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdOK.BackColor = System.Drawing.SystemColors.Control;
			this.cmdOK.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdOK.Enabled = false;
			this.cmdOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdOK.Location = new System.Drawing.Point(181, 306);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdOK.Size = new System.Drawing.Size(73, 25);
			this.cmdOK.TabIndex = 9;
			this.cmdOK.Text = "OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.Frame1.BackColor = System.Drawing.SystemColors.Control;
			this.Frame1.Controls.Add(this.txtNumber);
			this.Frame1.Controls.Add(this.txtLength);
			this.Frame1.Controls.Add(this.txtWidth);
			this.Frame1.Controls.Add(this.txtHeight);
			this.Frame1.Controls.Add(this.txtAngle);
			this.Frame1.Controls.Add(this.cmdPlus45);
			this.Frame1.Controls.Add(this.cmdMinus45);

			this.Frame1.Controls.Add(this.cmdSetWall);
			this.Frame1.Controls.Add(this.cmdCompleteRoom);
			this.Frame1.Controls.Add(this.cmdRemoveWall);
			this.Frame1.Controls.Add(this.Label2);
			this.Frame1.Controls.Add(this.Label3);
			this.Frame1.Controls.Add(this.Label5);
			this.Frame1.Controls.Add(this.Label4);
			this.Frame1.Controls.Add(this.Label6);
			this.Frame1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame1.Location = new System.Drawing.Point(12, 4);
			this.Frame1.Name = "Frame1";
			this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame1.Size = new System.Drawing.Size(156, 329);
			this.Frame1.TabIndex = 12;
			this.Frame1.TabStop = false;
			this.Frame1.Text = "Wall Details";
			this.txtNumber.AcceptsReturn = true;
			this.txtNumber.BackColor = System.Drawing.SystemColors.Window;
			this.txtNumber.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtNumber.Enabled = false;
			this.txtNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtNumber.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtNumber.Location = new System.Drawing.Point(75, 24);
			this.txtNumber.MaxLength = 0;
			this.txtNumber.Name = "txtNumber";
			this.txtNumber.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtNumber.Size = new System.Drawing.Size(45, 20);
			this.txtNumber.TabIndex = 18;
			this.txtNumber.Text = "0";
			this.txtLength.AcceptsReturn = true;
			this.txtLength.BackColor = System.Drawing.SystemColors.Window;
			this.txtLength.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtLength.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtLength.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtLength.Location = new System.Drawing.Point(75, 126);
			this.txtLength.MaxLength = 0;
			this.txtLength.Name = "txtLength";
			this.txtLength.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtLength.Size = new System.Drawing.Size(61, 20);
			this.txtLength.TabIndex = 2;
			this.txtLength.Text = "0";
			this.txtWidth.AcceptsReturn = true;
			this.txtWidth.BackColor = System.Drawing.SystemColors.Window;
			this.txtWidth.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtWidth.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtWidth.Location = new System.Drawing.Point(75, 60);
			this.txtWidth.MaxLength = 0;
			this.txtWidth.Name = "txtWidth";
			this.txtWidth.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtWidth.Size = new System.Drawing.Size(61, 20);
			this.txtWidth.TabIndex = 0;
			this.txtWidth.Text = "0";
			this.txtHeight.AcceptsReturn = true;
			this.txtHeight.BackColor = System.Drawing.SystemColors.Window;
			this.txtHeight.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtHeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtHeight.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtHeight.Location = new System.Drawing.Point(75, 93);
			this.txtHeight.MaxLength = 0;
			this.txtHeight.Name = "txtHeight";
			this.txtHeight.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtHeight.Size = new System.Drawing.Size(61, 20);
			this.txtHeight.TabIndex = 1;
			this.txtHeight.Text = "0";
			this.txtAngle.AcceptsReturn = true;
			this.txtAngle.BackColor = System.Drawing.SystemColors.Window;
			this.txtAngle.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtAngle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtAngle.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtAngle.Location = new System.Drawing.Point(57, 177);
			this.txtAngle.MaxLength = 0;
			this.txtAngle.Name = "txtAngle";
			this.txtAngle.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtAngle.Size = new System.Drawing.Size(45, 20);
			this.txtAngle.TabIndex = 4;
			this.txtAngle.Text = "0";
			this.cmdPlus45.BackColor = System.Drawing.SystemColors.Control;
			this.cmdPlus45.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdPlus45.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdPlus45.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdPlus45.Location = new System.Drawing.Point(12, 178);
			this.cmdPlus45.Name = "cmdPlus45";
			this.cmdPlus45.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdPlus45.Size = new System.Drawing.Size(33, 20);
			this.cmdPlus45.TabIndex = 3;
			this.cmdPlus45.Text = "+45";
			this.cmdPlus45.UseVisualStyleBackColor = true;
			this.cmdMinus45.BackColor = System.Drawing.SystemColors.Control;
			this.cmdMinus45.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdMinus45.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdMinus45.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdMinus45.Location = new System.Drawing.Point(111, 177);
			this.cmdMinus45.Name = "cmdMinus45";
			this.cmdMinus45.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdMinus45.Size = new System.Drawing.Size(33, 20);
			this.cmdMinus45.TabIndex = 5;
			this.cmdMinus45.Text = "-45";
			this.cmdMinus45.UseVisualStyleBackColor = true;
			this.cmdSetWall.BackColor = System.Drawing.SystemColors.Control;
			this.cmdSetWall.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdSetWall.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdSetWall.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdSetWall.Location = new System.Drawing.Point(27, 213);
			this.cmdSetWall.Name = "cmdSetWall";
			this.cmdSetWall.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdSetWall.Size = new System.Drawing.Size(99, 25);
			this.cmdSetWall.TabIndex = 6;
			this.cmdSetWall.Text = "&Set Wall";
			this.cmdSetWall.UseVisualStyleBackColor = true;
			this.Label2.AutoSize = true;
			this.Label2.BackColor = System.Drawing.SystemColors.Control;
			this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label2.Location = new System.Drawing.Point(12, 27);
			this.Label2.Name = "Label2";
			this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label2.Size = new System.Drawing.Size(44, 13);
			this.Label2.TabIndex = 19;
			this.Label2.Text = "Number";
			this.Label3.AutoSize = true;
			this.Label3.BackColor = System.Drawing.SystemColors.Control;
			this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label3.Location = new System.Drawing.Point(12, 129);
			this.Label3.Name = "Label3";
			this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label3.Size = new System.Drawing.Size(40, 13);
			this.Label3.TabIndex = 17;
			this.Label3.Text = "Length";
			this.Label5.AutoSize = true;
			this.Label5.BackColor = System.Drawing.SystemColors.Control;
			this.Label5.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Label5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label5.Location = new System.Drawing.Point(12, 96);
			this.Label5.Name = "Label5";
			this.Label5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label5.Size = new System.Drawing.Size(38, 13);
			this.Label5.TabIndex = 16;
			this.Label5.Text = "Height";
			this.Label4.AutoSize = true;
			this.Label4.BackColor = System.Drawing.SystemColors.Control;
			this.Label4.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Label4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label4.Location = new System.Drawing.Point(12, 63);
			this.Label4.Name = "Label4";
			this.Label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label4.Size = new System.Drawing.Size(56, 13);
			this.Label4.TabIndex = 15;
			this.Label4.Text = "Thickness";
			this.Label6.AutoSize = true;
			this.Label6.BackColor = System.Drawing.SystemColors.Control;
			this.Label6.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Label6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label6.Location = new System.Drawing.Point(63, 159);
			this.Label6.Name = "Label6";
			this.Label6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label6.Size = new System.Drawing.Size(34, 13);
			this.Label6.TabIndex = 14;
			this.Label6.Text = "Angle";
			this.AcceptButton = this.cmdOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(422, 344);
			this.Controls.Add(this.cmdHelp);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.picPreview);
			this.Controls.Add(this.Frame1);
			this.Controls.Add(this.Image1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(585, 157);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frm_Room";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Room";
			((System.ComponentModel.ISupportInitialize)this.Image1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.picPreview).EndInit();
			this.Frame1.ResumeLayout(false);
			this.Frame1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		/// <summary>
		/// rm is the room that cmdOK_Click fills with AddWall and then Init.
		/// </summary>
		public frm_Room(CRoom rm)
		{
			Load += frm_Room_Load;

			Walls = new frm_Room.TWall[101];
			InitializeComponent();

			mRoom = rm;
		}
		
		
		private void ScaleToFit()
		{
			// Called routine to establish new co-ordinate transform, to fit
			// the picture box - the plan is centered within the picture box

			float px;
			double maxX;
			double minX;
			double maxY;
			double minY;
			int i;
			float RW;
			float RL;
			float XMid;
			float YMid;

			// invaspect is width over height; a 200 x 100 box gives 2.
			px = this.picPreview.ClientRectangle.Width;
			float invaspect = (float) ((double) this.picPreview.ClientRectangle.Width / this.picPreview.ClientRectangle.Height);

			// With no walls, a 5000 by 5000 square from the origin is framed so the first wall has
			// room.
			if (this.numWalls == 0) {
				// no points yet defined
				minX = 0.0;
				minY = 0.0;
				maxX = WLENGTH; // cms
				maxY = WLENGTH; // cms
			} else {
				// establish data bounds
				minX = 1.0e6;
				maxX = -minX;
				minY = 1.0e6;
				maxY = -minY;
		        for (i = 1; i <= this.numWalls; i++) {
				    if ((double) this.Walls[i].X1 > maxX) {
					    maxX = this.Walls[i].X1;
				    }
                    if ((double) this.Walls[i].x2 > maxX) {
						maxX = this.Walls[i].x2;
					}
                    if ((double) this.Walls[i].X1 < minX) {
						minX = this.Walls[i].X1;
					}
                    if ((double) this.Walls[i].x2 < minX) {
						minX = this.Walls[i].x2;
					}
                    if ((double) this.Walls[i].Y1 > maxY)	{
						maxY = this.Walls[i].Y1;
					}
                    if ((double) this.Walls[i].y2 > maxY)	{
						maxY = this.Walls[i].y2;
					}
                    if ((double) this.Walls[i].Y1 < minY)	{
						minY = this.Walls[i].Y1;
					}
                    if ((double) this.Walls[i].y2 < minY)	{
                        minY = this.Walls[i].y2;
					}
                }
			}

			// 500 units of margin are added to each span so walls do not touch the border.
			RL = (float) (maxY - minY) + 500.0f;
			RW = (float) (maxX - minX) + 500.0f;
			XMid = (float) ((maxX + minX) / 2.0);
			YMid = (float) ((maxY + minY) / 2.0);
			// Only one span is enlarged, to match the box's aspect. For example, with a 200 x 100
			// box and one wall from (0,0) to (1000,0): RW = 1500, RL = 500, and 3 > 2, so RL
			// becomes 750.
			if (((RW / RL) > invaspect)) /* wide */ {
				RL = RW / invaspect;
			} else /* tall */ {
				RW = RL * invaspect;
			}
			// Continuing the example, mMag = 200 / 1500 ≈ 0.133, mxShift = 750 - 500 = 250 and
			// myShift = 375. Point (0,0) then draws at (33.3, 50), the vertical centre of the
			// 100-pixel box.
			this.mMag = this.picPreview.ClientRectangle.Width / RW;
			this.mxShift = RW / 2.0f - XMid;
			this.myShift = RL / 2.0f - YMid;

		}
		
		
		private void SetControls()
		{
			// Set controls according to current values of data

			if (this.fComplete) {
				// can't do now
				this.cmdPlus45.Enabled = false;
				this.cmdMinus45.Enabled = false;
				this.cmdSetWall.Enabled = false;
				this.txtLength.Enabled = false;
				this.txtAngle.Enabled = false;
				this.cmdCompleteRoom.Enabled = false;
				// closed shape ok
				this.cmdOK.Enabled = true;
				this.cmdOK.Focus();
			} else {
				// can do now
				this.cmdPlus45.Enabled = true;
				this.cmdMinus45.Enabled = true;
				this.cmdSetWall.Enabled = true;
				this.txtLength.Enabled = true;
				this.txtAngle.Enabled = true;
				// Closing needs at least two walls; with one wall, the closing wall would run
				// straight back along it.
				if (this.numWalls > 1) {
					this.cmdCompleteRoom.Enabled = true;
				} else {
					this.cmdCompleteRoom.Enabled = false;
				}
				this.cmdOK.Enabled = false;
			}

			// Thickness and height are editable only before the first wall, because every wall
			// takes th and ht from that point.
			if (this.numWalls == 0) {
				// can alter width, height
				this.txtHeight.Enabled = true;
				this.txtWidth.Enabled = true;
				this.cmdRemoveWall.Enabled = false;
			} else {
				// cannot alter width, height
				this.txtHeight.Enabled = false;
				this.txtWidth.Enabled = false;
				this.cmdRemoveWall.Enabled = true;
			}

		}
		
		
		private void TranslateRoom(int X, int Y)
		{
			// Minima are rounded to whole units, so the shift nX, nY is always an integer.
			int minX = 100000;
			int minY = 100000;
			int i;
			int nX;
			int nY;

			// establish minima of data
			for (i = 1; i <= numWalls; i++) {
				if ((Walls[i].X1 <= minX)) {
					minX = System.Convert.ToInt32(Math.Round(Walls[i].X1));
				}
				if ((Walls[i].Y1 <= minY)) {
					minY = System.Convert.ToInt32(Math.Round(Walls[i].Y1));
				}
				if ((Walls[i].x2 <= minX)) {
					minX = System.Convert.ToInt32(Math.Round(Walls[i].x2));
				}
				if ((Walls[i].y2 <= minY)) {
					minY = System.Convert.ToInt32(Math.Round(Walls[i].y2));
				}
			}

			// After the shift, the smallest x and y become X and Y. For example, a minimum x of
			// -300 with X = 0 gives nX = -300, and every x grows by 300.
			nX = minX - X;
			nY = minY - Y;

			for (i = 1; i <= numWalls; i++) {
				Walls[i].X1 = Walls[i].X1 - nX;
				Walls[i].Y1 = Walls[i].Y1 - nY;
				Walls[i].x2 = Walls[i].x2 - nX;
				Walls[i].y2 = Walls[i].y2 - nY;
			}
		}
		
		
		private bool CheckWall()
		{
			// Checks input values for new wall - if not valid "Set Wall"
			// is disabled - tries to avoid lengthy error messages occurring
			// when numbers are actually entered.

			try
			{

				// GetDim also stores the parsed length in curL, which DrawWalls reads right after
				// calling this.
				if (((bool) ! modInput.GetDim(this.txtLength, ref this.curL))) {
					return false;
				}
				if (((bool) ! Versioned.IsNumeric(this.txtAngle.Text))) {
					return false;
				}
				// Val reads the leading number, so a zero or non-numeric length rejects the wall.
				if ((Conversion.Val(this.txtLength.Text) == 0)) {
					return false;
				}
				// Rejects an angle exactly opposite the last wall, which would run back over it.
				// For example, 270 after a 90 wall gives |180 - 180| = 0.
				if ((this.numWalls > 0) && (Math.Abs(Math.Abs(Conversions.ToDouble(this.txtAngle.Text) - this.Walls[this.numWalls].angle) - 180) < 0.01))
				{
					return false;
				}
				return true;

			} catch (Exception exc) {
				// Any parse failure only disables Set Wall; no message is shown here.
				return false;
			}
		}


		private void cmdCancel_Click(System.Object Sender, System.EventArgs e)
		{
			this.Close();
		}
		
		private void cmdOK_Click(System.Object Sender, System.EventArgs e)
		{
			// Add walls to the new Room
			// then close this form

			int i;
			double a;

			// The outline is moved so its minimum corner is at (0, 0) before it is handed over.
			this.TranslateRoom(0, 0);
			a = this.Area();
			// The walls are added unchanged when the signed area is negative. Otherwise they are
			// added last to first with ends swapped, so the outline runs the other way, which
			// flips the area's sign.
			if ((a < 0.0)) {
				for (i = 1; i <= this.numWalls; i++) {
					this.mRoom.AddWall(this.Walls[i].X1, this.Walls[i].Y1, this.Walls[i].x2, this.Walls[i].y2, this.Walls[i].angle, this.Walls[i].lN, this.Walls[i].wd, this.Walls[i].ht);
				}
			} else {
				for (i = this.numWalls; i >= 1; i += -1) {
					// Reversing a wall turns its direction round: 90 becomes 270, and 270 becomes
					// 90 through mod 360. The stored angle is changed in place.
					this.Walls[i].angle = ((this.Walls[i].angle + 180.0) % 360.0);
					this.mRoom.AddWall(this.Walls[i].x2, this.Walls[i].y2, this.Walls[i].X1, this.Walls[i].Y1, this.Walls[i].angle, this.Walls[i].lN, this.Walls[i].wd, this.Walls[i].ht);
				}
			}
			// Init runs only after every AddWall call.
			this.mRoom.Init();
			this.Close();
			this.OK = true;

		}
		
		
		private double Area()
		{
			// Calculate area enclosed by room sides
			// using Stokes triangulation
			// returned in cm squared units

			int i;
			double X1;
			double Y1;
			double x2;
			double y2;
			double a = default(double);

			for (i = 1; i <= numWalls; i++) {
				X1 = Walls[i].X1;
				Y1 = Walls[i].Y1;
				x2 = Walls[i].x2;
				y2 = Walls[i].y2;
				// Shoelace sum. For walls at angles 0, 90, 180 and 270 round the square (0,0),
				// (100,0), (100,100), (0,100), only the second wall adds (200)(-100), giving
				// -10000 after halving.
				a = a + (X1 + x2) * (Y1 - y2);
			}
			a = a / 2.0;

			return a;

		}
		
		
		private bool WallCrosses(double nx, double ny)
		{
			// See if new wall crosses any existing walls - save painful closure
			// later!

			if (numWalls < 2) {
				return false;
			}

			PointF[] P = new PointF[numWalls - 1 + 1];
			int i;
			// The points are the starts of walls 1 to numWalls, so the polyline covers every wall
			// except the last. That wall always meets the new one at (curX, curY) and is left out.
			for (i = 1; i <= numWalls; i++) {
				P[i - 1].X = (float) Walls[i].X1;
				P[i - 1].Y = (float) Walls[i].Y1;
			}
			PointF a = default(PointF);
			PointF b = default(PointF);
			a.X = (float) curX;
			a.Y = (float) curY;
			b.X = (float) nx;
			b.Y = (float) ny;

			return modFunctions.LineCrossesPolyline(a, b, P);

		}
		
		
		private bool LastWallCrosses()
		{
			// See if proposed closure crosses any existing walls - save painful closure
			// later!
			// try all, except the first

			PointF[] P = new PointF[numWalls - 2 + 1];
			int i;
			for (i = 2; i <= numWalls; i++) {
				P[i - 2].X = (float) Walls[i].X1;
				P[i - 2].Y = (float) Walls[i].Y1;
			}

			PointF a = default(PointF);
			PointF b = default(PointF);
			a.X = (float) curX;
			a.Y = (float) curY;
			b.X = (float) startx;
			b.Y = (float) starty;

			return modFunctions.LineCrossesPolyline(a, b, P);

		}

		private void ShowCrossMessage()
		{
			string msg = "Walls cannot cross";
			Interaction.MsgBox(msg, MsgBoxStyle.Critical, null);
		}
		
		private void cmdHelp_Click(System.Object Sender, System.EventArgs e)
		{
			// Opens topic 1 of the application help file.
			Help.ShowHelp(this, modMain.Def.HelpFile, HelpNavigator.TopicId, "1");
		}
		
		private void cmdPlus45_Click(System.Object Sender, System.EventArgs e)
		{
			// Increase angle by 45 degrees ...
			int ang = System.Convert.ToInt32(Math.Round(Conversion.Val(this.txtAngle.Text))) + 45;
			// Only values above 360 wrap, so 360 stays as it is, and 350 becomes 395 - 360 = 35.
			// Non-numeric text counts as 0 through Val.
			if ((ang > 360)) {
				ang = (ang - 360);
			}
			this.txtAngle.Text = Conversions.ToString(ang);
			// Focus returns to the length so the next value can be typed straight away.
			modFunctions.Highlight(this.txtLength);
		}
		
		private void cmdMinus45_Click(System.Object Sender, System.EventArgs e)
		{
			// Decrease angle by 45 degrees ...
			int ang = System.Convert.ToInt32(Math.Round(Conversion.Val(this.txtAngle.Text))) - 45;
			// For example, 20 becomes -25 + 360 = 335; 0 becomes 315.
			if ((ang < 0)) {
                ang = (ang + 360);
            }
			this.txtAngle.Text = Conversions.ToString(ang);
			modFunctions.Highlight(this.txtLength);
		}
		
		private void cmdCompleteRoom_Click(System.Object Sender, System.EventArgs e)
		{
			// SetControls runs even if FinishRoom returned early because the walls crossed, so the
			// controls stay as they were.
			this.FinishRoom();
			this.SetControls();
		}
		
		private void frm_Room_Load(System.Object Sender, System.EventArgs e)
		{
			// needed for txt changed events !
			this.mInitialized = true;

			// Centres the angle guide picture horizontally under the preview.
			this.Image1.Left = System.Convert.ToInt32(Math.Round(this.picPreview.Left + this.picPreview.Width / 2.0 - this.Image1.Width / 2.0));

			// Initialize
			this.numWalls = 0;
			this.fComplete = false;
			this.OK = false;
			this.startx = 0;
			this.starty = 0;
			this.curY = 0.0;
			this.curX = 0.0;

			// Show and Refresh come before the defaults are written, so the form is on screen when
			// the TextChanged handlers first run.
			this.Show();
			this.Refresh();

			modInput.OutputDim(this.txtHeight, WHEIGHT);
			modInput.OutputDim(this.txtWidth, WTHICK);

			// NewWall prepares wall 1 at the origin.
			this.NewWall();

		}
		
		private void NewWall()
		{
			// prepare for new segment
			ScaleToFit();
			// ScaleToFit runs first so the invalidate at the end paints with a transform that
			// includes the last wall.
			this.txtNumber.Text = Conversions.ToString(numWalls + 1);
			// Writing the default length fires txtLength_TextChanged, which re-checks the wall and
			// enables or disables Set Wall.
			modInput.OutputDim(this.txtLength, WLENGTH);
			modFunctions.Highlight(this.txtLength);

			// update plan
			UpdatePlan();

		}
		
		private void cmdSetWall_Click(System.Object Sender, System.EventArgs e)
		{
			// Set details of the wall, then ready for next

			// Check Data
			if ((this.numWalls == 0)) {
				// CheckDim returning true means the value was rejected; the handler stops without
				// storing anything.
				if ((modInput.CheckDim(this.txtWidth, 10, 1000, 0.5f, 36f, "Width", ref this.th))) {
					return;
				}
				if ((modInput.CheckDim(this.txtHeight, 100, 10000, 0.5f, 360f, "Wall Height", ref this.ht))) {
					return;
				}
			}
			if ((modInput.CheckDim(this.txtLength, 25, 20000, 1f, 720f, "Wall Length", ref this.curL))) {
				return;
			}
			if ((modInput.CheckNum(this.txtAngle, 0, 360, "Angle"))) {
				return;
			}

			double a = Conversion.Val(this.txtAngle.Text);
			// The angle is taken from +x toward +y. For example, length 5000 at 90 ends 5000
			// further along y, with x changed only by floating-point residue from Cos.
			double x2 = (this.curX + this.curL * Math.Cos(a * Math.PI / 180.0));
			double y2 = (this.curY + this.curL * Math.Sin(a * Math.PI / 180.0));

			// A wall that ends on the room's start meets the first wall there without crossing it.
			if (this.WallCrosses(x2, y2) && (Math.Round(x2 - this.startx) != 0 || Math.Round(y2 - this.starty) != 0)) {
				this.ShowCrossMessage();
				return;
			}

			// multi-wall test ?
			if (((this.numWalls > 0)) && Math.Abs(a - this.Walls[this.numWalls].angle) < 0.01) {
				// A wall at the same angle as the last one lengthens that wall instead of adding a
				// new one; its number, thickness and height stay the same.
				this.Walls[this.numWalls].x2 = x2;
				this.Walls[this.numWalls].y2 = y2;
				this.Walls[this.numWalls].lN = this.Walls[this.numWalls].lN + this.curL;
			} else {
				// numWalls is incremented before the store, so the first wall goes into slot 1.
				this.numWalls++;
                this.Walls[numWalls].N = System.Convert.ToInt32(this.txtNumber.Text);
                this.Walls[numWalls].X1 = this.curX;
                this.Walls[numWalls].Y1 = this.curY;
                this.Walls[numWalls].x2 = x2;
                this.Walls[numWalls].y2 = y2;
                this.Walls[numWalls].lN = this.curL;
                this.Walls[numWalls].wd = this.th;
                this.Walls[numWalls].ht = this.ht;
                this.Walls[numWalls].angle = a;
			}
			// fix things up at this end
			this.SetControls();

			// The current point moves only after the wall is stored; NewWall then renumbers the
			// boxes and repaints from the new end.
			this.curX = x2;
			this.curY = y2;
			this.NewWall();

		}
		
		private void UpdatePlan()
		{
			// Draw existing walls in picPreview
			this.picPreview.Invalidate();
		}
		
		private void cmdRemoveWall_Click(System.Object Sender, System.EventArgs e)
		{
			// Remove the last wall from the walls array

			this.numWalls--;
			// The current point and angle go back to the end and direction of what is now the last
			// wall. With that angle, the next Set Wall extends that wall rather than adding a new
			// one.
			if ((this.numWalls > 0)) {
                this.curX = this.Walls[numWalls].x2;
                this.curY = this.Walls[numWalls].y2;
                // Setting Text fires txtAngle_TextChanged, which re-checks the wall and redraws.
                this.txtAngle.Text = Conversions.ToString(this.Walls[numWalls].angle);
            } else {
				this.curX = this.startx;
				this.curY = this.starty;
				this.txtAngle.Text = Conversions.ToString(0);
			}
			// Removing after a close drops the closing wall, or all of the wall it was merged
			// into.
			this.fComplete = false;
			this.SetControls();
			this.NewWall();

		}
		
		private void FinishRoom()
		{
			// generate a closing wall
            double Angle = 57.29577951308238 * modFunctions.FindAngle(this.startx, this.starty, this.curX, this.curY);
            double curDX = this.curX - this.startx;
            double curDY = this.curY - this.starty;
			// Distance back to the start. For example, current point (3000, 4000) with start (0,
			// 0) gives 5000.
			double curLength = Math.Sqrt(curDX * curDX + curDY * curDY);

            // If the current point is already back at the start within rounding, no wall is added;
            // the room is only marked complete.
            if ((System.Convert.ToInt32(Math.Round(curLength)) > 0)) {

                if (this.LastWallCrosses()) {
                    this.ShowCrossMessage();
                    return;
                }

                // multi-wall test ?
                if (Math.Abs(Angle - this.Walls[this.numWalls].angle) < 0.01) {
                    this.Walls[this.numWalls].x2 = this.startx;
                    this.Walls[this.numWalls].y2 = this.starty;
                    this.Walls[this.numWalls].lN = this.Walls[this.numWalls].lN + curLength;
                } else {
                    // The boxes are filled with the closing wall's values before it is stored, and
                    // their TextChanged handlers fire.
                    modInput.OutputDim(this.txtLength, System.Convert.ToInt32(Math.Round(curLength)));
                    this.txtAngle.Text = Conversions.ToString(Angle);
                    this.numWalls++;
                    this.Walls[numWalls].N = System.Convert.ToInt32(this.txtNumber.Text);
                    this.Walls[numWalls].X1 = this.curX;
                    this.Walls[numWalls].Y1 = this.curY;
                    this.Walls[numWalls].x2 = this.startx;
                    this.Walls[numWalls].y2 = this.starty;
                    this.Walls[numWalls].lN = curLength;
                    this.Walls[numWalls].wd = this.th;
                    this.Walls[numWalls].ht = this.ht;
                    this.Walls[numWalls].angle = Angle;
                }


			}
			this.fComplete = true;
			this.UpdatePlan();
		}
		
		private void txtAngle_TextChanged(System.Object Sender, System.EventArgs e)
		{
			if (!this.mInitialized) {
				return;
			}
			// Every edit re-runs CheckWall, so Set Wall is enabled only for a length and angle
			// that CheckWall accepts.
			this.cmdSetWall.Enabled = this.CheckWall();
			// The red preview of the wall being entered follows every edit.
			this.UpdatePlan();
		}
		
		private void txtAngle_KeyPress(System.Object Sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Backspace (8) is always allowed through.
			if (((int) e.KeyChar == 8)) {
				return;
			} else if ((Strings.Len(this.txtAngle.Text) - this.txtAngle.SelectionLength >= 3)) {
				e.Handled = true;
				Interaction.Beep();
			} else {
				// CheckIntKey's result becomes Handled, so true swallows the key.
				e.Handled = modInput.CheckIntKey(e.KeyChar, false);
			}
		}
		
		private void txtHeight_KeyPress(System.Object Sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Keys rejected by CheckDimKey are swallowed; the same check is used for length and
			// thickness.
			e.Handled = modInput.CheckDimKey(e.KeyChar);
		}
		
		private void txtLength_TextChanged(System.Object Sender, System.EventArgs e)
		{
			if (!this.mInitialized) {
				return;
			}
			this.cmdSetWall.Enabled = this.CheckWall();
			this.UpdatePlan();
		}
		
		private void txtLength_KeyPress(System.Object Sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = modInput.CheckDimKey(e.KeyChar);
		}
		
		private void txtWidth_KeyPress(System.Object Sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = modInput.CheckDimKey(e.KeyChar);
		}
		private void DrawWalls(Graphics g)
		{
			// Plan point (x, y) is drawn at ((x + mxShift) * mMag, (y + myShift) * mMag), as set by ScaleToFit.
			int i;
			// The y axis is not flipped, so an angle of 90 draws downward on screen.
			for (i = 1; i <= this.numWalls; i++) {
				g.DrawLine(Pens.Black, (float) (this.Walls[i].X1 + this.mxShift) * this.mMag, (float) (this.Walls[i].Y1 + this.myShift) * this.mMag,
					(float) (this.Walls[i].x2 + this.mxShift) * this.mMag, (float) (this.Walls[i].y2 + this.myShift) * this.mMag);
			}
			// The wall being entered, from the current point, while its length and angle are valid.
			if (!this.fComplete && this.CheckWall()) {
				double a = Conversion.Val(this.txtAngle.Text) * Math.PI / 180.0;
				g.DrawLine(Pens.Red, (float) (this.curX + this.mxShift) * this.mMag, (float) (this.curY + this.myShift) * this.mMag,
					(float) (this.curX + this.curL * Math.Cos(a) + this.mxShift) * this.mMag, (float) (this.curY + this.curL * Math.Sin(a) + this.myShift) * this.mMag);
			}
		}

        #region picturebox
        private void picPreview_Paint(Object sender, PaintEventArgs e)
        {
            // All drawing happens here, on the Graphics of the paint event, so the plan reappears
            // whenever the box repaints.
            this.DrawWalls(e.Graphics);
        }
        #endregion

    }
	
}
