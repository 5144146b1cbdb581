namespace LORDETRA
{
	partial class frmExportSchedule
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.radEasyQuote = new System.Windows.Forms.RadioButton();
            this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblUsername = new System.Windows.Forms.Label();
			this.txtUsername = new System.Windows.Forms.TextBox();
			this.grpLogin = new System.Windows.Forms.GroupBox();
			this.grpLocation = new System.Windows.Forms.GroupBox();
			this.radFile = new System.Windows.Forms.RadioButton();
			this.radUpload = new System.Windows.Forms.RadioButton();
			this.grpOptions = new System.Windows.Forms.GroupBox();
			this.chkSplit = new System.Windows.Forms.CheckBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.chkRemember = new System.Windows.Forms.CheckBox();
			this.grpLogin.SuspendLayout();
			this.grpLocation.SuspendLayout();
			this.grpOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// radEasyQuote
			// 
			this.radEasyQuote.Location = new System.Drawing.Point(12, 49);
			this.radEasyQuote.Name = "radEasyQuote";
			this.radEasyQuote.Size = new System.Drawing.Size(221, 24);
			this.radEasyQuote.TabIndex = 3;
			this.radEasyQuote.TabStop = true;
			this.radEasyQuote.Text = "Export to EQ";
			this.radEasyQuote.UseVisualStyleBackColor = true;
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new System.Drawing.Point(12, 49);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(56, 13);
			this.lblPassword.TabIndex = 23;
			this.lblPassword.Text = "Password:";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(95, 46);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new System.Drawing.Size(138, 20);
			this.txtPassword.TabIndex = 24;
			this.txtPassword.UseSystemPasswordChar = true;
			// 
			// lblUsername
			// 
			this.lblUsername.AutoSize = true;
			this.lblUsername.Location = new System.Drawing.Point(12, 23);
			this.lblUsername.Name = "lblUsername";
			this.lblUsername.Size = new System.Drawing.Size(58, 13);
			this.lblUsername.TabIndex = 21;
			this.lblUsername.Text = "Username:";
			// 
			// txtUsername
			// 
			this.txtUsername.Location = new System.Drawing.Point(95, 20);
			this.txtUsername.Name = "txtUsername";
			this.txtUsername.Size = new System.Drawing.Size(138, 20);
			this.txtUsername.TabIndex = 22;
			// 
			// grpLogin
			// 
			this.grpLogin.Controls.Add(this.chkRemember);
			this.grpLogin.Controls.Add(this.lblPassword);
			this.grpLogin.Controls.Add(this.txtPassword);
			this.grpLogin.Controls.Add(this.lblUsername);
			this.grpLogin.Controls.Add(this.txtUsername);
			this.grpLogin.Location = new System.Drawing.Point(12, 189);
			this.grpLogin.Name = "grpLogin";
			this.grpLogin.Size = new System.Drawing.Size(243, 96);
			this.grpLogin.TabIndex = 104;
			this.grpLogin.TabStop = false;
			this.grpLogin.Text = "Login details";
			// 
			// grpLocation
			// 
			this.grpLocation.Controls.Add(this.radFile);
			this.grpLocation.Controls.Add(this.radEasyQuote);
			this.grpLocation.Controls.Add(this.radUpload);
			this.grpLocation.Location = new System.Drawing.Point(12, 12);
			this.grpLocation.Name = "grpLocation";
			this.grpLocation.Size = new System.Drawing.Size(243, 109);
			this.grpLocation.TabIndex = 102;
			this.grpLocation.TabStop = false;
			this.grpLocation.Text = "Export location";
			// 
			// radFile
			// 
			this.radFile.Location = new System.Drawing.Point(12, 19);
			this.radFile.Name = "radFile";
			this.radFile.Size = new System.Drawing.Size(221, 24);
			this.radFile.TabIndex = 2;
			this.radFile.TabStop = true;
			this.radFile.Text = "Export as CSV file";
			this.radFile.UseVisualStyleBackColor = true;
			// 
			// radUpload
			// 
			this.radUpload.Location = new System.Drawing.Point(12, 79);
			this.radUpload.Name = "radUpload";
			this.radUpload.Size = new System.Drawing.Size(221, 24);
			this.radUpload.TabIndex = 4;
			this.radUpload.TabStop = true;
			this.radUpload.Text = "Upload to KBB Connect";
			this.radUpload.UseVisualStyleBackColor = true;
			// 
			// grpOptions
			// 
			this.grpOptions.Controls.Add(this.chkSplit);
			this.grpOptions.Location = new System.Drawing.Point(12, 131);
			this.grpOptions.Name = "grpOptions";
			this.grpOptions.Size = new System.Drawing.Size(243, 48);
			this.grpOptions.TabIndex = 103;
			this.grpOptions.TabStop = false;
			this.grpOptions.Text = "Export options";
			// 
			// chkSplit
			// 
			this.chkSplit.Location = new System.Drawing.Point(12, 19);
			this.chkSplit.Name = "chkSplit";
			this.chkSplit.Size = new System.Drawing.Size(221, 24);
			this.chkSplit.TabIndex = 11;
			this.chkSplit.Text = "Split quantities onto individual entries";
			this.chkSplit.UseVisualStyleBackColor = true;
			// 
			// cmdOK
			// 
			this.cmdOK.Location = new System.Drawing.Point(100, 233);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.TabIndex = 105;
			this.cmdOK.Text = "OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(181, 233);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 106;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			// 
			// chkRemember
			// 
			this.chkRemember.AutoSize = true;
			this.chkRemember.Location = new System.Drawing.Point(12, 72);
			this.chkRemember.Name = "chkRemember";
			this.chkRemember.Size = new System.Drawing.Size(118, 17);
			this.chkRemember.TabIndex = 25;
			this.chkRemember.Text = "Remember Details?";
			this.chkRemember.UseVisualStyleBackColor = true;
			// 
			// frmExportSchedule
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(268, 264);
			this.Controls.Add(this.grpLocation);
			this.Controls.Add(this.grpOptions);
			this.Controls.Add(this.grpLogin);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.cmdCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.Name = "frmExportSchedule";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export Schedule";
			this.grpLogin.ResumeLayout( false );
			this.grpLocation.ResumeLayout( false );
			this.grpOptions.ResumeLayout( false );
			this.ResumeLayout( false );

		}

		#endregion

		private System.Windows.Forms.CheckBox _chkRemember;
		private System.Windows.Forms.CheckBox chkRemember
		{
			get
			{
				return _chkRemember;
			}
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			set
			{
				_chkRemember = value;
			}
		}
		private System.Windows.Forms.Button _cmdCancel;
		private System.Windows.Forms.Button cmdCancel
		{
			get
			{
				return _cmdCancel;
			}
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			set
			{
				_cmdCancel = value;
			}
		}
		private System.Windows.Forms.GroupBox _grpLocation;
		private System.Windows.Forms.GroupBox grpLocation
		{
			get
			{
				return _grpLocation;
			}
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			set
			{
				_grpLocation = value;
			}
		}
		private System.Windows.Forms.GroupBox _grpLogin;
		private System.Windows.Forms.GroupBox grpLogin
		{
			get
			{
				return _grpLogin;
			}
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			set
			{
				_grpLogin = value;
			}
		}
		private System.Windows.Forms.RadioButton _radUpload;
		private System.Windows.Forms.RadioButton radUpload
		{
			get
			{
				return _radUpload;
			}
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			set
			{
				if ( _radUpload != null )
				{
					_radUpload.CheckedChanged -= radUpload_CheckChanged;
				}

				_radUpload = value;
				if ( _radUpload != null )
				{
					_radUpload.CheckedChanged += radUpload_CheckChanged;
				}
			}
		}
		
        private System.Windows.Forms.RadioButton _radEasyQuote;
        private System.Windows.Forms.RadioButton radEasyQuote
        {
            get
            {
                return _radEasyQuote;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_radEasyQuote != null) {
                    _radEasyQuote.CheckedChanged -= radEasyQuote_CheckChanged;
                }

                _radEasyQuote = value;
                if (_radEasyQuote != null) {
                    _radEasyQuote.CheckedChanged += radEasyQuote_CheckChanged;
                }
            }
        }
        private System.Windows.Forms.Button _cmdOK;
		private System.Windows.Forms.Button cmdOK
		{
			get
			{
				return _cmdOK;
			}
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			set
			{
				if ( _cmdOK != null )
				{
					_cmdOK.Click -= cmdOK_Click;
				}

				_cmdOK = value;
				if ( _cmdOK != null )
				{
					_cmdOK.Click += cmdOK_Click;
				}
			}
		}
		private System.Windows.Forms.RadioButton _radFile;
		private System.Windows.Forms.RadioButton radFile
		{
			get
			{
				return _radFile;
			}
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			set
			{
				if ( _radFile != null )
				{
					_radFile.CheckedChanged -= radFile_CheckChanged;
				}

				_radFile = value;
				if ( _radFile != null )
				{
					_radFile.CheckedChanged += radFile_CheckChanged;
				}
			}
		}
		private System.Windows.Forms.TextBox _txtUsername;
		private System.Windows.Forms.TextBox txtUsername
		{
			get
			{
				return _txtUsername;
			}
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			set
			{
				_txtUsername = value;
			}
		}
		private System.Windows.Forms.CheckBox _chkSplit;
		private System.Windows.Forms.CheckBox chkSplit
		{
			get
			{
				return _chkSplit;
			}
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			set
			{
				_chkSplit = value;
			}
		}
		private System.Windows.Forms.GroupBox _grpOptions;
		private System.Windows.Forms.GroupBox grpOptions
		{
			get
			{
				return _grpOptions;
			}
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			set
			{
				_grpOptions = value;
			}
		}
		private System.Windows.Forms.Label _lblUsername;
		private System.Windows.Forms.Label lblUsername
		{
			get
			{
				return _lblUsername;
			}
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			set
			{
				_lblUsername = value;
			}
		}
		private System.Windows.Forms.TextBox _txtPassword;
		private System.Windows.Forms.TextBox txtPassword
		{
			get
			{
				return _txtPassword;
			}
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			set
			{
				_txtPassword = value;
			}
		}
        private System.Windows.Forms.Label _lblPassword;
        private System.Windows.Forms.Label lblPassword
        {
            get
            {
                return _lblPassword;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblPassword = value;
            }
        }
    }
}
