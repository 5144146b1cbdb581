/*
 * Runs the unlock dialog, which shows the machine code and collects a 16-character hexadecimal
 * unlock code typed across four boxes of four characters each. The designer-style properties
 * attach the dialog's handlers to each control as it is assigned, so InitializeComponent wires
 * every event simply by creating the controls. While typing, the KeyPress and TextChanged handlers
 * filter keys, move focus between boxes and enable OK once 16 characters are present. OK passes
 * the joined code to modMain.licenseManager.EnableSoftware and records the outcome in the public
 * OK field. Holding Ctrl and Alt while double-clicking Label2 swaps the Cancel button for a trial
 * button, which sets the public Trial field.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LORDETRA;
[Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
internal partial class frmUnlock : System.Windows.Forms.Form
{
    [System.Diagnostics.DebuggerNonUserCode]
    public frmUnlock()
    {
        // The Load handler is attached before InitializeComponent, so it is in place by the time
        // the form is first shown and can overwrite the designer's defaults for the button
        // visibility and the labels.
        Load += new EventHandler(frmUnlock_Load);
        InitializeComponent();
    }

    // Форма переопределяет dispose для очистки списка компонентов.
    [System.Diagnostics.DebuggerNonUserCode]
    protected override void Dispose(bool Disposing)
    {
        // components is only created when the designer adds non-visual components, so it can be
        // null here; the base call still disposes the child controls.
        if (Disposing && components is not null)
        {
            components.Dispose();
        }
        base.Dispose(Disposing);
    }

    [System.Runtime.CompilerServices.AccessedThroughProperty("lblVersion")]
    private System.Windows.Forms.Label _lblVersion;

    /// <summary>
    /// Each control property below follows the same pattern: a private backing field that
    /// InitializeComponent fills through the property, so that setters which wire events run at
    /// construction.
    /// </summary>
    public virtual System.Windows.Forms.Label lblVersion
    {
        get
        {
            return _lblVersion;
        }

        // Synchronized locks the form instance for the duration of the setter, so two assignments
        // of the same property cannot interleave.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _lblVersion = value;
        }
    }

    [System.Runtime.CompilerServices.AccessedThroughProperty("imgLogo")]
    private System.Windows.Forms.PictureBox _imgLogo;

    public virtual System.Windows.Forms.PictureBox imgLogo
    {
        get
        {
            return _imgLogo;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _imgLogo = value;
        }
    }

    [System.Runtime.CompilerServices.AccessedThroughProperty("lblSerial")]
    private System.Windows.Forms.Label _lblSerial;

    public virtual System.Windows.Forms.Label lblSerial
    {
        get
        {
            return _lblSerial;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _lblSerial = value;
        }
    }

    [System.Runtime.CompilerServices.AccessedThroughProperty("Label3")]
    private System.Windows.Forms.Label _Label3;

    public virtual System.Windows.Forms.Label Label3
    {
        get
        {
            return _Label3;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _Label3 = value;
        }
    }

    [System.Runtime.CompilerServices.AccessedThroughProperty("Label2")]
    private System.Windows.Forms.Label _Label2;

    public virtual System.Windows.Forms.Label Label2
    {
        get
        {
            return _Label2;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            // Detaching from the old label before storing the new one keeps Label2_DoubleClick
            // attached to exactly one label; assigning null just removes the handler.
            if (_Label2 is not null)
            {
                _Label2.DoubleClick -= Label2_DoubleClick;
            }

            _Label2 = value;
            if (_Label2 is not null)
            {
                _Label2.DoubleClick += Label2_DoubleClick;
            }
        }
    }

    [System.Runtime.CompilerServices.AccessedThroughProperty("Label1")]
    private System.Windows.Forms.Label _Label1;

    public virtual System.Windows.Forms.Label Label1
    {
        get
        {
            return _Label1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _Label1 = value;
        }
    }

    [System.Runtime.CompilerServices.AccessedThroughProperty("fraLogo")]
    private System.Windows.Forms.GroupBox _fraLogo;

    public virtual System.Windows.Forms.GroupBox fraLogo
    {
        get
        {
            return _fraLogo;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _fraLogo = value;
        }
    }

    [System.Runtime.CompilerServices.AccessedThroughProperty("txtCode3")]
    private System.Windows.Forms.TextBox _txtCode3;

    public virtual System.Windows.Forms.TextBox txtCode3
    {
        get
        {
            return _txtCode3;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            // All four code boxes share the same two handlers, which work out which box fired from
            // the sender, so replacing a box here moves both handlers to the new instance.
            if (_txtCode3 is not null)
            {
                _txtCode3.TextChanged -= txtCode_TextChanged;
                _txtCode3.KeyPress -= txtCode_KeyPress;
            }

            _txtCode3 = value;
            if (_txtCode3 is not null)
            {
                _txtCode3.TextChanged += txtCode_TextChanged;
                _txtCode3.KeyPress += txtCode_KeyPress;
            }
        }
    }

    [System.Runtime.CompilerServices.AccessedThroughProperty("txtCode1")]
    private System.Windows.Forms.TextBox _txtCode1;

    public virtual System.Windows.Forms.TextBox txtCode1
    {
        get
        {
            return _txtCode1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            if (_txtCode1 is not null)
            {
                _txtCode1.TextChanged -= txtCode_TextChanged;
                _txtCode1.KeyPress -= txtCode_KeyPress;
            }

            _txtCode1 = value;
            if (_txtCode1 is not null)
            {
                _txtCode1.TextChanged += txtCode_TextChanged;
                _txtCode1.KeyPress += txtCode_KeyPress;
            }
        }
    }

    [System.Runtime.CompilerServices.AccessedThroughProperty("txtCode2")]
    private System.Windows.Forms.TextBox _txtCode2;

    public virtual System.Windows.Forms.TextBox txtCode2
    {
        get
        {
            return _txtCode2;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            if (_txtCode2 is not null)
            {
                _txtCode2.TextChanged -= txtCode_TextChanged;
                _txtCode2.KeyPress -= txtCode_KeyPress;
            }

            _txtCode2 = value;
            if (_txtCode2 is not null)
            {
                _txtCode2.TextChanged += txtCode_TextChanged;
                _txtCode2.KeyPress += txtCode_KeyPress;
            }
        }
    }

    [System.Runtime.CompilerServices.AccessedThroughProperty("txtCode0")]
    private System.Windows.Forms.TextBox _txtCode0;

    /// <summary>
    /// txtCode0 is the first box in the chain that NextTextBox and PrevTextBox walk; it has no
    /// previous box, so backspace in it never jumps.
    /// </summary>
    public virtual System.Windows.Forms.TextBox txtCode0
    {
        get
        {
            return _txtCode0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            if (_txtCode0 is not null)
            {
                _txtCode0.TextChanged -= txtCode_TextChanged;
                _txtCode0.KeyPress -= txtCode_KeyPress;
            }

            _txtCode0 = value;
            if (_txtCode0 is not null)
            {
                _txtCode0.TextChanged += txtCode_TextChanged;
                _txtCode0.KeyPress += txtCode_KeyPress;
            }
        }
    }

    [System.Runtime.CompilerServices.AccessedThroughProperty("lblDash2")]
    private System.Windows.Forms.Label _lblDash2;

    public virtual System.Windows.Forms.Label lblDash2
    {
        get
        {
            return _lblDash2;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _lblDash2 = value;
        }
    }

    [System.Runtime.CompilerServices.AccessedThroughProperty("llblDash1")]
    private System.Windows.Forms.Label _llblDash1;

    public virtual System.Windows.Forms.Label llblDash1
    {
        get
        {
            return _llblDash1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _llblDash1 = value;
        }
    }

    [System.Runtime.CompilerServices.AccessedThroughProperty("lblDash0")]
    private System.Windows.Forms.Label _lblDash0;

    public virtual System.Windows.Forms.Label lblDash0
    {
        get
        {
            return _lblDash0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _lblDash0 = value;
        }
    }

    [System.Runtime.CompilerServices.AccessedThroughProperty("Frame1")]
    private System.Windows.Forms.GroupBox _Frame1;

    public virtual System.Windows.Forms.GroupBox Frame1
    {
        get
        {
            return _Frame1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _Frame1 = value;
        }
    }

    [System.Runtime.CompilerServices.AccessedThroughProperty("cmdCancel")]
    private System.Windows.Forms.Button _cmdCancel;

    public virtual System.Windows.Forms.Button cmdCancel
    {
        get
        {
            return _cmdCancel;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            // cmdCancel starts hidden in the designer and is made visible in frmUnlock_Load; it is
            // also the form's CancelButton, so Escape triggers it.
            if (_cmdCancel is not null)
            {
                _cmdCancel.Click -= cmdCancel_Click;
            }

            _cmdCancel = value;
            if (_cmdCancel is not null)
            {
                _cmdCancel.Click += cmdCancel_Click;
            }
        }
    }

    [System.Runtime.CompilerServices.AccessedThroughProperty("cmdOK")]
    private System.Windows.Forms.Button _cmdOK;

    public virtual System.Windows.Forms.Button cmdOK
    {
        get
        {
            return _cmdOK;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            // cmdOK is the form's AcceptButton but starts disabled, so Enter does nothing until
            // txtCode_TextChanged sees 16 characters.
            if (_cmdOK is not null)
            {
                _cmdOK.Click -= cmdOK_Click;
            }

            _cmdOK = value;
            if (_cmdOK is not null)
            {
                _cmdOK.Click += cmdOK_Click;
            }
        }
    }

    // Требуется конструктором проектирования формы Windows Form.
    private System.ComponentModel.IContainer components;

    // Примечание: следующая процедура является обязательной для конструктора форм Windows
    // Для ее изменения используйте конструктор форм Windows.  
    // Не изменяйте ее в редакторе исходного кода.
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUnlock));
        fraLogo = new System.Windows.Forms.GroupBox();
        lblVersion = new System.Windows.Forms.Label();
        imgLogo = new System.Windows.Forms.PictureBox();
        lblSerial = new System.Windows.Forms.Label();
        Label3 = new System.Windows.Forms.Label();
        Label2 = new System.Windows.Forms.Label();
        Label1 = new System.Windows.Forms.Label();
        Frame1 = new System.Windows.Forms.GroupBox();
        txtCode3 = new System.Windows.Forms.TextBox();
        txtCode1 = new System.Windows.Forms.TextBox();
        txtCode2 = new System.Windows.Forms.TextBox();
        txtCode0 = new System.Windows.Forms.TextBox();
        lblDash2 = new System.Windows.Forms.Label();
        llblDash1 = new System.Windows.Forms.Label();
        lblDash0 = new System.Windows.Forms.Label();
        cmdCancel = new System.Windows.Forms.Button();
        cmdOK = new System.Windows.Forms.Button();
        btnTrial = new System.Windows.Forms.Button();
        fraLogo.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)imgLogo).BeginInit();
        Frame1.SuspendLayout();
        SuspendLayout();
        // 
        // fraLogo
        // 
        fraLogo.BackColor = System.Drawing.SystemColors.Control;
        fraLogo.Controls.Add(lblVersion);
        fraLogo.Controls.Add(imgLogo);
        fraLogo.Controls.Add(lblSerial);
        fraLogo.Controls.Add(Label3);
        fraLogo.Controls.Add(Label2);
        fraLogo.Controls.Add(Label1);
        fraLogo.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        fraLogo.ForeColor = System.Drawing.SystemColors.ControlText;
        fraLogo.Location = new System.Drawing.Point(8, 4);
        fraLogo.Name = "fraLogo";
        fraLogo.RightToLeft = System.Windows.Forms.RightToLeft.No;
        fraLogo.Size = new System.Drawing.Size(289, 209);
        fraLogo.TabIndex = 10;
        fraLogo.TabStop = false;
        // 
        // lblVersion
        // 
        lblVersion.BackColor = System.Drawing.Color.Transparent;
        lblVersion.Cursor = System.Windows.Forms.Cursors.Default;
        lblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        lblVersion.ForeColor = System.Drawing.Color.FromArgb(0, 0, 128);
        lblVersion.Location = new System.Drawing.Point(72, 94);
        lblVersion.Name = "lblVersion";
        lblVersion.RightToLeft = System.Windows.Forms.RightToLeft.No;
        lblVersion.Size = new System.Drawing.Size(148, 16);
        lblVersion.TabIndex = 16;
        lblVersion.Text = "Version";
        lblVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // imgLogo
        // 
        imgLogo.Cursor = System.Windows.Forms.Cursors.Default;
        imgLogo.Location = new System.Drawing.Point(44, 36);
        imgLogo.Name = "imgLogo";
        imgLogo.Size = new System.Drawing.Size(200, 50);
        imgLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        imgLogo.TabIndex = 17;
        imgLogo.TabStop = false;
        // 
        // lblSerial
        // 
        lblSerial.BackColor = System.Drawing.SystemColors.Control;
        lblSerial.Cursor = System.Windows.Forms.Cursors.Default;
        lblSerial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        lblSerial.ForeColor = System.Drawing.SystemColors.ControlText;
        lblSerial.Location = new System.Drawing.Point(84, 183);
        lblSerial.Name = "lblSerial";
        lblSerial.RightToLeft = System.Windows.Forms.RightToLeft.No;
        lblSerial.Size = new System.Drawing.Size(117, 16);
        lblSerial.TabIndex = 14;
        lblSerial.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // Label3
        // 
        Label3.BackColor = System.Drawing.SystemColors.Control;
        Label3.Cursor = System.Windows.Forms.Cursors.Default;
        Label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        Label3.ForeColor = System.Drawing.SystemColors.ControlText;
        Label3.Location = new System.Drawing.Point(4, 161);
        Label3.Name = "Label3";
        Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
        Label3.Size = new System.Drawing.Size(281, 19);
        Label3.TabIndex = 13;
        Label3.Text = "Quoting the following code:";
        Label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // Label2
        // 
        Label2.BackColor = System.Drawing.SystemColors.Control;
        Label2.Cursor = System.Windows.Forms.Cursors.Default;
        Label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        Label2.ForeColor = System.Drawing.SystemColors.ControlText;
        Label2.Location = new System.Drawing.Point(32, 139);
        Label2.Name = "Label2";
        Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
        Label2.Size = new System.Drawing.Size(225, 16);
        Label2.TabIndex = 12;
        Label2.Text = "(0113) 4960000";
        Label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // Label1
        // 
        Label1.BackColor = System.Drawing.SystemColors.Control;
        Label1.Cursor = System.Windows.Forms.Cursors.Default;
        Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        Label1.ForeColor = System.Drawing.SystemColors.ControlText;
        Label1.Location = new System.Drawing.Point(4, 116);
        Label1.Name = "Label1";
        Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
        Label1.Size = new System.Drawing.Size(281, 19);
        Label1.TabIndex = 11;
        Label1.Text = "To unlock your software, telephone";
        Label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // Frame1
        // 
        Frame1.BackColor = System.Drawing.SystemColors.Control;
        Frame1.Controls.Add(txtCode3);
        Frame1.Controls.Add(txtCode1);
        Frame1.Controls.Add(txtCode2);
        Frame1.Controls.Add(txtCode0);
        Frame1.Controls.Add(lblDash2);
        Frame1.Controls.Add(llblDash1);
        Frame1.Controls.Add(lblDash0);
        Frame1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
        Frame1.Location = new System.Drawing.Point(9, 219);
        Frame1.Name = "Frame1";
        Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
        Frame1.Size = new System.Drawing.Size(289, 70);
        Frame1.TabIndex = 5;
        Frame1.TabStop = false;
        Frame1.Text = "Enter your unlock code here:";
        // 
        // txtCode3
        // 
        txtCode3.AcceptsReturn = true;
        txtCode3.BackColor = System.Drawing.SystemColors.Window;
        txtCode3.Cursor = System.Windows.Forms.Cursors.IBeam;
        txtCode3.ForeColor = System.Drawing.SystemColors.WindowText;
        txtCode3.Location = new System.Drawing.Point(211, 30);
        txtCode3.MaxLength = 0;
        txtCode3.Name = "txtCode3";
        txtCode3.RightToLeft = System.Windows.Forms.RightToLeft.No;
        txtCode3.Size = new System.Drawing.Size(41, 20);
        txtCode3.TabIndex = 3;
        // 
        // txtCode1
        // 
        txtCode1.AcceptsReturn = true;
        txtCode1.BackColor = System.Drawing.SystemColors.Window;
        txtCode1.Cursor = System.Windows.Forms.Cursors.IBeam;
        txtCode1.ForeColor = System.Drawing.SystemColors.WindowText;
        txtCode1.Location = new System.Drawing.Point(91, 30);
        txtCode1.MaxLength = 0;
        txtCode1.Name = "txtCode1";
        txtCode1.RightToLeft = System.Windows.Forms.RightToLeft.No;
        txtCode1.Size = new System.Drawing.Size(41, 20);
        txtCode1.TabIndex = 1;
        // 
        // txtCode2
        // 
        txtCode2.AcceptsReturn = true;
        txtCode2.BackColor = System.Drawing.SystemColors.Window;
        txtCode2.Cursor = System.Windows.Forms.Cursors.IBeam;
        txtCode2.ForeColor = System.Drawing.SystemColors.WindowText;
        txtCode2.Location = new System.Drawing.Point(151, 30);
        txtCode2.MaxLength = 0;
        txtCode2.Name = "txtCode2";
        txtCode2.RightToLeft = System.Windows.Forms.RightToLeft.No;
        txtCode2.Size = new System.Drawing.Size(41, 20);
        txtCode2.TabIndex = 2;
        // 
        // txtCode0
        // 
        txtCode0.AcceptsReturn = true;
        txtCode0.BackColor = System.Drawing.SystemColors.Window;
        txtCode0.Cursor = System.Windows.Forms.Cursors.IBeam;
        txtCode0.ForeColor = System.Drawing.SystemColors.WindowText;
        txtCode0.Location = new System.Drawing.Point(31, 30);
        txtCode0.MaxLength = 0;
        txtCode0.Name = "txtCode0";
        txtCode0.RightToLeft = System.Windows.Forms.RightToLeft.No;
        txtCode0.Size = new System.Drawing.Size(41, 20);
        txtCode0.TabIndex = 0;
        // 
        // lblDash2
        // 
        lblDash2.BackColor = System.Drawing.SystemColors.Control;
        lblDash2.Cursor = System.Windows.Forms.Cursors.Default;
        lblDash2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        lblDash2.ForeColor = System.Drawing.SystemColors.ControlText;
        lblDash2.Location = new System.Drawing.Point(195, 30);
        lblDash2.Name = "lblDash2";
        lblDash2.RightToLeft = System.Windows.Forms.RightToLeft.No;
        lblDash2.Size = new System.Drawing.Size(13, 19);
        lblDash2.TabIndex = 9;
        lblDash2.Text = "-";
        lblDash2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // llblDash1
        // 
        llblDash1.BackColor = System.Drawing.SystemColors.Control;
        llblDash1.Cursor = System.Windows.Forms.Cursors.Default;
        llblDash1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        llblDash1.ForeColor = System.Drawing.SystemColors.ControlText;
        llblDash1.Location = new System.Drawing.Point(135, 30);
        llblDash1.Name = "llblDash1";
        llblDash1.RightToLeft = System.Windows.Forms.RightToLeft.No;
        llblDash1.Size = new System.Drawing.Size(13, 19);
        llblDash1.TabIndex = 8;
        llblDash1.Text = "-";
        llblDash1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // lblDash0
        // 
        lblDash0.BackColor = System.Drawing.SystemColors.Control;
        lblDash0.Cursor = System.Windows.Forms.Cursors.Default;
        lblDash0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        lblDash0.ForeColor = System.Drawing.SystemColors.ControlText;
        lblDash0.Location = new System.Drawing.Point(75, 30);
        lblDash0.Name = "lblDash0";
        lblDash0.RightToLeft = System.Windows.Forms.RightToLeft.No;
        lblDash0.Size = new System.Drawing.Size(13, 19);
        lblDash0.TabIndex = 7;
        lblDash0.Text = "-";
        lblDash0.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // cmdCancel
        // 
        cmdCancel.BackColor = System.Drawing.SystemColors.Control;
        cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
        cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
        cmdCancel.Location = new System.Drawing.Point(155, 300);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        cmdCancel.Size = new System.Drawing.Size(69, 25);
        cmdCancel.TabIndex = 6;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Visible = false;
        // 
        // cmdOK
        // 
        cmdOK.BackColor = System.Drawing.SystemColors.Control;
        cmdOK.Cursor = System.Windows.Forms.Cursors.Default;
        cmdOK.Enabled = false;
        cmdOK.ForeColor = System.Drawing.SystemColors.ControlText;
        cmdOK.Location = new System.Drawing.Point(75, 300);
        cmdOK.Name = "cmdOK";
        cmdOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
        cmdOK.Size = new System.Drawing.Size(69, 25);
        cmdOK.TabIndex = 4;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        // 
        // btnTrial
        // 
        btnTrial.BackColor = System.Drawing.SystemColors.Control;
        btnTrial.Cursor = System.Windows.Forms.Cursors.Default;
        btnTrial.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        btnTrial.ForeColor = System.Drawing.SystemColors.ControlText;
        btnTrial.Location = new System.Drawing.Point(155, 300);
        btnTrial.Name = "btnTrial";
        btnTrial.RightToLeft = System.Windows.Forms.RightToLeft.No;
        btnTrial.Size = new System.Drawing.Size(69, 25);
        btnTrial.TabIndex = 11;
        btnTrial.Text = "Use Trial";
        btnTrial.UseVisualStyleBackColor = true;
        btnTrial.Visible = false;
        // 
        // frmUnlock
        // 
        AcceptButton = cmdOK;
        AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        BackColor = System.Drawing.SystemColors.Control;
        CancelButton = cmdCancel;
        ClientSize = new System.Drawing.Size(305, 337);
        Controls.Add(btnTrial);
        Controls.Add(fraLogo);
        Controls.Add(Frame1);
        Controls.Add(cmdCancel);
        Controls.Add(cmdOK);
        Cursor = System.Windows.Forms.Cursors.Default;
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
        Location = new System.Drawing.Point(116, 376);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmUnlock";
        RightToLeft = System.Windows.Forms.RightToLeft.No;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "VRKitchen";
        fraLogo.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)imgLogo).EndInit();
        Frame1.ResumeLayout(false);
        Frame1.PerformLayout();
        ResumeLayout(false);
    }

    /// <summary>
    /// btnTrial occupies the same location as cmdCancel and starts hidden, so only one of the two
    /// buttons is visible at a time.
    /// </summary>
    [System.Runtime.CompilerServices.AccessedThroughProperty("btnTrial")]
    private System.Windows.Forms.Button _btnTrial;

    public virtual System.Windows.Forms.Button btnTrial
    {
        get
        {
            return _btnTrial;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            // Same detach-then-attach pattern as the other buttons, keeping btnTrial_Click bound
            // to the current button only.
            if (_btnTrial is not null)
            {
                _btnTrial.Click -= btnTrial_Click;
            }

            _btnTrial = value;
            if (_btnTrial is not null)
            {
                _btnTrial.Click += btnTrial_Click;
            }
        }
    }

    private void cmdCancel_Click(object Sender, EventArgs e)
    {
        // cmdCancel also carries DialogResult.Cancel, so a modal caller sees Cancel; OK and Trial
        // stay false on this path.
        Close();
    }

    private void cmdOK_Click(object Sender, EventArgs e)
    {
        string Code;
        // The boxes are joined with no separator in tab order, so four boxes of four characters
        // give the 16-character code.
        Code = txtCode0.Text + txtCode1.Text + txtCode2.Text + txtCode3.Text;
        // The result is stored before branching, so a rejected code leaves OK false and the dialog
        // stays open with no message shown.
        OK = modMain.licenseManager.EnableSoftware(Code);
        if (OK)
        {
            // Only a successful unlock is tracked and closes the form; a wrong code lets the user
            // edit the boxes and press OK again.
            modMain.deskmetrics.TrackEvent("Unlock", "{\"Correct Code\" : \"true\"}");
            Close();
        }
    }

    /// <summary>
    /// Public result flags that stay set after the form closes; OK is reset to false on each Load.
    /// </summary>
    public bool OK;
    /// <summary>
    /// Trial is only ever set to true, by btnTrial_Click, and is not reset on Load.
    /// </summary>
    public bool Trial;

    private void frmUnlock_Load(object Sender, EventArgs e)
    {
        // Restores the normal button state every time the form loads, hiding the trial button even
        // if a previous showing revealed it.
        cmdCancel.Visible = true;
        btnTrial.Visible = false;
        OK = false;
        // The title and version label both use modMain.VersionName, so they always show the same
        // version string.
        Text = My.MyProject.Application.Info.Title + " " + modMain.VersionName();
        lblVersion.Text = "Version " + modMain.VersionName();
        imgLogo.Image = modMain.LogoImage();
        string MachineCode = modMain.licenseManager.GetMachineCode();
        // Left-pads the machine code with zeros to eight characters, or keeps its last eight if
        // longer: "1A2B3" becomes "0001A2B3", and "ABCDEFGHIJ" becomes "CDEFGHIJ".
        MachineCode = Strings.Right("00000000" + MachineCode, 8);
        // Splits the padded code into two groups of four for display, so "0001A2B3" shows as "0001
        // - A2B3".
        lblSerial.Text = Strings.Left(MachineCode, 4) + " - " + Strings.Right(MachineCode, 4);
    }

    private void txtCode_TextChanged(object Sender, EventArgs e)
    {
        var CurrentTextBox = (System.Windows.Forms.TextBox)Sender;
        // Auto-advance fires once a box holds four characters, but focus only moves when the next
        // box is empty, so fixing a typo in an earlier box does not jump into text already typed.
        if (Strings.Len(CurrentTextBox.Text) >= 4)
        {
            System.Windows.Forms.TextBox NextTB = NextTextBox(CurrentTextBox);
            if (NextTB is not null)
            {
                if (Strings.Len(NextTB.Text) == 0)
                    NextTB.Focus();
            }
        }
        // The check counts the total across all four boxes rather than each box: 4+4+4+4 enables
        // OK, and deleting any character disables it again.
        cmdOK.Enabled = NumChars() == 16;
    }

    private void txtCode_KeyPress(object Sender, System.Windows.Forms.KeyPressEventArgs e)
    {
        int KeyAscii = Strings.Asc(e.KeyChar);
        var CurrentTextBox = (System.Windows.Forms.TextBox)Sender;
        // The key is uppercased first, so lowercase "a" to "f" pass the filter and are entered as
        // capitals.
        KeyAscii = Strings.Asc(Strings.UCase(Conversions.ToString(Strings.Chr(KeyAscii))));
        // Chr(8) is backspace; it must be in the allowed set or the filter would block deleting
        // characters.
        string AllowedChars = "0123456789ABCDEF" + Conversions.ToString(Strings.Chr(8));
        char argCharacterCompare = Strings.Chr(KeyAscii);
        // Anything outside the hex digits and backspace beeps and is swallowed by setting Handled,
        // so the box never receives it.
        if (Strings.InStr(AllowedChars, argCharacterCompare.ToString(), Constants.vbBinaryCompare) <= 0)
        {
            Interaction.Beep();
            e.Handled = true;
            return;
        }
        else if (KeyAscii == 8)
        {
            // backspace
            System.Windows.Forms.TextBox PrevTB;
            // Backspace in an empty box moves to the previous box; in a non-empty box it falls
            // through and deletes normally.
            if (Strings.Len(CurrentTextBox.Text) == 0)
            {
                PrevTB = PrevTextBox(CurrentTextBox);
                if (PrevTB is not null)
                {
                    PrevTB.Focus();
                    // SendWait delivers a backspace to the box that now has focus, which deletes
                    // its last character; if that box is also empty, this handler runs again for
                    // it and steps back once more.
                    System.Windows.Forms.SendKeys.SendWait("{BS}");
                }
            }
        }
        else if (Strings.Len(CurrentTextBox.Text) - CurrentTextBox.SelectionLength >= 4)
            e.Handled = true;
        // For a non-backspace key the unnumbered branch above blocks typing once the box holds
        // four characters, counting selected text as replaceable: "AB12" with two characters
        // selected gives 4-2=2, so the key is allowed. The uppercased character is written back
        // here so the box receives the capital.
        e.KeyChar = Strings.Chr(KeyAscii);
    }

    /// <summary>
    /// Fixed forward order txtCode0 to txtCode3, compared by reference; txtCode3 or any other box
    /// gets null, which stops auto-advance at the last box.
    /// </summary>
    private System.Windows.Forms.TextBox NextTextBox(System.Windows.Forms.TextBox CurrentTextBox)
    {
        if (ReferenceEquals(CurrentTextBox, txtCode0))
        {
            return txtCode1;
        }
        else if (ReferenceEquals(CurrentTextBox, txtCode1))
        {
            return txtCode2;
        }
        else if (ReferenceEquals(CurrentTextBox, txtCode2))
        {
            return txtCode3;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Mirror of NextTextBox: txtCode0 or any unknown box gets null, so backspace in the first
    /// empty box does nothing further.
    /// </summary>
    private System.Windows.Forms.TextBox PrevTextBox(System.Windows.Forms.TextBox CurrentTextBox)
    {
        if (ReferenceEquals(CurrentTextBox, txtCode1))
        {
            return txtCode0;
        }
        else if (ReferenceEquals(CurrentTextBox, txtCode2))
        {
            return txtCode1;
        }
        else if (ReferenceEquals(CurrentTextBox, txtCode3))
        {
            return txtCode2;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Strings.Len returns 0 for an empty or null string, so blank boxes simply add nothing to the
    /// total.
    /// </summary>
    private int NumChars()
    {
        // returns the total number of characters in the unlock code
        return Strings.Len(txtCode0.Text) + Strings.Len(txtCode1.Text) + Strings.Len(txtCode2.Text) + Strings.Len(txtCode3.Text);
    }

    private void Label2_DoubleClick(object sender, EventArgs e)
    {
        // Both Ctrl and Alt must be held during the double-click; the single & evaluates both
        // keyboard states.
        if (My.MyProject.Computer.Keyboard.AltKeyDown & My.MyProject.Computer.Keyboard.CtrlKeyDown)
        {
            // Hiding cmdCancel also disables Escape as a way out, since the CancelButton is no
            // longer visible; btnTrial takes its place at the same position.
            cmdCancel.Visible = false;
            btnTrial.Visible = true;
        }
    }

    private void btnTrial_Click(object sender, EventArgs e)
    {
        // Trial is set before the tracking call and Close, so it is already true whenever the form
        // finishes closing through this button.
        Trial = true;
        modMain.deskmetrics.TrackEvent("Unlock", "{\"Use Trial\" : \"true\", \"Manual\" : \"true\"}");
        Close();
    }
}
