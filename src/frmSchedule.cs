/*
 * Shows a costing schedule in a grid, where the user picks a price group, edits quantities and
 * prices and adds, changes or removes extras. Init must be called first to supply the CSchedule,
 * because Load and every handler read from it. Each edit goes to the schedule and then calls
 * FillGrid to redraw the grid, and each one sets mfDirty. The handlers for the grid's editing
 * controls are attached when editing starts and detached when the cell is validated. OK copies the
 * price group to the room and marks the definition dirty. Closing unsaved changes asks for
 * confirmation first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace LORDETRA
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    internal partial class frmSchedule : System.Windows.Forms.Form
    {
        /// <summary>
        /// Stays null unless something assigns it, so Dispose checks it before use.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Set to true only by cmdOK_Click just before Close. FormClosing reads it to skip the
        /// discard prompt.
        /// </summary>
        public bool OK;

        [DebuggerNonUserCode()]
        public frmSchedule()
        {
            // Both handlers are attached before InitializeComponent. The control properties it
            // assigns wire their own events through their setters.
            FormClosing += frmSchedule_FormClosing;
            Load += frmSchedule_Load;
            InitializeComponent();
        }
    
        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if (Disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(Disposing);
        }
    
        private System.Windows.Forms.Button _cmdPrint;
    
    private System.Windows.Forms.Button _cmdOK;
    
    private System.Windows.Forms.Button _cmdCancel;
    
    private System.Windows.Forms.ComboBox _cboRange;
    
    private System.Windows.Forms.StatusStrip _SBar;
    
    private System.Windows.Forms.Label _lblRange;
    /// <summary>
    /// The setter moves the Click handler from the old button to the new one. Assigning this
    /// property in InitializeComponent is what wires cmdPrint_Click, and assigning null unwires it.
    /// </summary>
    public virtual System.Windows.Forms.Button cmdPrint {
        get { return _cmdPrint; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_cmdPrint != null)
            {
                _cmdPrint.Click -= cmdPrint_Click;
            }
            _cmdPrint = value;
            if (_cmdPrint != null)
            {
                _cmdPrint.Click += cmdPrint_Click;
            }
        }
    }
    public virtual System.Windows.Forms.Button cmdOK {
        get { return _cmdOK; }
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
    public virtual System.Windows.Forms.Button cmdCancel {
        get { return _cmdCancel; }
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
    /// <summary>
    /// Assigning a combo box here attaches cboRange_SelectedIndexChanged, so any change to
    /// SelectedIndex, including one made in code, raises it.
    /// </summary>
    public virtual System.Windows.Forms.ComboBox cboRange {
        get { return _cboRange; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_cboRange != null)
            {
                _cboRange.SelectedIndexChanged -= cboRange_SelectedIndexChanged;
            }
            _cboRange = value;
            if (_cboRange != null)
            {
                _cboRange.SelectedIndexChanged += cboRange_SelectedIndexChanged;
            }
        }
    }
    public virtual System.Windows.Forms.StatusStrip SBar {
        get { return _SBar; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set { _SBar = value; }
    }
    public virtual System.Windows.Forms.Label lblRange {
        get { return _lblRange; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set { _lblRange = value; }
    }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
		this.cmdPrint = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cboRange = new System.Windows.Forms.ComboBox();
		this.SBar = new System.Windows.Forms.StatusStrip();
		this.ToolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
		this.lblRange = new System.Windows.Forms.Label();
		this.Grid = new System.Windows.Forms.DataGridView();
		this.SBar.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
		this.SuspendLayout();
		//
		//cmdPrint
		//
		this.cmdPrint.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.cmdPrint.BackColor = System.Drawing.SystemColors.Control;
		this.cmdPrint.Cursor = System.Windows.Forms.Cursors.Default;
		this.cmdPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.cmdPrint.ForeColor = System.Drawing.SystemColors.ControlText;
		this.cmdPrint.Location = new System.Drawing.Point(583, 399);
		this.cmdPrint.Name = "cmdPrint";
		this.cmdPrint.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.cmdPrint.Size = new System.Drawing.Size(73, 25);
		this.cmdPrint.TabIndex = 1;
		this.cmdPrint.Text = "&Print";
		this.cmdPrint.UseVisualStyleBackColor = true;
		//
		//cmdOK
		//
		this.cmdOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.cmdOK.BackColor = System.Drawing.SystemColors.Control;
		this.cmdOK.Cursor = System.Windows.Forms.Cursors.Default;
		this.cmdOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.cmdOK.ForeColor = System.Drawing.SystemColors.ControlText;
		this.cmdOK.Location = new System.Drawing.Point(423, 399);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.cmdOK.Size = new System.Drawing.Size(73, 25);
		this.cmdOK.TabIndex = 2;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		//
		//cmdCancel
		//
		this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
		this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.cmdCancel.Location = new System.Drawing.Point(503, 399);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.cmdCancel.Size = new System.Drawing.Size(73, 25);
		this.cmdCancel.TabIndex = 3;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		//
		//cboRange
		//
		this.cboRange.BackColor = System.Drawing.SystemColors.Window;
		this.cboRange.Cursor = System.Windows.Forms.Cursors.Default;
		this.cboRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cboRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.cboRange.ForeColor = System.Drawing.SystemColors.WindowText;
		this.cboRange.Location = new System.Drawing.Point(60, 9);
		this.cboRange.Name = "cboRange";
		this.cboRange.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.cboRange.Size = new System.Drawing.Size(117, 21);
		this.cboRange.TabIndex = 0;
		//
		//SBar
		//
		this.SBar.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.SBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.ToolStripStatusLabel1 });
		this.SBar.Location = new System.Drawing.Point(0, 433);
		this.SBar.Name = "SBar";
		this.SBar.Size = new System.Drawing.Size(662, 22);
		this.SBar.TabIndex = 10;
		//
		//ToolStripStatusLabel1
		//
		this.ToolStripStatusLabel1.Name = "ToolStripStatusLabel1";
		this.ToolStripStatusLabel1.Size = new System.Drawing.Size(112, 17);
		this.ToolStripStatusLabel1.Text = "ToolStripStatusLabel1";
		//
		//lblRange
		//
		this.lblRange.BackColor = System.Drawing.SystemColors.Control;
		this.lblRange.Cursor = System.Windows.Forms.Cursors.Default;
		this.lblRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.lblRange.ForeColor = System.Drawing.SystemColors.ControlText;
		this.lblRange.Location = new System.Drawing.Point(12, 12);
		this.lblRange.Name = "lblRange";
		this.lblRange.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.lblRange.Size = new System.Drawing.Size(41, 13);
		this.lblRange.TabIndex = 9;
		this.lblRange.Text = "Units:";
		//
		//Grid
		//
		this.Grid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.Grid.Location = new System.Drawing.Point(9, 42);
		this.Grid.Name = "Grid";
		this.Grid.Size = new System.Drawing.Size(645, 342);
		this.Grid.TabIndex = 11;
		//
		//frmSchedule
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(662, 455);
		this.Controls.Add(this.Grid);
		this.Controls.Add(this.cmdPrint);
		this.Controls.Add(this.cmdOK);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cboRange);
		this.Controls.Add(this.SBar);
		this.Controls.Add(this.lblRange);
		this.Cursor = System.Windows.Forms.Cursors.Default;
		this.Location = new System.Drawing.Point(159, 178);
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(640, 320);
		this.Name = "frmSchedule";
		this.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Text = "Costing Schedule";
		this.SBar.ResumeLayout(false);
		this.SBar.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
        }
        /// <summary>
        /// The setter detaches the four grid handlers from the old grid and attaches them to the
        /// new one. Each `Grid = grid` after a FillGrid call therefore leaves exactly one
        /// subscription of each, even when the same instance is assigned back.
        /// </summary>
        internal virtual System.Windows.Forms.DataGridView Grid
        {
            get { return _Grid; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_Grid != null)
                {
                    _Grid.CellValidated -= Grid_CellValidated;
                    _Grid.CellPainting -= Grid_CellPainting;
                    _Grid.CellContentClick -= Grid_CellContentClick;
                    _Grid.EditingControlShowing -= Grid_EditingControlShowing;
                }

                _Grid = value;
                if (_Grid != null)
                {
                    _Grid.CellValidated += Grid_CellValidated;
                    _Grid.CellPainting += Grid_CellPainting;
                    _Grid.CellContentClick += Grid_CellContentClick;
                    _Grid.EditingControlShowing += Grid_EditingControlShowing;
                }
            }
        }

        private DataGridView _Grid;
        internal virtual ToolStripStatusLabel ToolStripStatusLabel1
        {
            get { return _ToolStripStatusLabel1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripStatusLabel1 = value;
            }
        }

        private ToolStripStatusLabel _ToolStripStatusLabel1;
        /// <summary>
        /// Supplied by Init. It holds the rows, the current range and the print routine.
        /// </summary>
        private CSchedule mSchedule;
        /// <summary>
        /// Set by every edit, and read by cmdOK_Click and FormClosing.
        /// </summary>
        private bool mfDirty;
        /// <summary>
        /// Stays false until Load finishes, so the SelectedIndex assignment made during Load does
        /// not refill the grid or mark the form dirty.
        /// </summary>
        private bool mfLoaded;
       
        private void cboRange_SelectedIndexChanged(object Sender, System.EventArgs e)
        {
            // Load sets cboRange.SelectedIndex at its end, which raises this event before mfLoaded
            // is true.
            if (!mfLoaded)
                return;

            mSchedule.RangeIndex = cboRange.SelectedIndex;
    
            DataGridView grid = Grid;
            // When the selected index is exactly 14, FillGrid gets true as its third argument.
            // Every other index passes false.
            if (cboRange.SelectedIndex == 14)
            {
                mSchedule.FillGrid(ref grid, false, true);
            }
            else
            {
                mSchedule.FillGrid(ref grid, false, false);
            }
            Grid = grid;
    
            mfDirty = true;
        }
    
        private void cmdCancel_Click(object Sender, System.EventArgs e)
        {
            // The Cancel button also has DialogResult.Cancel and is the form's CancelButton, so
            // Escape reaches the same path. The FormClosing prompt still applies.
            Close();
        }
    
        private void cmdPrint_Click(object Sender, System.EventArgs e)
        {
            var PDoc = new System.Drawing.Printing.PrintDocument();
            // Page rendering is left to the schedule's PrintSchedule handler. The document only
            // prints when the settings dialog returns OK.
            PDoc.PrintPage += mSchedule.PrintSchedule;
            using (PrintDialog dlgSettings = new PrintDialog())
            {
                dlgSettings.Document = PDoc;
                if (dlgSettings.ShowDialog() == DialogResult.OK)
                    PDoc.Print();
            }
        }
    
        private void cmdOK_Click(object Sender, System.EventArgs e)
        {
            // The combo index maps straight to the room's price group, so index 0 is "Price Group
            // A".
            modMain.Room.PriceGroupIndex = (short)cboRange.SelectedIndex;
            OK = true;
            if (mfDirty)
            {
                // The definition is flagged only when something was edited, so confirming without
                // changes leaves its dirty state alone.
                modMain.Def.Dirty = true;
            }
            Close();
        }
    
        private void frmSchedule_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // The prompt appears only when the form closes without OK and with edits pending.
            // Answering No sets e.Cancel and keeps the form open.
            if (!OK)
            {
                if (mfDirty)
                {
                    const string sMsg = "Changes will be discarded.\r\nAre you sure you want to exit?";
                    if (Interaction.MsgBox(sMsg, MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question, null) == MsgBoxResult.No)
                    {
                        modMain.deskmetrics.TrackEvent("Cost Schedule, Closed", "Changes and Saved");
                        e.Cancel = true;
                    } else {
                        modMain.deskmetrics.TrackEvent("Cost Schedule, Closed", "Changes but not saved");
                    }
                }
            } else {
                modMain.deskmetrics.TrackEvent("Cost Schedule, Closed", "Not changed");
            }
        }
    
        private void frmSchedule_Load(System.Object Sender, System.EventArgs e)
        {
            // Printing is disabled whenever modMain.IsTrial() returns true.
            cmdPrint.Enabled = !modMain.IsTrial();
    
            Grid.AllowUserToResizeColumns = false;
            Grid.AllowUserToResizeRows = false;
            Grid.AllowUserToAddRows = false;
            Grid.RowHeadersVisible = false;
            Grid.MultiSelect = false;
            // There are seven columns. Columns 0 to 5 get fixed fractions of the grid width:
            // 0.16+0.41+0.08+0.1+0.1+0.1 = 0.95. For a 645-pixel grid, Description gets
            // round(264.45) = 264. Column 6 fills the remainder.
            Grid.ColumnCount = 7;
            Grid.Columns[0].Width = (int)Math.Round(Grid.Width * 0.16);
            Grid.Columns[1].Width = (int)Math.Round(Grid.Width * 0.41);
            Grid.Columns[2].Width = (int)Math.Round(Grid.Width * 0.08);
            Grid.Columns[3].Width = (int)Math.Round(Grid.Width * 0.1);
            Grid.Columns[4].Width = (int)Math.Round(Grid.Width * 0.1);
            Grid.Columns[5].Width = (int)Math.Round(Grid.Width * 0.1);
            Grid.Columns[0].HeaderText = "Code";
            Grid.Columns[1].HeaderText = "Description";
            Grid.Columns[2].HeaderText = "Quantity";
            Grid.Columns[3].HeaderText = "Price";
            Grid.Columns[4].HeaderText = "Total";
    
            // Selection colours match the normal background so the selected cell is not
            // highlighted.
            Grid.ScrollBars = ScrollBars.Vertical;
            Grid.EditMode = DataGridViewEditMode.EditOnEnter;
            Grid.DefaultCellStyle.BackColor = SystemColors.Control;
            Grid.DefaultCellStyle.SelectionBackColor = SystemColors.Control;
            Grid.DefaultCellStyle.SelectionForeColor = SystemColors.ControlText;
            Grid.DefaultCellStyle.Font = new Font(Grid.Font, FontStyle.Regular);
            Grid.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
    
            // Columns 0 and 1 are left-aligned, column 5 is centred, and the rest keep the
            // right-aligned default with right-aligned headers. Every column starts read-only and
            // unsortable.
            for (int index = 0, loopTo = Grid.ColumnCount - 1; index <= loopTo; index++)
            {
                var c = Grid.Columns[index];
                if (index < 2)
                {
                    c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                else if (index == 5)
                {
                    c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
                else
                {
                    c.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
                // With all columns read-only here, the editing handlers below only act on cells
                // whose ReadOnly has been cleared after this point.
                c.ReadOnly = true;
                if (index == 6)
                {
                    c.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
            }
    
            // The height follows the main window less 16 pixels before centring, so CentreForm
            // works with the final size.
            Height = modMain.FMain.Height - 16;
            modFunctions.CentreForm(this);
    
            // The range list must exist before SelectedIndex is assigned at the end of Load, or
            // that assignment would be out of range.
            BuildRangeList();
    
            // The schedule takes the room's price group before the first fill. FillGrid's second
            // argument is true only in this initial call.
            mSchedule.RangeIndex = modMain.Room.PriceGroupIndex;
            Grid.SuspendLayout();
            DataGridView grid = Grid;
            if (mSchedule.RangeIndex == 14)
            {
                mSchedule.FillGrid(ref grid, true, true);
            }
            else
            {
                mSchedule.FillGrid(ref grid, true, false);
            }
            Grid = grid;
            // This assumes FillGrid produced at least one row. Rows[0] would fail on an empty
            // grid.
            Grid.CurrentCell = Grid.Rows[0].Cells[1];
            Grid.ResumeLayout();
            cboRange.SelectedIndex = modMain.Room.PriceGroupIndex;
    
            // The status bar shows the room's cornice length to two decimals.
            SBar.Items[0].Text = "Total Cornice Length = " + modFunctions.Format2DP(modMain.Room.CorniceLength) + " m (guideline only)";
    
            // Set last, so only user-driven combo changes are handled from now on.
            mfLoaded = true;
        }
    
        /// <summary>
        /// Must run before the form loads, since Load dereferences mSchedule.
        /// </summary>
        public void Init(CSchedule s)
        {
            mSchedule = s;
        }
    
        /// <summary>
        /// Attached to the price TextBox's TextChanged, so it runs on every keystroke. The TextBox
        /// Tag holds the grid row set in Grid_EditingControlShowing, for example Tag 3 gives Val
        /// 3.0, rounded to 3, which selects mSchedule[3].
        /// </summary>
        private void PriceChange(object sender, System.EventArgs e)
        {
            var txt = (TextBox)sender;
            int iPos = (int)Math.Round(Conversion.Val(txt.Tag));
            // A non-zero value turns the text black. A zero or non-numeric entry leaves the colour
            // as it is, and Val maps non-numeric text to 0, so the stored price becomes 0.
            if (Conversion.Val(txt.Text) != 0d)
            {
                txt.ForeColor = Color.Black;
            }
            mSchedule[iPos].Price = (float)Conversion.Val(txt.Text);
            DataGridView grid = Grid;
            if (cboRange.SelectedIndex == 14)
            {
                mSchedule.FillGrid(ref grid, false, true);
            }
            else
            {
                mSchedule.FillGrid(ref grid, false, false);
            }
            Grid = grid;
            mfDirty = true;
        }
    
        private void GridKeyPress(object sender, KeyPressEventArgs e)
        {
            // The non-short-circuit `|` always calls both checks. If either returns true the key
            // is marked handled and does not reach the TextBox. The 8 is passed as CheckTextKey's
            // third argument together with the current text.
            e.Handled = modInput.CheckFloatKey(e.KeyChar, true) | modInput.CheckTextKey(e.KeyChar, ((TextBox)sender).Text, 8);
        }
    
        /// <summary>
        /// Same as PriceChange, but it writes Quantity for the row held in the TextBox Tag.
        /// </summary>
        private void QtyChange(object sender, System.EventArgs e)
        {
            var txt = (TextBox)sender;
            int iPos = (int)Math.Round(Conversion.Val(txt.Tag));
            if (Conversion.Val(txt.Text) != 0d)
            {
                txt.ForeColor = Color.Black;
            }
            mSchedule[iPos].Quantity = (float)Conversion.Val(txt.Text);
            DataGridView grid = Grid;
            if (cboRange.SelectedIndex == 14)
            {
                mSchedule.FillGrid(ref grid, false, true);
            }
            else
            {
                mSchedule.FillGrid(ref grid, false, false);
            }
            Grid = grid;
            mfDirty = true;
        }
    
        /// <summary>
        /// Runs when the user picks an item in the column-0 combo. The current row and scroll
        /// position are captured before the grid is refilled.
        /// </summary>
        private void ExtraChange(object sender, System.EventArgs e)
        {
            var cbo = (ComboBox)sender;
            int Pos;                              // combo box selection
            int iCntRow;                          // Grid current cell row
            int iFVSR;                            // grid first visible scrolling row
            Pos = cbo.SelectedIndex;
            iCntRow = Grid.CurrentRow.Index;
            iFVSR = Grid.FirstDisplayedScrollingRowIndex;

            // -1 means the combo has no selection, so nothing is changed.
            if (Pos == -1)
                return;

            DataGridView grid;
            // On the RowNextExtra row the pick adds a new extra, and the first visible row moves
            // down by one so the view keeps its place. On any other row it replaces the extra on
            // that row. In both cases the schedule receives the combo index plus one, so item 0 is
            // passed as 1.
            if (iCntRow == mSchedule.RowNextExtra)
            {
                Grid.SuspendLayout();
                grid = Grid;
                mSchedule.AddExtra(ref grid, Pos + 1);
                Grid = grid;
                Grid.FirstDisplayedScrollingRowIndex = iFVSR + 1;
                Grid.ResumeLayout();
            }
            else
            {
                grid = Grid;
                mSchedule.ChangeExtra(ref grid, Pos + 1, iCntRow);
                Grid = grid;
            }
    
            mfDirty = true;
        }
    
        private void BuildRangeList()
        {
            // Adds 26 entries, "Price Group A" through "Price Group Z". Mid is 1-based, so i = 1
            // yields "A" and combo index 0 corresponds to group A.
            const string sLet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            const int iMin = 1;
            int iMax = Strings.Len(sLet);
            int i;
            for (i = iMin; i <= iMax; i++)
            {
                cboRange.Items.Add("Price Group " + Strings.Mid(sLet, i, 1));
            }
        }
    
        private void Grid_CellContentClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // Header clicks (row -1) and the RowNextExtra row are ignored. That row's column-5
            // cell is painted blank by Grid_CellPainting, so it offers no removal.
            if (e.RowIndex == -1)
                return;
            if (e.RowIndex == mSchedule.RowNextExtra)
                return;
            if (e.ColumnIndex == 5) // Remove extra
            {
                DataGridView grid = Grid;
                mSchedule.RemoveExtra(ref grid, e.RowIndex);
                Grid = grid;
                mfDirty = true;
            }
        }
    
        /// <summary>
        /// For the RowNextExtra row, column 5 is painted as an empty cell with only its bottom and
        /// right grid lines. Setting e.Handled stops the default content from being drawn.
        /// </summary>
        private void Grid_CellPainting(object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == 5 & e.RowIndex == mSchedule.RowNextExtra)
            {
                var b = new SolidBrush(SystemColors.Control);
                var p = new Pen(Grid.GridColor);
                e.Graphics.FillRectangle(b, e.CellBounds);
                e.Graphics.DrawLine(p, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
                e.Graphics.DrawLine(p, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom);
                b.Dispose();
                p.Dispose();
                e.Handled = true;
            }
        }
    
        /// <summary>
        /// Detaches whatever Grid_EditingControlShowing attached for columns 0, 2 and 3. The
        /// DataGridView reuses its editing controls, so without this each edit would add one more
        /// subscription and the change handlers would run several times.
        /// </summary>
        private void Grid_CellValidated(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (Grid.CurrentCell.ReadOnly)
                return;
    
            // Exceptions here, such as a cast failing when the editing control is not of the
            // expected type, are recorded and cleared so validation continues.
            try
            {
                if (e.ColumnIndex == 0)
                {
                    var cbo = (ComboBox)Grid.EditingControl;
                    cbo.SelectedIndexChanged -= ExtraChange;
                }
                else if (e.ColumnIndex == 2)
                {
                    var txt = (TextBox)Grid.EditingControl;
                    txt.TextChanged -= QtyChange;
                    txt.KeyPress -= GridKeyPress;
                }
                else if (e.ColumnIndex == 3)
                {
                    var txt = (TextBox)Grid.EditingControl;
                    txt.TextChanged -= PriceChange;
                    txt.KeyPress -= GridKeyPress;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }
    
        private void Grid_EditingControlShowing(object sender, System.Windows.Forms.DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridViewCell cell = Grid.CurrentCell;
            if (cell.ReadOnly)
            {
                return;
            }
            // The column-0 cell of row 0 gets no handler, so it cannot add or change an extra.
            if (cell.RowIndex == 0 & cell.ColumnIndex == 0)
            {
                return;
            }
            try
            {
                if (cell.ColumnIndex == 0)
                {
                    var cbo = (ComboBox)e.Control;
                    cbo.SelectedIndexChanged += ExtraChange;
                }
                else if (cell.ColumnIndex == 2)
                {
                    var txt = (TextBox)e.Control;
                    // The Tag carries the row to QtyChange and PriceChange, which read it back
                    // with Conversion.Val.
                    txt.Tag = cell.RowIndex;
                    txt.TextChanged += QtyChange;
                    txt.KeyPress += GridKeyPress;
                }
                else if (cell.ColumnIndex == 3)
                {
                    var txt = (TextBox)e.Control;
                    txt.Tag = cell.RowIndex;
                    txt.TextChanged += PriceChange;
                    txt.KeyPress += GridKeyPress;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }
    }
}
