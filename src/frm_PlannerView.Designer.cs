namespace LORDETRA
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class frm_PlannerView : global::System.Windows.Forms.Form
	{
		private global::System.ComponentModel.IContainer components;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("PictureBox1")]
		private global::System.Windows.Forms.PictureBox _PictureBox1;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("PictureBox2")]
		private global::System.Windows.Forms.PictureBox _PictureBox2;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("TrackBar1")]
		private global::System.Windows.Forms.TrackBar _TrackBar1;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("butSide")]
		private global::System.Windows.Forms.Button _butSide;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("ListViews")]
		private global::System.Windows.Forms.ListView _ListViews;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("ContextMenuMain")]
		private global::System.Windows.Forms.ContextMenuStrip _ContextMenuMain;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("AddLabelToolStripMenuItem")]
		private global::System.Windows.Forms.ToolStripMenuItem _AddLabelToolStripMenuItem;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("butNew")]
		private global::System.Windows.Forms.Button _butNew;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("butPrint")]
		private global::System.Windows.Forms.Button _butPrint;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("Button2")]
		private global::System.Windows.Forms.Button _Button2;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("Button3")]
		private global::System.Windows.Forms.Button _Button3;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("HScrollBar1")]
		private global::System.Windows.Forms.HScrollBar _HScrollBar1;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("VScrollBar1")]
		private global::System.Windows.Forms.VScrollBar _VScrollBar1;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("ButtonAdvancedOptions")]
		private global::System.Windows.Forms.Button _ButtonAdvancedOptions;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("Label1")]
		private global::System.Windows.Forms.Label _Label1;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("ButtonPartsList")]
		private global::System.Windows.Forms.Button _ButtonPartsList;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("PictureBoxPlannerPreview")]
		private global::System.Windows.Forms.PictureBox _PictureBoxPlannerPreview;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("HScrollBarPlannerPreview")]
		private global::System.Windows.Forms.HScrollBar _HScrollBarPlannerPreview;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("ImageListControls")]
		private global::System.Windows.Forms.ImageList _ImageListControls;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("ButtonPrintAll")]
		private global::System.Windows.Forms.Button _ButtonPrintAll;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("GroupBox1")]
		private global::System.Windows.Forms.GroupBox _GroupBox1;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("TextBoxAuthor")]
		private global::System.Windows.Forms.TextBox _TextBoxAuthor;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("Label2")]
		private global::System.Windows.Forms.Label _Label2;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("Label3")]
		private global::System.Windows.Forms.Label _Label3;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("DateTimePicker1")]
		private global::System.Windows.Forms.DateTimePicker _DateTimePicker1;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("Label4")]
		private global::System.Windows.Forms.Label _Label4;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("Label5")]
		private global::System.Windows.Forms.Label _Label5;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("Label6")]
		private global::System.Windows.Forms.Label _Label6;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("TextBoxCompany")]
		private global::System.Windows.Forms.TextBox _TextBoxCompany;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("TextBoxTitle")]
		private global::System.Windows.Forms.TextBox _TextBoxTitle;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("TextBoxDescription")]
		private global::System.Windows.Forms.TextBox _TextBoxDescription;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("Label7")]
		private global::System.Windows.Forms.Label _Label7;
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("ButtonUpdateDetails")]
		private global::System.Windows.Forms.Button _ButtonUpdateDetails;

		//Form overrides dispose to clean up the component list.
		[global::System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try {
				if (disposing && components != null) {
					components.Dispose();
				}
			} finally {
				base.Dispose(disposing);
			}
		}

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[global::System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frm_PlannerView));
            this._PictureBox1 = new global::System.Windows.Forms.PictureBox();
            this._PictureBox1.MouseMove += new global::System.Windows.Forms.MouseEventHandler(this.PictureBox1_MouseMove);
            this._PictureBox1.MouseDown += new global::System.Windows.Forms.MouseEventHandler(this.PictureBox1_MouseDown);
            this._PictureBox1.MouseUp += new global::System.Windows.Forms.MouseEventHandler(this.PictureBox1_MouseUp);
            this._PictureBox1.Click += new global::System.EventHandler(this.PictureBox1_Click);
            this._PictureBox1.MouseClick += new global::System.Windows.Forms.MouseEventHandler(this.PictureBox1_MouseClick);
            this._PictureBox1.Paint += new global::System.Windows.Forms.PaintEventHandler(this.PictureBox1_Paint);
            this._PictureBox2 = new global::System.Windows.Forms.PictureBox();
            this._PictureBox2.MouseMove += new global::System.Windows.Forms.MouseEventHandler(this.PictureBox2_MouseMove);
            this._PictureBox2.MouseDown += new global::System.Windows.Forms.MouseEventHandler(this.PictureBox2_MouseDown);
            this._PictureBox2.Paint += new global::System.Windows.Forms.PaintEventHandler(this.PictureBox2_Paint);
            this._TrackBar1 = new global::System.Windows.Forms.TrackBar();
            this._TrackBar1.Scroll += new global::System.EventHandler(this.TrackBar1_Scroll);
            this._butSide = new global::System.Windows.Forms.Button();
            this._butSide.Click += new global::System.EventHandler(this.butSide_Click);
            this._ListViews = new global::System.Windows.Forms.ListView();
            this._ListViews.SelectedIndexChanged += new global::System.EventHandler(this.ListViews_SelectedIndexChanged);
            this._ListViews.ItemSelectionChanged += new global::System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViews_ItemSelectionChanged);
            this._ContextMenuMain = new global::System.Windows.Forms.ContextMenuStrip(this.components);
            this._AddLabelToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this._AddLabelToolStripMenuItem.Click += new global::System.EventHandler(this.AddLabelToolStripMenuItem_Click);
            this._butNew = new global::System.Windows.Forms.Button();
            this._butNew.Click += new global::System.EventHandler(this.butNew_Click);
            this._butPrint = new global::System.Windows.Forms.Button();
            this._butPrint.Click += new global::System.EventHandler(this.butPrint_Click);
            this._Button2 = new global::System.Windows.Forms.Button();
            this._Button2.Click += new global::System.EventHandler(this.Button2_Click_1);
            this._Button3 = new global::System.Windows.Forms.Button();
            this._Button3.Click += new global::System.EventHandler(this.Button3_Click);
            this._HScrollBar1 = new global::System.Windows.Forms.HScrollBar();
            this._HScrollBar1.Scroll += new global::System.Windows.Forms.ScrollEventHandler(this.HScrollBar1_Scroll);
            this._VScrollBar1 = new global::System.Windows.Forms.VScrollBar();
            this._VScrollBar1.Scroll += new global::System.Windows.Forms.ScrollEventHandler(this.VScrollBar1_Scroll);
            this._ButtonAdvancedOptions = new global::System.Windows.Forms.Button();
            this._ButtonAdvancedOptions.Click += new global::System.EventHandler(this.ButtonAdvancedOptions_Click);
            this._Label1 = new global::System.Windows.Forms.Label();
            this._ButtonPartsList = new global::System.Windows.Forms.Button();
            this._ButtonPartsList.Click += new global::System.EventHandler(this.ButtonPartsList_Click);
            this._PictureBoxPlannerPreview = new global::System.Windows.Forms.PictureBox();
            this._PictureBoxPlannerPreview.MouseClick += new global::System.Windows.Forms.MouseEventHandler(this.PictureBoxPlannerPreview_MouseClick);
            this._PictureBoxPlannerPreview.Resize += new global::System.EventHandler(this.PictureBoxPlannerPreview_Resize);
            this._PictureBoxPlannerPreview.Paint += new global::System.Windows.Forms.PaintEventHandler(this.PictureBoxPlannerPreview_Paint);
            this._HScrollBarPlannerPreview = new global::System.Windows.Forms.HScrollBar();
            this._HScrollBarPlannerPreview.Scroll += new global::System.Windows.Forms.ScrollEventHandler(this.HScrollBarPlannerPreview_Scroll);
            this._ImageListControls = new global::System.Windows.Forms.ImageList(this.components);
            this._ButtonPrintAll = new global::System.Windows.Forms.Button();
            this._ButtonPrintAll.Click += new global::System.EventHandler(this.ButtonPrintAll_Click);
            this._GroupBox1 = new global::System.Windows.Forms.GroupBox();
            this._ButtonUpdateDetails = new global::System.Windows.Forms.Button();
            this._ButtonUpdateDetails.Click += new global::System.EventHandler(this.ButtonUpdateDetails_Click);
            this._Label7 = new global::System.Windows.Forms.Label();
            this._TextBoxAuthor = new global::System.Windows.Forms.TextBox();
            this._TextBoxAuthor.TextChanged += new global::System.EventHandler(this.TextBoxAuthor_TextChanged);
            this._Label2 = new global::System.Windows.Forms.Label();
            this._Label3 = new global::System.Windows.Forms.Label();
            this._DateTimePicker1 = new global::System.Windows.Forms.DateTimePicker();
            this._DateTimePicker1.ValueChanged += new global::System.EventHandler(this.DateTimePicker1_ValueChanged);
            this._Label4 = new global::System.Windows.Forms.Label();
            this._Label5 = new global::System.Windows.Forms.Label();
            this._Label6 = new global::System.Windows.Forms.Label();
            this._TextBoxCompany = new global::System.Windows.Forms.TextBox();
            this._TextBoxCompany.TextChanged += new global::System.EventHandler(this.TextBoxCompany_TextChanged);
            this._TextBoxTitle = new global::System.Windows.Forms.TextBox();
            this._TextBoxTitle.TextChanged += new global::System.EventHandler(this.TextBoxTitle_TextChanged);
            this._TextBoxDescription = new global::System.Windows.Forms.TextBox();
            this._TextBoxDescription.TextChanged += new global::System.EventHandler(this.TextBoxDescription_TextChanged);
            ((global::System.ComponentModel.ISupportInitialize)(this._PictureBox1)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._PictureBox2)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._TrackBar1)).BeginInit();
            this._ContextMenuMain.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this._PictureBoxPlannerPreview)).BeginInit();
            this._GroupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            //PictureBox1
            //
            this._PictureBox1.BackColor = global::System.Drawing.Color.White;
            this._PictureBox1.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this._PictureBox1.Enabled = false;
            this._PictureBox1.Location = new global::System.Drawing.Point(8, 630);
            this._PictureBox1.Name = "PictureBox1";
            this._PictureBox1.Size = new global::System.Drawing.Size(657, 361);
            this._PictureBox1.TabIndex = 0;
            this._PictureBox1.TabStop = false;
            //
            //PictureBox2
            //
            this._PictureBox2.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            this._PictureBox2.BackColor = global::System.Drawing.Color.White;
            this._PictureBox2.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this._PictureBox2.Location = new global::System.Drawing.Point(677, 591);
            this._PictureBox2.Name = "PictureBox2";
            this._PictureBox2.Size = new global::System.Drawing.Size(828, 143);
            this._PictureBox2.TabIndex = 1;
            this._PictureBox2.TabStop = false;
            //
            //TrackBar1
            //
            this._TrackBar1.Location = new global::System.Drawing.Point(8, 997);
            this._TrackBar1.Maximum = 90;
            this._TrackBar1.Minimum = -90;
            this._TrackBar1.Name = "TrackBar1";
            this._TrackBar1.Size = new global::System.Drawing.Size(661, 45);
            this._TrackBar1.TabIndex = 2;
            //
            //butSide
            //
            this._butSide.Location = new global::System.Drawing.Point(677, 549);
            this._butSide.Name = "butSide";
            this._butSide.Size = new global::System.Drawing.Size(65, 36);
            this._butSide.TabIndex = 3;
            this._butSide.Text = "Side View";
            this._butSide.UseVisualStyleBackColor = true;
            //
            //ListViews
            //
            this._ListViews.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            this._ListViews.Location = new global::System.Drawing.Point(12, 549);
            this._ListViews.MultiSelect = false;
            this._ListViews.Name = "ListViews";
            this._ListViews.Size = new global::System.Drawing.Size(1518, 192);
            this._ListViews.TabIndex = 5;
            this._ListViews.UseCompatibleStateImageBehavior = false;
            //
            //ContextMenuMain
            //
            this._ContextMenuMain.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] { this._AddLabelToolStripMenuItem });
            this._ContextMenuMain.Name = "ContextMenuMain";
            this._ContextMenuMain.Size = new global::System.Drawing.Size(123, 26);
            //
            //AddLabelToolStripMenuItem
            //
            this._AddLabelToolStripMenuItem.Name = "AddLabelToolStripMenuItem";
            this._AddLabelToolStripMenuItem.Size = new global::System.Drawing.Size(122, 22);
            this._AddLabelToolStripMenuItem.Text = "add label";
            //
            //butNew
            //
            this._butNew.Location = new global::System.Drawing.Point(12, 599);
            this._butNew.Name = "butNew";
            this._butNew.Size = new global::System.Drawing.Size(124, 25);
            this._butNew.TabIndex = 7;
            this._butNew.Text = "New View";
            this._butNew.UseVisualStyleBackColor = true;
            //
            //butPrint
            //
            this._butPrint.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            this._butPrint.Location = new global::System.Drawing.Point(1406, 747);
            this._butPrint.Name = "butPrint";
            this._butPrint.Size = new global::System.Drawing.Size(124, 25);
            this._butPrint.TabIndex = 18;
            this._butPrint.Text = "Edit";
            this._butPrint.UseVisualStyleBackColor = true;
            //
            //Button2
            //
            this._Button2.Location = new global::System.Drawing.Point(813, 549);
            this._Button2.Name = "Button2";
            this._Button2.Size = new global::System.Drawing.Size(62, 36);
            this._Button2.TabIndex = 19;
            this._Button2.Text = "Zoom In";
            this._Button2.UseVisualStyleBackColor = true;
            //
            //Button3
            //
            this._Button3.Location = new global::System.Drawing.Point(881, 549);
            this._Button3.Name = "Button3";
            this._Button3.Size = new global::System.Drawing.Size(65, 36);
            this._Button3.TabIndex = 20;
            this._Button3.Text = "Zoom Out";
            this._Button3.UseVisualStyleBackColor = true;
            //
            //HScrollBar1
            //
            this._HScrollBar1.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            this._HScrollBar1.Location = new global::System.Drawing.Point(677, 1104);
            this._HScrollBar1.Name = "HScrollBar1";
            this._HScrollBar1.Size = new global::System.Drawing.Size(838, 18);
            this._HScrollBar1.TabIndex = 21;
            this._HScrollBar1.Value = 50;
            //
            //VScrollBar1
            //
            this._VScrollBar1.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
            this._VScrollBar1.Location = new global::System.Drawing.Point(1508, 591);
            this._VScrollBar1.Maximum = 1000;
            this._VScrollBar1.Minimum = -1000;
            this._VScrollBar1.Name = "VScrollBar1";
            this._VScrollBar1.Size = new global::System.Drawing.Size(22, 143);
            this._VScrollBar1.TabIndex = 22;
            this._VScrollBar1.Value = 50;
            //
            //ButtonAdvancedOptions
            //
            this._ButtonAdvancedOptions.Location = new global::System.Drawing.Point(8, 474);
            this._ButtonAdvancedOptions.Name = "ButtonAdvancedOptions";
            this._ButtonAdvancedOptions.Size = new global::System.Drawing.Size(124, 25);
            this._ButtonAdvancedOptions.TabIndex = 24;
            this._ButtonAdvancedOptions.Text = "Advanced Options";
            this._ButtonAdvancedOptions.UseVisualStyleBackColor = true;
            this._ButtonAdvancedOptions.Visible = false;
            //
            //Label1
            //
            this._Label1.AutoSize = true;
            this._Label1.Location = new global::System.Drawing.Point(5, 186);
            this._Label1.Name = "Label1";
            this._Label1.Size = new global::System.Drawing.Size(682, 13);
            this._Label1.TabIndex = 25;
            this._Label1.Text = "To alter the position of the drawing elements or add labels and images click a vie" + "w to select, then press the edit button to bring up print preview.";
            //
            //ButtonPartsList
            //
            this._ButtonPartsList.Location = new global::System.Drawing.Point(1255, 747);
            this._ButtonPartsList.Name = "ButtonPartsList";
            this._ButtonPartsList.Size = new global::System.Drawing.Size(126, 23);
            this._ButtonPartsList.TabIndex = 26;
            this._ButtonPartsList.Text = "Parts List";
            this._ButtonPartsList.UseVisualStyleBackColor = true;
            //
            //PictureBoxPlannerPreview
            //
            this._PictureBoxPlannerPreview.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            this._PictureBoxPlannerPreview.BackColor = global::System.Drawing.Color.DarkGray;
            this._PictureBoxPlannerPreview.Location = new global::System.Drawing.Point(0, 206);
            this._PictureBoxPlannerPreview.Name = "PictureBoxPlannerPreview";
            this._PictureBoxPlannerPreview.Size = new global::System.Drawing.Size(1548, 236);
            this._PictureBoxPlannerPreview.TabIndex = 27;
            this._PictureBoxPlannerPreview.TabStop = false;
            //
            //HScrollBarPlannerPreview
            //
            this._HScrollBarPlannerPreview.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            this._HScrollBarPlannerPreview.Location = new global::System.Drawing.Point(0, 445);
            this._HScrollBarPlannerPreview.Name = "HScrollBarPlannerPreview";
            this._HScrollBarPlannerPreview.Size = new global::System.Drawing.Size(1548, 19);
            this._HScrollBarPlannerPreview.TabIndex = 28;
            //
            //ImageListControls
            //
            this._ImageListControls.ImageStream = (global::System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageListControls.ImageStream"));
            this._ImageListControls.TransparentColor = global::System.Drawing.Color.Transparent;
            this._ImageListControls.Images.SetKeyName(0, "zoomout.png");
            this._ImageListControls.Images.SetKeyName(1, "zoomin.png");
            this._ImageListControls.Images.SetKeyName(2, "bin_closed.png");
            this._ImageListControls.Images.SetKeyName(3, "eye.png");
            //
            //ButtonPrintAll
            //
            this._ButtonPrintAll.Location = new global::System.Drawing.Point(1413, 175);
            this._ButtonPrintAll.Name = "ButtonPrintAll";
            this._ButtonPrintAll.Size = new global::System.Drawing.Size(124, 25);
            this._ButtonPrintAll.TabIndex = 29;
            this._ButtonPrintAll.Text = "Print All";
            this._ButtonPrintAll.UseVisualStyleBackColor = true;
            //
            //GroupBox1
            //
            this._GroupBox1.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            this._GroupBox1.BackColor = global::System.Drawing.SystemColors.Control;
            this._GroupBox1.Controls.Add(this._ButtonUpdateDetails);
            this._GroupBox1.Controls.Add(this._Label7);
            this._GroupBox1.Controls.Add(this._TextBoxAuthor);
            this._GroupBox1.Controls.Add(this._Label2);
            this._GroupBox1.Controls.Add(this._Label3);
            this._GroupBox1.Controls.Add(this._DateTimePicker1);
            this._GroupBox1.Controls.Add(this._Label4);
            this._GroupBox1.Controls.Add(this._Label5);
            this._GroupBox1.Controls.Add(this._Label6);
            this._GroupBox1.Controls.Add(this._TextBoxCompany);
            this._GroupBox1.Controls.Add(this._TextBoxTitle);
            this._GroupBox1.Controls.Add(this._TextBoxDescription);
            this._GroupBox1.Location = new global::System.Drawing.Point(8, 9);
            this._GroupBox1.Name = "GroupBox1";
            this._GroupBox1.Size = new global::System.Drawing.Size(1529, 165);
            this._GroupBox1.TabIndex = 30;
            this._GroupBox1.TabStop = false;
            this._GroupBox1.Text = "Drawing Details";
            //
            //ButtonUpdateDetails
            //
            this._ButtonUpdateDetails.Enabled = false;
            this._ButtonUpdateDetails.Location = new global::System.Drawing.Point(871, 97);
            this._ButtonUpdateDetails.Name = "ButtonUpdateDetails";
            this._ButtonUpdateDetails.Size = new global::System.Drawing.Size(124, 25);
            this._ButtonUpdateDetails.TabIndex = 30;
            this._ButtonUpdateDetails.Text = "Update";
            this._ButtonUpdateDetails.UseVisualStyleBackColor = true;
            //
            //Label7
            //
            this._Label7.AutoSize = true;
            this._Label7.Location = new global::System.Drawing.Point(6, 26);
            this._Label7.Name = "Label7";
            this._Label7.Size = new global::System.Drawing.Size(300, 13);
            this._Label7.TabIndex = 26;
            this._Label7.Text = "Details entered here will be displayed on the planner drawings.";
            //
            //TextBoxAuthor
            //
            this._TextBoxAuthor.Location = new global::System.Drawing.Point(9, 100);
            this._TextBoxAuthor.Name = "TextBoxAuthor";
            this._TextBoxAuthor.Size = new global::System.Drawing.Size(420, 20);
            this._TextBoxAuthor.TabIndex = 16;
            //
            //Label2
            //
            this._Label2.AutoSize = true;
            this._Label2.Location = new global::System.Drawing.Point(6, 47);
            this._Label2.Name = "Label2";
            this._Label2.Size = new global::System.Drawing.Size(51, 13);
            this._Label2.TabIndex = 8;
            this._Label2.Text = "Plan Title";
            //
            //Label3
            //
            this._Label3.AutoSize = true;
            this._Label3.Location = new global::System.Drawing.Point(6, 123);
            this._Label3.Name = "Label3";
            this._Label3.Size = new global::System.Drawing.Size(84, 13);
            this._Label3.TabIndex = 9;
            this._Label3.Text = "Plan Description";
            //
            //DateTimePicker1
            //
            this._DateTimePicker1.Location = new global::System.Drawing.Point(445, 100);
            this._DateTimePicker1.Name = "DateTimePicker1";
            this._DateTimePicker1.Size = new global::System.Drawing.Size(420, 20);
            this._DateTimePicker1.TabIndex = 17;
            //
            //Label4
            //
            this._Label4.AutoSize = true;
            this._Label4.Location = new global::System.Drawing.Point(6, 83);
            this._Label4.Name = "Label4";
            this._Label4.Size = new global::System.Drawing.Size(38, 13);
            this._Label4.TabIndex = 10;
            this._Label4.Text = "Author";
            //
            //Label5
            //
            this._Label5.AutoSize = true;
            this._Label5.Location = new global::System.Drawing.Point(442, 83);
            this._Label5.Name = "Label5";
            this._Label5.Size = new global::System.Drawing.Size(30, 13);
            this._Label5.TabIndex = 11;
            this._Label5.Text = "Date";
            //
            //Label6
            //
            this._Label6.AutoSize = true;
            this._Label6.Location = new global::System.Drawing.Point(442, 43);
            this._Label6.Name = "Label6";
            this._Label6.Size = new global::System.Drawing.Size(51, 13);
            this._Label6.TabIndex = 12;
            this._Label6.Text = "Company";
            //
            //TextBoxCompany
            //
            this._TextBoxCompany.Location = new global::System.Drawing.Point(445, 60);
            this._TextBoxCompany.Name = "TextBoxCompany";
            this._TextBoxCompany.Size = new global::System.Drawing.Size(420, 20);
            this._TextBoxCompany.TabIndex = 15;
            //
            //TextBoxTitle
            //
            this._TextBoxTitle.Location = new global::System.Drawing.Point(9, 64);
            this._TextBoxTitle.Name = "TextBoxTitle";
            this._TextBoxTitle.Size = new global::System.Drawing.Size(420, 20);
            this._TextBoxTitle.TabIndex = 13;
            //
            //TextBoxDescription
            //
            this._TextBoxDescription.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            this._TextBoxDescription.Location = new global::System.Drawing.Point(9, 140);
            this._TextBoxDescription.Name = "TextBoxDescription";
            this._TextBoxDescription.Size = new global::System.Drawing.Size(1501, 20);
            this._TextBoxDescription.TabIndex = 14;
            //
            //frm_PlannerView
            //
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(1542, 467);
            this.Controls.Add(this._HScrollBarPlannerPreview);
            this.Controls.Add(this._GroupBox1);
            this.Controls.Add(this._PictureBoxPlannerPreview);
            this.Controls.Add(this._HScrollBar1);
            this.Controls.Add(this._Label1);
            this.Controls.Add(this._ButtonPrintAll);
            this.Controls.Add(this._VScrollBar1);
            this.Controls.Add(this._PictureBox2);
            this.Controls.Add(this._Button3);
            this.Controls.Add(this._ButtonPartsList);
            this.Controls.Add(this._Button2);
            this.Controls.Add(this._TrackBar1);
            this.Controls.Add(this._butSide);
            this.Controls.Add(this._PictureBox1);
            this.Controls.Add(this._ButtonAdvancedOptions);
            this.Controls.Add(this._ListViews);
            this.Controls.Add(this._butNew);
            this.Controls.Add(this._butPrint);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = (global::System.Drawing.Icon)(resources.GetObject("$this.Icon"));
            this.MaximizeBox = false;
            this.Name = "frm_PlannerView";
            this.Text = "Planner Previews";
            ((global::System.ComponentModel.ISupportInitialize)(this._PictureBox1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._PictureBox2)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._TrackBar1)).EndInit();
            this._ContextMenuMain.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this._PictureBoxPlannerPreview)).EndInit();
            this._GroupBox1.ResumeLayout(false);
            this._GroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        internal virtual global::System.Windows.Forms.PictureBox PictureBox1 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _PictureBox1; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_PictureBox1 != null) {
                    _PictureBox1.MouseMove -= PictureBox1_MouseMove;
                    _PictureBox1.MouseDown -= PictureBox1_MouseDown;
                    _PictureBox1.MouseUp -= PictureBox1_MouseUp;
                    _PictureBox1.Click -= PictureBox1_Click;
                    _PictureBox1.MouseClick -= PictureBox1_MouseClick;
                    _PictureBox1.Paint -= PictureBox1_Paint;
                }
                _PictureBox1 = value;
                if (_PictureBox1 != null) {
                    _PictureBox1.MouseMove += PictureBox1_MouseMove;
                    _PictureBox1.MouseDown += PictureBox1_MouseDown;
                    _PictureBox1.MouseUp += PictureBox1_MouseUp;
                    _PictureBox1.Click += PictureBox1_Click;
                    _PictureBox1.MouseClick += PictureBox1_MouseClick;
                    _PictureBox1.Paint += PictureBox1_Paint;
                }
            }
        }

        internal virtual global::System.Windows.Forms.PictureBox PictureBox2 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _PictureBox2; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_PictureBox2 != null) {
                    _PictureBox2.MouseMove -= PictureBox2_MouseMove;
                    _PictureBox2.MouseDown -= PictureBox2_MouseDown;
                    _PictureBox2.Paint -= PictureBox2_Paint;
                }
                _PictureBox2 = value;
                if (_PictureBox2 != null) {
                    _PictureBox2.MouseMove += PictureBox2_MouseMove;
                    _PictureBox2.MouseDown += PictureBox2_MouseDown;
                    _PictureBox2.Paint += PictureBox2_Paint;
                }
            }
        }

        internal virtual global::System.Windows.Forms.TrackBar TrackBar1 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _TrackBar1; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_TrackBar1 != null) {
                    _TrackBar1.Scroll -= TrackBar1_Scroll;
                }
                _TrackBar1 = value;
                if (_TrackBar1 != null) {
                    _TrackBar1.Scroll += TrackBar1_Scroll;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Button butSide {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _butSide; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_butSide != null) {
                    _butSide.Click -= butSide_Click;
                }
                _butSide = value;
                if (_butSide != null) {
                    _butSide.Click += butSide_Click;
                }
            }
        }

        internal virtual global::System.Windows.Forms.ListView ListViews {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _ListViews; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_ListViews != null) {
                    _ListViews.SelectedIndexChanged -= ListViews_SelectedIndexChanged;
                    _ListViews.ItemSelectionChanged -= listViews_ItemSelectionChanged;
                }
                _ListViews = value;
                if (_ListViews != null) {
                    _ListViews.SelectedIndexChanged += ListViews_SelectedIndexChanged;
                    _ListViews.ItemSelectionChanged += listViews_ItemSelectionChanged;
                }
            }
        }

        internal virtual global::System.Windows.Forms.ContextMenuStrip ContextMenuMain {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _ContextMenuMain; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                _ContextMenuMain = value;
            }
        }

        internal virtual global::System.Windows.Forms.ToolStripMenuItem AddLabelToolStripMenuItem {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _AddLabelToolStripMenuItem; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_AddLabelToolStripMenuItem != null) {
                    _AddLabelToolStripMenuItem.Click -= AddLabelToolStripMenuItem_Click;
                }
                _AddLabelToolStripMenuItem = value;
                if (_AddLabelToolStripMenuItem != null) {
                    _AddLabelToolStripMenuItem.Click += AddLabelToolStripMenuItem_Click;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Button butNew {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _butNew; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_butNew != null) {
                    _butNew.Click -= butNew_Click;
                }
                _butNew = value;
                if (_butNew != null) {
                    _butNew.Click += butNew_Click;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Button butPrint {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _butPrint; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_butPrint != null) {
                    _butPrint.Click -= butPrint_Click;
                }
                _butPrint = value;
                if (_butPrint != null) {
                    _butPrint.Click += butPrint_Click;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Button Button2 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _Button2; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_Button2 != null) {
                    _Button2.Click -= Button2_Click_1;
                }
                _Button2 = value;
                if (_Button2 != null) {
                    _Button2.Click += Button2_Click_1;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Button Button3 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _Button3; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_Button3 != null) {
                    _Button3.Click -= Button3_Click;
                }
                _Button3 = value;
                if (_Button3 != null) {
                    _Button3.Click += Button3_Click;
                }
            }
        }

        internal virtual global::System.Windows.Forms.HScrollBar HScrollBar1 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _HScrollBar1; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_HScrollBar1 != null) {
                    _HScrollBar1.Scroll -= HScrollBar1_Scroll;
                }
                _HScrollBar1 = value;
                if (_HScrollBar1 != null) {
                    _HScrollBar1.Scroll += HScrollBar1_Scroll;
                }
            }
        }

        internal virtual global::System.Windows.Forms.VScrollBar VScrollBar1 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _VScrollBar1; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_VScrollBar1 != null) {
                    _VScrollBar1.Scroll -= VScrollBar1_Scroll;
                }
                _VScrollBar1 = value;
                if (_VScrollBar1 != null) {
                    _VScrollBar1.Scroll += VScrollBar1_Scroll;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Button ButtonAdvancedOptions {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _ButtonAdvancedOptions; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_ButtonAdvancedOptions != null) {
                    _ButtonAdvancedOptions.Click -= ButtonAdvancedOptions_Click;
                }
                _ButtonAdvancedOptions = value;
                if (_ButtonAdvancedOptions != null) {
                    _ButtonAdvancedOptions.Click += ButtonAdvancedOptions_Click;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Label Label1 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _Label1; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                _Label1 = value;
            }
        }

        internal virtual global::System.Windows.Forms.Button ButtonPartsList {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _ButtonPartsList; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_ButtonPartsList != null) {
                    _ButtonPartsList.Click -= ButtonPartsList_Click;
                }
                _ButtonPartsList = value;
                if (_ButtonPartsList != null) {
                    _ButtonPartsList.Click += ButtonPartsList_Click;
                }
            }
        }

        internal virtual global::System.Windows.Forms.PictureBox PictureBoxPlannerPreview {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _PictureBoxPlannerPreview; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_PictureBoxPlannerPreview != null) {
                    _PictureBoxPlannerPreview.MouseClick -= PictureBoxPlannerPreview_MouseClick;
                    _PictureBoxPlannerPreview.Resize -= PictureBoxPlannerPreview_Resize;
                    _PictureBoxPlannerPreview.Paint -= PictureBoxPlannerPreview_Paint;
                }
                _PictureBoxPlannerPreview = value;
                if (_PictureBoxPlannerPreview != null) {
                    _PictureBoxPlannerPreview.MouseClick += PictureBoxPlannerPreview_MouseClick;
                    _PictureBoxPlannerPreview.Resize += PictureBoxPlannerPreview_Resize;
                    _PictureBoxPlannerPreview.Paint += PictureBoxPlannerPreview_Paint;
                }
            }
        }

        internal virtual global::System.Windows.Forms.HScrollBar HScrollBarPlannerPreview {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _HScrollBarPlannerPreview; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_HScrollBarPlannerPreview != null) {
                    _HScrollBarPlannerPreview.Scroll -= HScrollBarPlannerPreview_Scroll;
                }
                _HScrollBarPlannerPreview = value;
                if (_HScrollBarPlannerPreview != null) {
                    _HScrollBarPlannerPreview.Scroll += HScrollBarPlannerPreview_Scroll;
                }
            }
        }

        internal virtual global::System.Windows.Forms.ImageList ImageListControls {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _ImageListControls; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                _ImageListControls = value;
            }
        }

        internal virtual global::System.Windows.Forms.Button ButtonPrintAll {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _ButtonPrintAll; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_ButtonPrintAll != null) {
                    _ButtonPrintAll.Click -= ButtonPrintAll_Click;
                }
                _ButtonPrintAll = value;
                if (_ButtonPrintAll != null) {
                    _ButtonPrintAll.Click += ButtonPrintAll_Click;
                }
            }
        }

        internal virtual global::System.Windows.Forms.GroupBox GroupBox1 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _GroupBox1; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                _GroupBox1 = value;
            }
        }

        internal virtual global::System.Windows.Forms.TextBox TextBoxAuthor {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _TextBoxAuthor; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_TextBoxAuthor != null) {
                    _TextBoxAuthor.TextChanged -= TextBoxAuthor_TextChanged;
                }
                _TextBoxAuthor = value;
                if (_TextBoxAuthor != null) {
                    _TextBoxAuthor.TextChanged += TextBoxAuthor_TextChanged;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Label Label2 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _Label2; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                _Label2 = value;
            }
        }

        internal virtual global::System.Windows.Forms.Label Label3 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _Label3; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                _Label3 = value;
            }
        }

        internal virtual global::System.Windows.Forms.DateTimePicker DateTimePicker1 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _DateTimePicker1; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_DateTimePicker1 != null) {
                    _DateTimePicker1.ValueChanged -= DateTimePicker1_ValueChanged;
                }
                _DateTimePicker1 = value;
                if (_DateTimePicker1 != null) {
                    _DateTimePicker1.ValueChanged += DateTimePicker1_ValueChanged;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Label Label4 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _Label4; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                _Label4 = value;
            }
        }

        internal virtual global::System.Windows.Forms.Label Label5 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _Label5; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                _Label5 = value;
            }
        }

        internal virtual global::System.Windows.Forms.Label Label6 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _Label6; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                _Label6 = value;
            }
        }

        internal virtual global::System.Windows.Forms.TextBox TextBoxCompany {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _TextBoxCompany; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_TextBoxCompany != null) {
                    _TextBoxCompany.TextChanged -= TextBoxCompany_TextChanged;
                }
                _TextBoxCompany = value;
                if (_TextBoxCompany != null) {
                    _TextBoxCompany.TextChanged += TextBoxCompany_TextChanged;
                }
            }
        }

        internal virtual global::System.Windows.Forms.TextBox TextBoxTitle {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _TextBoxTitle; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_TextBoxTitle != null) {
                    _TextBoxTitle.TextChanged -= TextBoxTitle_TextChanged;
                }
                _TextBoxTitle = value;
                if (_TextBoxTitle != null) {
                    _TextBoxTitle.TextChanged += TextBoxTitle_TextChanged;
                }
            }
        }

        internal virtual global::System.Windows.Forms.TextBox TextBoxDescription {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _TextBoxDescription; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_TextBoxDescription != null) {
                    _TextBoxDescription.TextChanged -= TextBoxDescription_TextChanged;
                }
                _TextBoxDescription = value;
                if (_TextBoxDescription != null) {
                    _TextBoxDescription.TextChanged += TextBoxDescription_TextChanged;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Label Label7 {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _Label7; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                _Label7 = value;
            }
        }

        internal virtual global::System.Windows.Forms.Button ButtonUpdateDetails {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get{ return _ButtonUpdateDetails; }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if (_ButtonUpdateDetails != null) {
                    _ButtonUpdateDetails.Click -= ButtonUpdateDetails_Click;
                }
                _ButtonUpdateDetails = value;
                if (_ButtonUpdateDetails != null) {
                    _ButtonUpdateDetails.Click += ButtonUpdateDetails_Click;
                }
            }
        }
    }
}
