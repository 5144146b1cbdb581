/*
 * Shows a fixed-size notice dialog whose caption, text, button labels and button behaviour depend
 * on the constructor used. The msgtype constructor handles four kinds, and the string constructor
 * sets mtVersion. cmdOK_Click and cmdHelp_Click both switch on mType. Some kinds write the check
 * box result back to modMain.Def. Help topics are opened from modMain.Def.HelpFile. The two
 * colour-depth kinds can launch the display control panel and then end the application. Paint
 * draws the standard information icon in the top-left corner.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace LORDETRA
{
	[DesignerGenerated]
	internal class frmMessage : Form
	{
		public enum msgtype
		{
			mtOpenGL = 1,
			mtGraphics = 2,
			mt16Bit = 3,
			mt8bit = 4,
			mtVersion = 5
		}

		private IContainer components;

		[AccessedThroughProperty("chkShow")]
		private CheckBox _chkShow;

		[AccessedThroughProperty("cmdHelp")]
		private Button _cmdHelp;

		[AccessedThroughProperty("cmdOK")]
		private Button _cmdOK;

		[AccessedThroughProperty("lblMessage")]
		private Label _lblMessage;

		/// <summary>
		/// Selects the behaviour of both button handlers and is set once in a constructor.
		/// </summary>
		private msgtype mType;

		[System.Diagnostics.DebuggerNonUserCode]
		public frmMessage()
		{
			Paint += new PaintEventHandler(frmMessage_Paint);
			InitializeComponent();
		}

		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
				components.Dispose();
			base.Dispose(Disposing);
		}

		public virtual CheckBox chkShow
		{
			get
			{
				return _chkShow;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_chkShow = value;
			}
		}

		public virtual Button cmdHelp
		{
			get
			{
				return _cmdHelp;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_cmdHelp != null)
				{
					_cmdHelp.Click -= new EventHandler(cmdHelp_Click);
				}
				_cmdHelp = value;
				if (_cmdHelp != null)
				{
					_cmdHelp.Click += new EventHandler(cmdHelp_Click);
				}
			}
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

		public virtual Label lblMessage
		{
			get
			{
				return _lblMessage;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblMessage = value;
			}
		}

		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
            chkShow = new CheckBox();
            cmdHelp = new Button();
            cmdOK = new Button();
            lblMessage = new Label();
            SuspendLayout();
            chkShow.AutoSize = true;
            chkShow.BackColor = SystemColors.Control;
            chkShow.Cursor = Cursors.Default;
            chkShow.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkShow.ForeColor = SystemColors.ControlText;
            var location = new Point(15, 105);
            chkShow.Location = location;
            chkShow.Name = "chkShow";
            chkShow.RightToLeft = RightToLeft.No;
            var size = new Size(172, 17);
            chkShow.Size = size;
            chkShow.TabIndex = 3;
            chkShow.Text = "Don't show this message again";
            chkShow.UseVisualStyleBackColor = false;
            cmdHelp.BackColor = SystemColors.Control;
            cmdHelp.Cursor = Cursors.Default;
            cmdHelp.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmdHelp.ForeColor = SystemColors.ControlText;
            location = new Point(297, 100);
            cmdHelp.Location = location;
            cmdHelp.Name = "cmdHelp";
            cmdHelp.RightToLeft = RightToLeft.Yes;
            size = new Size(81, 25);
            cmdHelp.Size = size;
            cmdHelp.TabIndex = 2;
            cmdHelp.Text = "&Help";
            cmdHelp.UseVisualStyleBackColor = true;
            cmdOK.BackColor = SystemColors.Control;
            cmdOK.Cursor = Cursors.Default;
            cmdOK.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmdOK.ForeColor = SystemColors.ControlText;
            location = new Point(210, 100);
            cmdOK.Location = location;
            cmdOK.Name = "cmdOK";
            cmdOK.RightToLeft = RightToLeft.Yes;
            size = new Size(81, 25);
            cmdOK.Size = size;
            cmdOK.TabIndex = 0;
            cmdOK.Text = "OK";
            cmdOK.UseVisualStyleBackColor = true;
            lblMessage.BackColor = SystemColors.Control;
            lblMessage.Cursor = Cursors.Default;
            lblMessage.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblMessage.ForeColor = SystemColors.ControlText;
            location = new Point(55, 12);
            lblMessage.Location = location;
            lblMessage.Name = "lblMessage";
            lblMessage.RightToLeft = RightToLeft.No;
            size = new Size(323, 80);
            lblMessage.Size = size;
            lblMessage.TabIndex = 1;
            lblMessage.Text = "lblMessage";
            AcceptButton = cmdOK;
            var sizef = new SizeF(6f, 13f);
            AutoScaleDimensions = sizef;
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            size = new Size(390, 134);
            ClientSize = size;
            Controls.Add(chkShow);
            Controls.Add(cmdHelp);
            Controls.Add(cmdOK);
            Controls.Add(lblMessage);
            Cursor = Cursors.Default;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            location = new Point(314, 186);
            Location = location;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmMessage";
            RightToLeft = RightToLeft.No;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "3D Acceleration";
            ResumeLayout(false);
            PerformLayout();
        }

		public frmMessage(msgtype iType)
		{
			// The constructors do not chain to one another, so each one wires Paint and calls
			// InitializeComponent itself before changing the designer defaults.
			Paint += new PaintEventHandler(frmMessage_Paint);
			InitializeComponent();
			mType = iType;
			switch (mType)
			{
			case msgtype.mtOpenGL:
				Text = "Hardware Acceleration";
				lblMessage.Text = "You may be able to speed up 3D walk-through by enabling Hardware Acceleration on the OpenGL tab.\r\n\r\nPress Help for more information.";
				// Overrides the designer's CenterScreen so that this kind centres over its owning
				// form.
				StartPosition = FormStartPosition.CenterParent;
				break;
			case msgtype.mtGraphics:
				Text = "Hardware Acceleration";
				lblMessage.Text = "With some graphics cards, using this option may cause the 3-D view to become corrupted. If this happens you should switch back to Software Mode.\r\n\r\nPress Help for more information.";
				StartPosition = FormStartPosition.CenterParent;
				chkShow.Visible = false;
				break;
			case msgtype.mt16Bit:
				Text = "Display Properties";
				cmdOK.Text = "Display";
				cmdHelp.Text = "Ignore";
				// In the colour-depth kinds the Help button is relabelled Ignore and becomes the
				// Escape button, so pressing Escape runs cmdHelp_Click.
				CancelButton = cmdHelp;
				lblMessage.Text = "The Colour Depth of your display is currently set to 16 bit. Better results can be achieved with 24 or 32 bit Colour.\r\n\r\nPress Display to review this setting.";
				break;
			case msgtype.mt8bit:
				Text = "Display Properties";
				cmdOK.Text = "Display";
				cmdHelp.Text = "Ignore";
				CancelButton = cmdHelp;
				chkShow.Visible = false;
				lblMessage.Text = "VR requires at least 16 bit Colour Depth to operate correctly. Best results are achieved with 24 or 32 bit colour.\r\n\r\nPress Display to review this setting.";
				break;
			}
		}

		public frmMessage(string FileVersion)
		{
			Paint += new PaintEventHandler(frmMessage_Paint);
			InitializeComponent();
			mType = msgtype.mtVersion;
			Text = "Unit List Conversion";
            chkShow.Visible = false;
			// Builds "major.minor" from the running assembly's version; for example, version
			// 2.1.x.x gives "2.1".
			string str = My.MyProject.Application.Info.Version.Major.ToString() + "." + My.MyProject.Application.Info.Version.Minor.ToString();
			lblMessage.Text = "A old customized unit list format was detected. This has been converted to Version " + str + " format.\r\nAdditional units are now available, but will need to be added manually if they are required.\r\n\r\nPress Help for more information.";
        }

		private void cmdHelp_Click(object eventSender, EventArgs eventArgs)
		{
			switch (mType)
			{
			case msgtype.mtOpenGL:
			case msgtype.mtGraphics:
                // Opens the help topic but leaves the dialog open, and the check box is not read.
                Help.ShowHelp(this, modMain.Def.HelpFile, HelpNavigator.TopicId, "10");
                break;
			case msgtype.mt16Bit:
				// Stores the inverse of the check box, so ticking "Don't show" sets Show16BitMsg
				// to false.
				modMain.Def.Show16BitMsg = !chkShow.Checked;
				Close();
				break;
			case msgtype.mt8bit:
				Close();
				break;
			case msgtype.mtVersion:
				Help.ShowHelp(this, modMain.Def.HelpFile, HelpNavigator.TopicId, "7");
				break;
			}
		}

		private void cmdOK_Click(object eventSender, EventArgs eventArgs)
		{
			switch (mType)
			{
			case msgtype.mtOpenGL:
				// Stores the inverse of the check box, as cmdHelp_Click does for the 16-bit kind.
				modMain.Def.Show3DMsg = !chkShow.Checked;
				Close();
				return;
			case msgtype.mtGraphics:
			case msgtype.mtVersion:
				Close();
				return;
			case msgtype.mt16Bit:
				// Both colour-depth kinds break out of the switch and fall into the code below,
				// while the other kinds return.
				break;
			case msgtype.mt8bit:
				break;
			}
			// Starts the desk.cpl applet through rundll32, then ends the whole application instead
			// of only closing this dialog.
			Interaction.Shell("rundll32.exe shell32.dll,Control_RunDLL desk.cpl,,3", AppWinStyle.MinimizedFocus);
			ProjectData.EndApp();
		}

		private void frmMessage_Paint(object sender, PaintEventArgs e)
		{
            // Each repaint creates a 32×32 icon bitmap and draws it at (12,12), to the left of
            // lblMessage, which starts at x=55.
            Icon icon = new Icon(SystemIcons.Information, 32, 32);
            Bitmap bitmap = icon.ToBitmap();
			var graphics = e.Graphics;
            var image = bitmap;
			var point = new Point(12, 12);
            graphics.DrawImage(image, point);
        }
    }
}
