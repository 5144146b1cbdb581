/*
 * Exports the schedule passed to Init as a CSV file or an EQ file, or uploads it with login
 * details. The constructor loads a saved username and a protected password from the
 * per-application settings store. Checking a radio button calls UpdateInterface, which shows the
 * login group only for upload and moves the buttons and resizes the form beneath the group in use.
 * cmdOK_Click acts on the selected radio button and needs Init to have set mSchedule first. The
 * dialog closes unless an export or upload throws.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace LORDETRA
{
	internal partial class frmExportSchedule : System.Windows.Forms.Form
	{
		// Methods
		public frmExportSchedule(CDefaults defaults) 
        : base()
		{
			// The Load handler checks radFile, which starts unchecked, so its CheckedChanged runs
			// UpdateInterface and sets the first layout.
			this.Load += new EventHandler( this.frmExportSchedule_Load );
			this.mDefaults = defaults;
			this.InitializeComponent();
            try
            {
                // If reading the settings fails, both boxes stay empty. The stored password goes
                // through UnprotectSetting before it is shown.
                this.txtUsername.Text = Interaction.GetSetting(LORDETRA.My.MyProject.Application.Info.Title, "KBBConnect", "Username", "");
                this.txtPassword.Text = UnprotectSetting(Interaction.GetSetting(LORDETRA.My.MyProject.Application.Info.Title, "KBBConnect", "Password", ""));
            }
            catch (Exception exception1)
            {
                // Errors are swallowed so that an unreadable settings store does not stop the
                // dialog from opening.
                ProjectData.SetProjectError(exception1);
                ProjectData.ClearProjectError();
            }
            
            // Remember is ticked when either field has text, so clearing only one field still
            // keeps the setting on.
            if ((Operators.CompareString(this.txtUsername.Text, "", false) != 0) | (Operators.CompareString(this.txtPassword.Text, "", false) != 0))
            {
                this.chkRemember.Checked = true;
            }
		}

		public void Init(CSchedule schedule)
		{
			this.mSchedule = schedule;
		}

		private void frmExportSchedule_Load(object Sender, EventArgs e)
		{
			this.radFile.Checked = true;
		}

		private void cmdOK_Click(object Sender, EventArgs e)
		{
			// flag1 decides whether the dialog closes. Only a caught exception clears it, so
			// cancelling the save dialog still closes the form.
			bool flag1 = true;
			// When IsFull returns false, no branch runs and the dialog closes without exporting
			// anything.
			if (modMain.IsFull())
			{
				if (this.radFile.Checked)
				{
					string text1 = this.GetOutputFile();
					// CompareString treats null as an empty string, so a cancelled dialog or an
					// empty name skips the export.
					if (Operators.CompareString(text1, null, false) != 0)
					{
						try
						{
							Cursor.Current = Cursors.WaitCursor;
							CScheduleCSV csvfile1 = new CScheduleCSV(this.mSchedule);
							csvfile1.FileName = text1;
							csvfile1.SplitQuantity = this.chkSplit.Checked;
							csvfile1.Export();
							// The cursor is reset before the message box so that it does not stay
							// busy while the message is shown.
							Cursor.Current = Cursors.Default;
							MessageBox.Show("The schedule has been exported to CSV at:\r\n\r\n" + text1, "Schedule Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						catch (Exception exception1)
						{
							ProjectData.SetProjectError(exception1);
							Exception exception3 = exception1;
							flag1 = false;
							Cursor.Current = Cursors.Default;
							MessageBox.Show("There was a problem in exporting the schedule:\r\n\r\n" + exception3.Message, "Schedule Export", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							ProjectData.ClearProjectError();
						}
					}
				}
                else if (this.radEasyQuote.Checked) {
                    // This follows the same steps as the CSV branch and uses the same dialog and
                    // CSV filter, but writes through CScheduleEasyQuote.
                    string textEasyQuote = this.GetOutputFile();
                    if (Operators.CompareString(textEasyQuote, null, false) != 0) {
                        try {
                            Cursor.Current = Cursors.WaitCursor;
                            CScheduleEasyQuote csvfile1 = new CScheduleEasyQuote(this.mSchedule);
                            csvfile1.FileName = textEasyQuote;
                            csvfile1.SplitQuantity = this.chkSplit.Checked;
                            csvfile1.Export();
                            Cursor.Current = Cursors.Default;
                            MessageBox.Show("The schedule has bee exported to EQ at:\r\n\r\n" + textEasyQuote, "Schedule Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        catch (Exception exception1) {
                            ProjectData.SetProjectError(exception1);
                            Exception exception4 = exception1;
                            flag1 = false;
                            Cursor.Current = Cursors.Default;
                            MessageBox.Show("There was a problem in exporting the schedule:\r\n\r\n" + exception4.Message, "Schedule Export", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            ProjectData.ClearProjectError();
                        }
                    }
                }
                else if (this.radUpload.Checked)
                {
                    try
                    {
                        // Credentials are saved or deleted before the upload runs, so they are
                        // kept even if the upload then fails. Any error here is ignored so that
                        // the upload still goes ahead.
                        if (this.chkRemember.Checked)
                        {
                            Interaction.SaveSetting(LORDETRA.My.MyProject.Application.Info.Title, "KBBConnect", "Username", this.txtUsername.Text);
                            Interaction.SaveSetting(LORDETRA.My.MyProject.Application.Info.Title, "KBBConnect", "Password", ProtectSetting(this.txtPassword.Text));
                        }
                        else
                        {
                            Interaction.DeleteSetting(LORDETRA.My.MyProject.Application.Info.Title, "KBBConnect", "Username");
                            Interaction.DeleteSetting(LORDETRA.My.MyProject.Application.Info.Title, "KBBConnect", "Password");
                        }
                    }
                    catch (Exception exception2)
                    {
                        ProjectData.SetProjectError(exception2);
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        CScheduleUpload upload1 = new CScheduleUpload(this.mSchedule);
                        upload1.Username = this.txtUsername.Text;
                        upload1.Password = this.txtPassword.Text;
                        upload1.Export();
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show("The design has been successfully uploaded to KBB Connect. You are now being redirected to the KBB Connect website...", "Schedule Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // The redirect runs only after Export returns without throwing and the
                        // user has closed the message box.
                        upload1.RedirectToWebsite();
                    }
                    catch (Exception exception3)
                    {
                        ProjectData.SetProjectError(exception3);
                        Exception exception5 = exception3;
                        flag1 = false;
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show("There was a problem in uploading the schedule:\r\n\r\n" + exception5.Message, "Schedule Export", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        ProjectData.ClearProjectError();
                    }
                }
			}
			if (flag1)
			{
				this.Close();
			}
		}

		private void radFile_CheckChanged(object Sender, EventArgs e)
		{
			this.UpdateInterface();
		}

		private void radUpload_CheckChanged(object Sender, EventArgs e)
		{
			this.UpdateInterface();
		}

        private void radEasyQuote_CheckChanged(object Sender, EventArgs e) {
            this.UpdateInterface();
        }

        /// <summary>
        /// Encrypts with DPAPI in current-user scope, so only the same Windows user can unprotect
        /// the result. For example, "abc" becomes 3 UTF-8 bytes, then an encrypted blob, then
        /// Base64 text. Null or empty input is returned unchanged.
        /// </summary>
        private static string ProtectSetting(string value) {
            if (string.IsNullOrEmpty(value)) {
                return value;
            }
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Reverses ProtectSetting. A value that is not Base64 (FormatException) or cannot be
        /// decrypted (CryptographicException) is returned as it is, so a plain-text value still
        /// loads.
        /// </summary>
        private static string UnprotectSetting(string stored) {
            if (string.IsNullOrEmpty(stored)) {
                return stored;
            }
            try {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException) {
                return stored;
            }
            catch (CryptographicException) {
                return stored;
            }
        }

        /// <summary>
        /// Opens in StorePath\Designs and adds that folder as a custom place. Returns the chosen
        /// path, or null when the user cancels.
        /// </summary>
        private string GetOutputFile() {
            string text1 = (mDefaults.StorePath + @"\Designs");
            SaveFileDialog dialog1 = new SaveFileDialog();
            dialog1.Title = "Export Schedule";
            dialog1.Filter = "CSV Files (*.csv)|*.csv|All Files (*.*)|*.*";
            dialog1.FilterIndex = 1;
            dialog1.InitialDirectory = text1;
            dialog1.CustomPlaces.Add(text1);
            if (dialog1.ShowDialog() == DialogResult.OK) {
                return dialog1.FileName;
            }
            return null;
        }

		private void UpdateInterface()
		{
			// grpLocation is the fallback anchor when no radio button is checked.
			Control control1 = this.grpLocation;
			this.grpLogin.Visible = this.radUpload.Checked;
			if (this.radFile.Checked | this.radEasyQuote.Checked)
			{
				control1 = this.grpOptions;
			}
			else if (this.radUpload.Checked)
			{
				control1 = this.grpLogin;
			}
			// Both buttons sit 12 pixels below the anchor group. For example, grpOptions ends at
			// 131 + 48 = 179, so the buttons move to 191.
			this.cmdOK.Top = (control1.Bottom + 12);
			this.cmdCancel.Top = (control1.Bottom + 12);
			// The height covers the caption bar, the content and 16 pixels of margin. With the
			// buttons at 191 the bottom is 214, so the height becomes the caption height plus 230.
			base.Height = (SystemInformation.CaptionHeight + this.cmdOK.Bottom + 16);
		}


		// Fields
		protected CDefaults mDefaults;
		/// <summary>
		/// mSchedule is set only by Init. Every export path passes it to the exporter's
		/// constructor.
		/// </summary>
		protected CSchedule mSchedule;
	}
}
