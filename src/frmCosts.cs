using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;


namespace LORDETRA
{
    [DesignerGenerated()]
    internal class frmCosts : System.Windows.Forms.Form
    {
        private bool mfDirty;
        private bool mfSaved;
        private CUnitList currentList;
        private int miStartRec;
        private string oldValue;
        [DebuggerNonUserCode()]
        public frmCosts()
        {
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(frmCosts_FormClosing);
            Load += new System.EventHandler(frmCosts_Load);
            mfDirty = false;
            mfSaved = false;
            InitializeComponent();
        }
        #region Windows Form Designer generated code

        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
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
        private System.Windows.Forms.Button _cmdIncrease;

        public virtual System.Windows.Forms.Button cmdIncrease
        {
            get
            {
                return _cmdIncrease;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmdIncrease != null)
                {
                    _cmdIncrease.Click -= cmdIncrease_Click;
                }

                _cmdIncrease = value;
                if (_cmdIncrease != null)
                {
                    _cmdIncrease.Click += cmdIncrease_Click;
                }
            }
        }

        private System.Windows.Forms.ComboBox _cboListType;

        public virtual System.Windows.Forms.ComboBox cboListType
        {
            get
            {
                return _cboListType;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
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

        private System.Windows.Forms.ComboBox _cboUnitType;

        public virtual System.Windows.Forms.ComboBox cboUnitType
        {
            get
            {
                return _cboUnitType;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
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

        private System.Windows.Forms.Label _Label1;

        public virtual System.Windows.Forms.Label Label1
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

        private System.Windows.Forms.TextBox _txtVAT;

        public virtual System.Windows.Forms.TextBox txtVAT
        {
            get
            {
                return _txtVAT;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_txtVAT != null)
                {
                    _txtVAT.Validating -= txtVAT_Validating;
                    _txtVAT.KeyPress -= txtVAT_KeyPress;
                }

                _txtVAT = value;
                if (_txtVAT != null)
                {
                    _txtVAT.Validating += txtVAT_Validating;
                    _txtVAT.KeyPress += txtVAT_KeyPress;
                }
            }
        }

        private System.Windows.Forms.RadioButton _optVATExc;

        public virtual System.Windows.Forms.RadioButton optVATExc
        {
            get
            {
                return _optVATExc;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_optVATExc != null)
                {
                    _optVATExc.CheckedChanged -= optVATExc_CheckedChanged;
                }

                _optVATExc = value;
                if (_optVATExc != null)
                {
                    _optVATExc.CheckedChanged += optVATExc_CheckedChanged;
                }
            }
        }

        private System.Windows.Forms.RadioButton _optVATInc;

        public virtual System.Windows.Forms.RadioButton optVATInc
        {
            get
            {
                return _optVATInc;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_optVATInc != null)
                {
                    _optVATInc.CheckedChanged -= optVATInc_CheckedChanged;
                }

                _optVATInc = value;
                if (_optVATInc != null)
                {
                    _optVATInc.CheckedChanged += optVATInc_CheckedChanged;
                }
            }
        }

        private System.Windows.Forms.Label _lblVAT;

        public virtual System.Windows.Forms.Label lblVAT
        {
            get
            {
                return _lblVAT;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblVAT = value;
            }
        }

        private System.Windows.Forms.Label _lblCurrency;

        public virtual System.Windows.Forms.Label lblCurrency
        {
            get
            {
                return _lblCurrency;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblCurrency = value;
            }
        }

        private System.Windows.Forms.ComboBox _cboCurrency;

        public virtual System.Windows.Forms.ComboBox cboCurrency
        {
            get
            {
                return _cboCurrency;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _cboCurrency = value;
            }
        }

        private System.Windows.Forms.Button _cmdIncreaseX;

        public virtual System.Windows.Forms.Button cmdIncreaseX
        {
            get
            {
                return _cmdIncreaseX;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmdIncreaseX != null)
                {
                    _cmdIncreaseX.Click -= cmdIncreaseX_Click;
                }

                _cmdIncreaseX = value;
                if (_cmdIncreaseX != null)
                {
                    _cmdIncreaseX.Click += cmdIncreaseX_Click;
                }
            }
        }

        private System.Windows.Forms.CheckBox _chkAsk;

        public virtual System.Windows.Forms.CheckBox chkAsk
        {
            get
            {
                return _chkAsk;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _chkAsk = value;
            }
        }

        private System.Windows.Forms.ListView _ListView1;

        public virtual System.Windows.Forms.ListView ListView1
        {
            get
            {
                return _ListView1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_ListView1 != null)
                {
                    _ListView1.DoubleClick -= ListView1_DoubleClick;
                    _ListView1.Click -= ListView1_Click;
                }

                _ListView1 = value;
                if (_ListView1 != null)
                {
                    _ListView1.DoubleClick += ListView1_DoubleClick;
                    _ListView1.Click += ListView1_Click;
                }
            }
        }

        private System.Windows.Forms.Button _cmdDown;

        public virtual System.Windows.Forms.Button cmdDown
        {
            get
            {
                return _cmdDown;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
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

        private System.Windows.Forms.Button _cmdUp;

        public virtual System.Windows.Forms.Button cmdUp
        {
            get
            {
                return _cmdUp;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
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

        private System.Windows.Forms.Button _cmdEdit;

        public virtual System.Windows.Forms.Button cmdEdit
        {
            get
            {
                return _cmdEdit;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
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

        private System.Windows.Forms.Button _cmdRemove;

        public virtual System.Windows.Forms.Button cmdRemove
        {
            get
            {
                return _cmdRemove;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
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

        private System.Windows.Forms.Button _cmdAdd;

        public virtual System.Windows.Forms.Button cmdAdd
        {
            get
            {
                return _cmdAdd;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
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

        private System.Windows.Forms.Button _cmdSave;

        public virtual System.Windows.Forms.Button cmdSave
        {
            get
            {
                return _cmdSave;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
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

        private System.Windows.Forms.Button _cmdCancel;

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

        private System.Windows.Forms.GroupBox _fraVAT;

        public virtual System.Windows.Forms.GroupBox fraVAT
        {
            get
            {
                return _fraVAT;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _fraVAT = value;
            }
        }

        private System.Windows.Forms.GroupBox _fraSymbol;

        public virtual System.Windows.Forms.GroupBox fraSymbol
        {
            get
            {
                return _fraSymbol;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _fraSymbol = value;
            }
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.
        //Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.fraVAT = new System.Windows.Forms.GroupBox();
            this.fraSymbol = new System.Windows.Forms.GroupBox();
            this.cmdIncrease = new System.Windows.Forms.Button();
            this.cboListType = new System.Windows.Forms.ComboBox();
            this.cboUnitType = new System.Windows.Forms.ComboBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.txtVAT = new System.Windows.Forms.TextBox();
            this.optVATExc = new System.Windows.Forms.RadioButton();
            this.optVATInc = new System.Windows.Forms.RadioButton();
            this.lblVAT = new System.Windows.Forms.Label();
            this.lblCurrency = new System.Windows.Forms.Label();
            this.cboCurrency = new System.Windows.Forms.ComboBox();
            this.cmdIncreaseX = new System.Windows.Forms.Button();
            this.cmdDown = new System.Windows.Forms.Button();
            this.cmdUp = new System.Windows.Forms.Button();
            this.cmdEdit = new System.Windows.Forms.Button();
            this.cmdRemove = new System.Windows.Forms.Button();
            this.cmdAdd = new System.Windows.Forms.Button();
            this.chkAsk = new System.Windows.Forms.CheckBox();
            this.ListView1 = new System.Windows.Forms.ListView();
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.TabControl1 = new System.Windows.Forms.TabControl();
            this.TabPage1 = new System.Windows.Forms.TabPage();
            this.Grid = new System.Windows.Forms.DataGridView();
            this.TabPage2 = new System.Windows.Forms.TabPage();
            this.TabPage3 = new System.Windows.Forms.TabPage();
            this.fraVAT.SuspendLayout();
            this.fraSymbol.SuspendLayout();
            this.TabControl1.SuspendLayout();
            this.TabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.TabPage2.SuspendLayout();
            this.TabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdIncrease
            // 
            this.cmdIncrease.BackColor = System.Drawing.SystemColors.Control;
            this.cmdIncrease.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdIncrease.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdIncrease.Location = new System.Drawing.Point(500, 348);
            this.cmdIncrease.Name = "cmdIncrease";
            this.cmdIncrease.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdIncrease.Size = new System.Drawing.Size(89, 25);
            this.cmdIncrease.TabIndex = 3;
            this.cmdIncrease.Text = "% &Increase...";
            this.cmdIncrease.UseVisualStyleBackColor = true;
            // 
            // cboListType
            // 
            this.cboListType.BackColor = System.Drawing.SystemColors.Window;
            this.cboListType.Cursor = System.Windows.Forms.Cursors.Default;
            this.cboListType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboListType.ForeColor = System.Drawing.Color.Black;
            this.cboListType.Location = new System.Drawing.Point(12, 16);
            this.cboListType.Name = "cboListType";
            this.cboListType.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cboListType.Size = new System.Drawing.Size(133, 21);
            this.cboListType.TabIndex = 0;
            // 
            // cboUnitType
            // 
            this.cboUnitType.BackColor = System.Drawing.SystemColors.Window;
            this.cboUnitType.Cursor = System.Windows.Forms.Cursors.Default;
            this.cboUnitType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboUnitType.ForeColor = System.Drawing.Color.Black;
            this.cboUnitType.Location = new System.Drawing.Point(155, 16);
            this.cboUnitType.Name = "cboUnitType";
            this.cboUnitType.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cboUnitType.Size = new System.Drawing.Size(133, 21);
            this.cboUnitType.TabIndex = 0;
            // 
            // Label1
            // 
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label1.Location = new System.Drawing.Point(9, 348);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Size = new System.Drawing.Size(469, 13);
            this.Label1.TabIndex = 2;
            this.Label1.Text = "Use the mouse, tab or arrow keys to move about the grid and type new values";
            // 
            // lblCurrency
            // 
            this.lblCurrency.Location = new System.Drawing.Point(20, 25);
            this.lblCurrency.AutoSize = true;
            this.lblCurrency.TabIndex = 18;
            this.lblCurrency.Text = "Symbol:";
            // 
            // cboCurrency
            // 
            this.cboCurrency.Location = new System.Drawing.Point(100, 20);
            this.cboCurrency.Size = new System.Drawing.Size(80, 20);
            this.cboCurrency.TabIndex = 19;
            // 
            // txtVAT
            // 
            this.txtVAT.AcceptsReturn = true;
            this.txtVAT.BackColor = System.Drawing.SystemColors.Window;
            this.txtVAT.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtVAT.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtVAT.Location = new System.Drawing.Point(100, 80);
            this.txtVAT.MaxLength = 0;
            this.txtVAT.Name = "txtVAT";
            this.txtVAT.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtVAT.Size = new System.Drawing.Size(49, 20);
            this.txtVAT.TabIndex = 17;
            // 
            // optVATExc
            // 
            this.optVATExc.Cursor = System.Windows.Forms.Cursors.Default;
            this.optVATExc.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optVATExc.Location = new System.Drawing.Point(20, 50);
            this.optVATExc.Name = "optVATExc";
            this.optVATExc.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.optVATExc.Size = new System.Drawing.Size(165, 17);
            this.optVATExc.TabIndex = 16;
            this.optVATExc.TabStop = true;
            this.optVATExc.Text = "Add VAT to invoice total";
            this.optVATExc.UseVisualStyleBackColor = false;
            // 
            // optVATInc
            // 
            this.optVATInc.Cursor = System.Windows.Forms.Cursors.Default;
            this.optVATInc.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optVATInc.Location = new System.Drawing.Point(20, 25);
            this.optVATInc.Name = "optVATInc";
            this.optVATInc.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.optVATInc.Size = new System.Drawing.Size(137, 17);
            this.optVATInc.TabIndex = 15;
            this.optVATInc.TabStop = true;
            this.optVATInc.Text = "Prices include VAT";
            this.optVATInc.UseVisualStyleBackColor = false;
            // 
            // lblVAT
            // 
            this.lblVAT.AutoSize = true;
            this.lblVAT.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblVAT.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblVAT.Location = new System.Drawing.Point(40, 85);
            this.lblVAT.Name = "lblVAT";
            this.lblVAT.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblVAT.Size = new System.Drawing.Size(30, 13);
            this.lblVAT.TabIndex = 18;
            this.lblVAT.Text = "Rate:";
            // 
            // cmdIncreaseX
            // 
            this.cmdIncreaseX.BackColor = System.Drawing.SystemColors.Control;
            this.cmdIncreaseX.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdIncreaseX.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdIncreaseX.Location = new System.Drawing.Point(500, 348);
            this.cmdIncreaseX.Name = "cmdIncreaseX";
            this.cmdIncreaseX.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdIncreaseX.Size = new System.Drawing.Size(89, 25);
            this.cmdIncreaseX.TabIndex = 7;
            this.cmdIncreaseX.Text = "% &Increase...";
            this.cmdIncreaseX.UseVisualStyleBackColor = true;
            // 
            // cmdDown
            // 
            this.cmdDown.BackColor = System.Drawing.SystemColors.Control;
            this.cmdDown.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdDown.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdDown.Location = new System.Drawing.Point(532, 146);
            this.cmdDown.Name = "cmdDown";
            this.cmdDown.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdDown.Size = new System.Drawing.Size(73, 25);
            this.cmdDown.TabIndex = 5;
            this.cmdDown.Text = "Move &Down";
            this.cmdDown.UseVisualStyleBackColor = true;
            // 
            // cmdUp
            // 
            this.cmdUp.BackColor = System.Drawing.SystemColors.Control;
            this.cmdUp.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdUp.Location = new System.Drawing.Point(532, 115);
            this.cmdUp.Name = "cmdUp";
            this.cmdUp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdUp.Size = new System.Drawing.Size(73, 25);
            this.cmdUp.TabIndex = 4;
            this.cmdUp.Text = "Move &Up";
            this.cmdUp.UseVisualStyleBackColor = true;
            // 
            // cmdEdit
            // 
            this.cmdEdit.BackColor = System.Drawing.SystemColors.Control;
            this.cmdEdit.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdEdit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdEdit.Location = new System.Drawing.Point(532, 74);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdEdit.Size = new System.Drawing.Size(73, 25);
            this.cmdEdit.TabIndex = 3;
            this.cmdEdit.Text = "&Edit...";
            this.cmdEdit.UseVisualStyleBackColor = true;
            // 
            // cmdRemove
            // 
            this.cmdRemove.BackColor = System.Drawing.SystemColors.Control;
            this.cmdRemove.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdRemove.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdRemove.Location = new System.Drawing.Point(532, 43);
            this.cmdRemove.Name = "cmdRemove";
            this.cmdRemove.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdRemove.Size = new System.Drawing.Size(73, 25);
            this.cmdRemove.TabIndex = 2;
            this.cmdRemove.Text = "&Remove";
            this.cmdRemove.UseVisualStyleBackColor = true;
            // 
            // cmdAdd
            // 
            this.cmdAdd.BackColor = System.Drawing.SystemColors.Control;
            this.cmdAdd.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdAdd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdAdd.Location = new System.Drawing.Point(532, 12);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdAdd.Size = new System.Drawing.Size(73, 25);
            this.cmdAdd.TabIndex = 1;
            this.cmdAdd.Text = "&Add...";
            this.cmdAdd.UseVisualStyleBackColor = true;
            // 
            // chkAsk
            // 
            this.chkAsk.Checked = true;
            this.chkAsk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAsk.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkAsk.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkAsk.Location = new System.Drawing.Point(12, 353);
            this.chkAsk.Name = "chkAsk";
            this.chkAsk.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkAsk.Size = new System.Drawing.Size(209, 17);
            this.chkAsk.TabIndex = 6;
            this.chkAsk.Text = "Ask for confirmation with Remove";
            this.chkAsk.UseVisualStyleBackColor = false;
            // 
            // ListView1
            // 
            this.ListView1.BackColor = System.Drawing.SystemColors.Window;
            this.ListView1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ListView1.LabelEdit = true;
            this.ListView1.Location = new System.Drawing.Point(12, 12);
            this.ListView1.Name = "ListView1";
            this.ListView1.Size = new System.Drawing.Size(510, 322);
            this.ListView1.TabIndex = 0;
            this.ListView1.UseCompatibleStateImageBehavior = false;
            // 
            // cmdSave
            // 
            this.cmdSave.BackColor = System.Drawing.SystemColors.Control;
            this.cmdSave.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdSave.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdSave.Location = new System.Drawing.Point(476, 422);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdSave.Size = new System.Drawing.Size(73, 25);
            this.cmdSave.TabIndex = 1;
            this.cmdSave.Text = "&Save";
            this.cmdSave.UseVisualStyleBackColor = true;
            // 
            // cmdCancel
            // 
            this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCancel.CausesValidation = false;
            this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdCancel.Location = new System.Drawing.Point(555, 422);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdCancel.Size = new System.Drawing.Size(73, 25);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // TabControl1
            // 
            this.TabControl1.Controls.Add(this.TabPage1);
            this.TabControl1.Controls.Add(this.TabPage2);
            this.TabControl1.Controls.Add(this.TabPage3);
            this.TabControl1.Location = new System.Drawing.Point(6, 6);
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.SelectedIndex = 0;
            this.TabControl1.Size = new System.Drawing.Size(622, 410);
            this.TabControl1.TabIndex = 0;
            // 
            // TabPage1
            // 
            this.TabPage1.Controls.Add(this.Grid);
            this.TabPage1.Controls.Add(this.cmdIncrease);
            this.TabPage1.Controls.Add(this.Label1);
            this.TabPage1.Controls.Add(this.cboListType);
            this.TabPage1.Controls.Add(this.cboUnitType);
            this.TabPage1.Location = new System.Drawing.Point(4, 22);
            this.TabPage1.Name = "TabPage1";
            this.TabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage1.Size = new System.Drawing.Size(614, 384);
            this.TabPage1.TabIndex = 0;
            this.TabPage1.Text = "Unit Prices";
            this.TabPage1.UseVisualStyleBackColor = true;
            // 
            // Grid
            // 
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Location = new System.Drawing.Point(12, 52);
            this.Grid.Name = "Grid";
            this.Grid.ShowCellToolTips = false;
            this.Grid.Size = new System.Drawing.Size(592, 281);
            this.Grid.TabIndex = 1;
            // 
            // fraVAT
            // 
            this.fraVAT.Text = "VAT Rate";
            this.fraVAT.Location = new System.Drawing.Point(12, 12);
            this.fraVAT.Size = new System.Drawing.Size(285, 130);
            this.fraVAT.TabStop = false;
            this.fraVAT.Controls.Add(this.txtVAT);
            this.fraVAT.Controls.Add(this.optVATInc);
            this.fraVAT.Controls.Add(this.optVATExc);
            this.fraVAT.Controls.Add(this.lblVAT);
            // 
            // fraSymbol
            // 
            this.fraSymbol.Text = "Symbol";
            this.fraSymbol.Location = new System.Drawing.Point(310, 12);
            this.fraSymbol.Size = new System.Drawing.Size(285, 130);
            this.fraSymbol.TabStop = false;
            this.fraSymbol.Controls.Add(this.lblCurrency);
            this.fraSymbol.Controls.Add(this.cboCurrency);
            // 
            // TabPage2
            // 
            this.TabPage2.Controls.Add(this.cmdIncreaseX);
            this.TabPage2.Controls.Add(this.ListView1);
            this.TabPage2.Controls.Add(this.cmdDown);
            this.TabPage2.Controls.Add(this.cmdUp);
            this.TabPage2.Controls.Add(this.chkAsk);
            this.TabPage2.Controls.Add(this.cmdEdit);
            this.TabPage2.Controls.Add(this.cmdAdd);
            this.TabPage2.Controls.Add(this.cmdRemove);
            this.TabPage2.Location = new System.Drawing.Point(4, 22);
            this.TabPage2.Name = "TabPage2";
            this.TabPage2.Size = new System.Drawing.Size(614, 384);
            this.TabPage2.TabIndex = 1;
            this.TabPage2.Text = "Extras";
            this.TabPage2.UseVisualStyleBackColor = true;
            // 
            // TabPage3
            // 
            this.TabPage3.Controls.Add(this.fraVAT);
            this.TabPage3.Controls.Add(this.fraSymbol);
            this.TabPage3.Location = new System.Drawing.Point(4, 22);
            this.TabPage3.Name = "TabPage3";
            this.TabPage3.Size = new System.Drawing.Size(614, 384);
            this.TabPage3.TabIndex = 2;
            this.TabPage3.Text = "Currency";
            this.TabPage3.UseVisualStyleBackColor = true;
            // 
            // frmCosts
            // 
            this.AcceptButton = this.cmdSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(634, 455);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.TabControl1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(168, 183);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCosts";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pricing Information";
            this.fraVAT.ResumeLayout(false);
            this.fraVAT.PerformLayout();
            this.fraSymbol.ResumeLayout(false);
            this.fraSymbol.PerformLayout();
            this.TabControl1.ResumeLayout(false);
            this.TabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.TabPage2.ResumeLayout(false);
            this.TabPage3.ResumeLayout(false);
            this.TabPage3.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl _TabControl1;

        internal virtual System.Windows.Forms.TabControl TabControl1
        {
            get
            {
                return _TabControl1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TabControl1 = value;
            }
        }

        private System.Windows.Forms.TabPage _TabPage1;

        internal virtual System.Windows.Forms.TabPage TabPage1
        {
            get
            {
                return _TabPage1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TabPage1 = value;
            }
        }

        private System.Windows.Forms.TabPage _TabPage2;

        internal virtual System.Windows.Forms.TabPage TabPage2
        {
            get
            {
                return _TabPage2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TabPage2 = value;
            }
        }

        private System.Windows.Forms.TabPage _TabPage3;

        internal virtual System.Windows.Forms.TabPage TabPage3
        {
            get
            {
                return _TabPage3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TabPage3 = value;
            }
        }

        private System.Windows.Forms.DataGridView _Grid;

        internal virtual System.Windows.Forms.DataGridView Grid
        {
            get
            {
                return _Grid;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_Grid != null)
                {
                    _Grid.CellEndEdit -= Grid_CellEndEdit;
                    _Grid.CellBeginEdit -= Grid_CellBeginEdit;
                    _Grid.EditingControlShowing -= Grid_EditingControlShowing;
                    _Grid.CellParsing -= Grid_CellParsing;
                    _Grid.CellValidating -= Grid_CellValidating;
                }

                _Grid = value;
                if (_Grid != null)
                {
                    _Grid.CellEndEdit += Grid_CellEndEdit;
                    _Grid.CellBeginEdit += Grid_CellBeginEdit;
                    _Grid.EditingControlShowing += Grid_EditingControlShowing;
                    _Grid.CellParsing += Grid_CellParsing;
                    _Grid.CellValidating += Grid_CellValidating;
                }
            }
        }
        #endregion
        private void cboListType_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
        {
            SwitchList(cboListType.SelectedItem.ToString());
        }
        private void cboUnitType_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
        {
            {
                var withBlock = currentList;
                System.Windows.Forms.DataGridView argg = Grid;
                withBlock.BuildCostGrid(ref argg, cboUnitType.SelectedIndex);
                Grid = argg;
            }
            object selected = cboUnitType.SelectedItem;
            modMain.TListItem c = selected == null ? default(modMain.TListItem) : (modMain.TListItem)selected;
            miStartRec = c.RecNo;
        }

        private void cmdAdd_Click(object Sender, EventArgs e)
        {
            modMain.deskmetrics.TrackEvent("Price List, Item Added", "");
            TExtra tEmpty = default(TExtra);
            using (var withBlock = new frmExtra())
            {
                tEmpty.FixedCost = true;
                withBlock.Init(tEmpty, 1);
                withBlock.ShowDialog();
                if (withBlock.OK)
                {
                    tEmpty = withBlock.Extra;
                }
                else
                {
                    return;
                }
            }
            int i = checked((int)modMain.XList.AddExtra(tEmpty));
            {
                var withBlock1 = ListView1.Items.Insert(i - 1, tEmpty.Code);
                withBlock1.SubItems.Add(tEmpty.Description);
                withBlock1.SubItems.Add(modFunctions.Format2DP(tEmpty.Cost));
                withBlock1.SubItems.Add(Interaction.IIf(tEmpty.FixedCost, "Y", "N").ToString());
            }
            ListView1.Items[i - 1].Selected = true;
            ListView1.SelectedItems[0].EnsureVisible();
            SetButtons();
            mfDirty = true;
        }

        private void cmdRemove_Click(object Sender, EventArgs e)
        {
            modMain.deskmetrics.TrackEvent("Price List, Item Removed", "");
            int i = ListView1.SelectedItems[0].Index;
            if (chkAsk.Checked)
            {
                string s = ListView1.Items[i].Text + "\r\nwill be removed from the list";
                if (Interaction.MsgBox((object)s, MsgBoxStyle.OkCancel | MsgBoxStyle.Critical | MsgBoxStyle.Question) == MsgBoxResult.Cancel)
                {
                    return;
                }
            }
            modMain.XList.RemoveExtra(i + 1);
            ListView1.Items.RemoveAt(i);
            if (ListView1.Items.Count > 0)
            {
                if (i == ListView1.Items.Count)
                {
                    i -= 1;
                }
                ListView1.Items[i].Selected = true;
            }
            SetButtons();
            mfDirty = true;
        }

        private void cmdDown_Click(object Sender, EventArgs e)
        {
            modMain.deskmetrics.TrackEvent("Price List, Item Moved Down", "");
            int i = ListView1.SelectedItems[0].Index;
            {
                var withBlock = modMain.XList;
                int argi = i + 1;
                withBlock.MoveDown(ref argi);
            }
            var li = (ListViewItem)ListView1.Items[i].Clone();
            ListView1.Items.RemoveAt(i);
            ListView1.Items.Insert(i + 1, li);
            li.Selected = true;
            li.EnsureVisible();
            SetButtons();
            mfDirty = true;
        }

        private void cmdUp_Click(object Sender, EventArgs e)
        {
            modMain.deskmetrics.TrackEvent("Price List, Item Moved Up", "");
            int i = ListView1.SelectedItems[0].Index;
            {
                var withBlock = modMain.XList;
                int argi = i + 1;
                withBlock.MoveUp(ref argi);
            }
            var li = (ListViewItem)ListView1.Items[i].Clone();
            ListView1.Items.RemoveAt(i);
            ListView1.Items.Insert(i - 1, li);
            li.Selected = true;
            li.EnsureVisible();
            SetButtons();
            mfDirty = true;
        }

        private void cmdEdit_Click(object Sender, EventArgs eventArgs)
        {
            modMain.deskmetrics.TrackEvent("Price List, Item Edited", "");
            var r = ListView1.SelectedItems[0].Index + 1;
            TExtra l = modMain.XList.GetExtra(r);
            using (var withBlock = new frmExtra())
            {
                withBlock.Init(l, r);
                withBlock.ShowDialog();
                if (withBlock.OK)
                {
                    l = withBlock.Extra;
                }
                else
                {
                    return;
                }
            }
            modMain.XList.PutExtra(r, l);
            {
                var withBlock1 = ListView1.SelectedItems[0];
                withBlock1.Text = Strings.Trim(l.Code);
                withBlock1.SubItems[1].Text = Strings.Trim(l.Description);
                withBlock1.SubItems[2].Text = modFunctions.Format2DP(l.Cost);
                withBlock1.SubItems[3].Text = Interaction.IIf(l.FixedCost, "Y", "N").ToString();
            }
            mfDirty = true;
        }

        private void cmdIncrease_Click(object Sender, EventArgs e)
        {
            modMain.deskmetrics.TrackEvent("Price List, Increased", "");
            if (modMain.IsTrial())
            {
                currentList.PropagateCosts();
                var withBlock = currentList;
                System.Windows.Forms.DataGridView argg = Grid;
                withBlock.BuildCostGrid(ref argg, cboUnitType.SelectedIndex);
                Grid = argg;
                return;
            }

            using (var inc = new frmIncrease())
            {
                inc.Init(currentList, cboUnitType.SelectedIndex);
                inc.ShowDialog();
                if (inc.OK && Interaction.MsgBox((object)WarnMsg(inc.Percent, inc.CategoryIndex, inc.GroupIndex), MsgBoxStyle.YesNo | MsgBoxStyle.Information) == MsgBoxResult.Yes)
                {
                    mfDirty = true;
                    currentList.IncreaseCosts(inc.Percent, inc.CategoryIndex, inc.GroupIndex);
                    var withBlock1 = currentList;
                    System.Windows.Forms.DataGridView argg1 = Grid;
                    withBlock1.BuildCostGrid(ref argg1, cboUnitType.SelectedIndex);
                    Grid = argg1;
                }
            }
        }
        private string WarnMsg(float Percent, int CategoryIndex, int GroupIndex)
        {
            string warnMsgRet = default(string);
            string CategoryName, GroupName;
            if (CategoryIndex == -1)
            {
                CategoryName = "All Categories";
            }
            else
            {
                CategoryName = cboUnitType.Items[CategoryIndex].ToString();
            }
            if (GroupIndex == -1)
            {
                GroupName = "All Price Groups";
            }
            else
            {
                GroupName = "Price Group " + Strings.Mid("ABCDEFGHIJKLMNOPQRSTUVWXYZ", GroupIndex + 1, 1);
            }
            warnMsgRet = "Are you sure you want to increase the prices of\r\n" + CategoryName + " in " + GroupName + " by " + Conversions.ToString(Percent) + " percent?";

            return warnMsgRet;
        }
        private void cmdIncreaseX_Click(object Sender, EventArgs e)
        {
            int i = ListView1.SelectedItems[0].Index;
            using (var iinX = new frmPercent())
            {
                iinX.ShowDialog();

                if (iinX.OK)
                {
                    mfDirty = true;
                    modMain.XList.IncreaseCosts(iinX.Percent);
                    var withBlock = modMain.XList;
                    var argListView1 = ListView1;
                    withBlock.BuildListView(ref argListView1);
                    ListView1 = argListView1;
                }
            }

            ListView1.Items[i].Selected = true;
        }

        private void cmdSave_Click(object Sender, EventArgs e)
        {
            modMain.deskmetrics.TrackEvent("Price List, Saved", "");
            string s = "Are you sure you want to save the changes?";
            if (Interaction.MsgBox((object)s, MsgBoxStyle.YesNo | MsgBoxStyle.Information) == MsgBoxResult.No)
            {
                return;
            }

            modMain.UnitList.Save();
            modMain.LightList.Save();
            modMain.XList.Save();
            modMain.Def.AddVAT = optVATExc.Checked;
            modMain.Def.VATRate = (float)Conversion.Val(txtVAT.Text);
            modMain.Def.Currency = cboCurrency.Text;
            mfSaved = true;
            Close();
        }

        private void cmdCancel_Click(object Sender, EventArgs e)
        {
            Close();
        }

        private void frmCosts_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!mfSaved)
            {
                if (mfDirty)
                {
                    string s = "Changes will be discarded.\r\nAre you sure you want to exit?";
                    if (Interaction.MsgBox((object)s, MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question) == MsgBoxResult.No)
                    {
                        modMain.deskmetrics.TrackEvent("Price List, Closed", "Changes Saved");
                        e.Cancel = true;
                        return;
                    }
                    modMain.deskmetrics.TrackEvent("Price List, Closed", "Changes not Saved");
                }
                modMain.UnitList.CancelEdit();
                modMain.LightList.CancelEdit();
                modMain.XList.CancelEdit();
                modMain.deskmetrics.TrackEvent("Price List, Closed", "No Changes");
            }
            else
            {
                modMain.deskmetrics.TrackEvent("Price List, Closed", "No Changes");
            }
        }

        private void frmCosts_Load(object Sender, EventArgs e)
        {
            string s = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            SizeF scale = CurrentAutoScaleDimensions;
            PointF p = scale.ToPointF();
            float mult = p.X / 6;

            cmdSave.Enabled = !modMain.IsTrial();

            // build cost grid
            var withBlock = Grid;
            withBlock.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            withBlock.RowTemplate.Height = Convert.ToInt32(Math.Round(18 * mult));
            withBlock.AllowUserToResizeColumns = false;
            withBlock.AllowUserToResizeRows = false;
            withBlock.AllowUserToAddRows = false;
            withBlock.MultiSelect = false;
            withBlock.RowHeadersVisible = false;
            withBlock.ColumnCount = 27;
            withBlock.EditMode = DataGridViewEditMode.EditOnEnter;

            // code column
            var cCol = Grid.Columns[0];
            {
                var withBlock1 = cCol;
                withBlock1.DefaultCellStyle.BackColor = SystemColors.Control;
                withBlock1.DefaultCellStyle.SelectionBackColor = SystemColors.Control;
                withBlock1.DefaultCellStyle.SelectionForeColor = SystemColors.ControlText;
                withBlock1.ReadOnly = true;
                withBlock1.SortMode = DataGridViewColumnSortMode.NotSortable;
                withBlock1.Width = Convert.ToInt32(Math.Round(100 * mult));
                withBlock1.HeaderText = "Code";
                withBlock1.Frozen = true;

            }

            // letter/price columns
            for (int i = 1, loopTo = 26; i <= loopTo; i++)
            {
                var cL = Grid.Columns[i];
                {
                    var withBlock1 = cL;
                    withBlock1.Width = Convert.ToInt32(Math.Round(50 * mult));
                    withBlock1.HeaderText = Strings.Mid(s, i, 1);
                    withBlock1.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                    withBlock1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    withBlock1.SortMode = DataGridViewColumnSortMode.NotSortable;

                }
            }

            // fill lists
            cboListType.Items.AddRange(new object[] { "Units", "Lights" });
            cboListType.SelectedIndex = 0;

            modMain.UnitList.BeginEdit();
            modMain.LightList.BeginEdit();
            SwitchList("Units");

            // build extras list
            var withBlock2 = ListView1;
            withBlock2.View = System.Windows.Forms.View.Details;
            withBlock2.FullRowSelect = true;
            withBlock2.HideSelection = false;
            withBlock2.LabelEdit = false;
            withBlock2.AllowColumnReorder = false;
            withBlock2.MultiSelect = false;

            int lvw = withBlock2.Width;
            withBlock2.Columns.Add("Code", Convert.ToInt32(Math.Round(0.2 * lvw)), HorizontalAlignment.Left);
            withBlock2.Columns.Add("Description", Convert.ToInt32(Math.Round(0.53 * lvw)), HorizontalAlignment.Left);
            withBlock2.Columns.Add("Price", Convert.ToInt32(Math.Round(0.12 * lvw)), HorizontalAlignment.Right);
            withBlock2.Columns.Add("Fixed", Convert.ToInt32(Math.Round(0.1 * lvw)), HorizontalAlignment.Center);


            modMain.XList.BeginEdit();
            var argListView1 = ListView1;
            modMain.XList.BuildListView(ref argListView1);
            ListView1 = argListView1;

            if (ListView1.Items.Count > 0)
                ListView1.Items[0].Selected = true;

            if (modMain.Def.AddVAT)
            {
                optVATExc.Checked = true;
            }
            else
            {
                optVATInc.Checked = true;
            }
            txtVAT.Text = Conversions.ToString(modMain.Def.VATRate);

            // symbol
            cboCurrency.Items.AddRange(new object[] { "£", "$", "€", "SFr", "Rp", "DM" });
            cboCurrency.Text = modMain.Def.Currency;

            SetButtons();
            mfDirty = false;
        }
        private void SwitchList(string list)
        {
            if (Operators.CompareString(list, "Lights", false) == 0)
            {
                currentList = modMain.LightList;
            }
            else
            {
                currentList = modMain.UnitList;
            }
            currentList.BuildUnitTypeListC(cboUnitType, "");
            cboUnitType.SelectedIndex = 0;
        }

        private void ListView1_Click(object Sender, EventArgs e)
        {
            SetButtons();
        }

        private void ListView1_DoubleClick(object Sender, EventArgs e)
        {
            cmdEdit_Click(cmdEdit, new EventArgs());
        }

        private void optVATExc_CheckedChanged(object Sender, EventArgs e)
        {
            if (optVATExc.Checked)
            {
                txtVAT.BackColor = SystemColors.Window;
                txtVAT.Enabled = true;
                mfDirty = true;
            }
        }

        private void optVATInc_CheckedChanged(object Sender, EventArgs e)
        {
            if (optVATInc.Checked)
            {
                txtVAT.BackColor = SystemColors.Control;
                txtVAT.Enabled = false;
                mfDirty = true;
            }
        }

        private void Grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // restrict keypress to float characters
            DataGridView dataGridView1 = this.Grid;
            try
            {
                if (dataGridView1.CurrentCell.ColumnIndex > 0)
                {
                    var tb = (System.Windows.Forms.TextBox)e.Control;
                    tb.KeyPress -= txtEdit_KeyPress;
                    tb.KeyPress += txtEdit_KeyPress;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        private void txtEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Grid.CurrentCell.ColumnIndex == 0)
            {
                return;
            }
            e.Handled = modInput.CheckFloatKey(e.KeyChar, false);
        }

        private void SetButtons()
        {
            int i = ListView1.Items.Count;
            int j = 0;
            if (ListView1.IsHandleCreated)
            {
                if (i > 0)
                {
                    j = ListView1.SelectedItems[0].Index;
                }
            }
            else
            {
                // when opening window, when there's no listview handle yet
                j = 0;
            }

            cmdUp.Enabled = j > 0;
            cmdDown.Enabled = i > 0 & j + 1 < i;
            cmdRemove.Enabled = i > 0;
            cmdEdit.Enabled = i > 0;
            cmdIncreaseX.Enabled = i > 0;
        }
        private void txtVAT_KeyPress(object Sender, KeyPressEventArgs e)
        {
            e.Handled = modInput.CheckFloatKey(e.KeyChar, false);
        }

        private void txtVAT_Validating(object Sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = modInput.CheckNum(txtVAT, 0, 100, "VAT Rate");
        }

        private void Grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // remember value before the edit
            oldValue = Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

        }
        private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            string newValue = Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

            if (Operators.CompareString(newValue, oldValue, false) == 0)
            {
                return;
            }
            int RecNo = checked(miStartRec + e.RowIndex);

            TUnit r = currentList.GetUnit(RecNo, false);
            {
                r.Cost[checked(e.ColumnIndex - 1)] = Conversions.ToSingle(newValue);
                currentList.PutUnit(RecNo, r);
            }
            mfDirty = true;
        }
        private void Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {

            // only do this for price columns
            if (e.ColumnIndex == 0)
            {
                return;
            }

            // if row read-only do not edit
            if (Grid.CurrentRow.ReadOnly)
            {
                return;
            }
            Grid.Rows[e.RowIndex].ErrorText = "";

            if (decimal.TryParse(e.FormattedValue.ToString(), out decimal result))
            {
                if (result >= 0m)
                {
                    if (result <= 10000m)
                        return;
                }
            }
            e.Cancel = true;

            MessageBox.Show("Please enter a value between 0 and 10000", "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Error);
            modFunctions.Highlight(Grid.EditingControl);
        }
        private void Grid_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e is object && e.Value is object)
            {
                try
                {
                    e.Value = modFunctions.Format2DP(Conversions.ToSingle(e.Value));
                    e.ParsingApplied = true;
                }
                catch (FormatException ex)
                {
                    ProjectData.SetProjectError(ex);
                    FormatException exA = ex;
                    e.ParsingApplied = false;
                    ProjectData.ClearProjectError();
                }
            }
        }
    }
}
