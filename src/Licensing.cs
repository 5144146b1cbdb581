/*
 * Ties a license code to this machine's C: volume serial number, checks it locally through
 * Code.Decode, and keeps it valid through a daily online check, storing the accepted code in
 * Settings.dat under the all-users application data folder. EnableSoftware is the entry point.
 * UnlockCodeOK decodes the code against the machine, version, product id and a date, SetFeatures
 * turns the decoded number into feature flags, SetValues may store the code, and StartLicensing
 * starts one background thread. That thread calls OnlineCheck every 24 hours. A revoking reply
 * disables the software through DisableSoftware and Invalid, and a normal reply re-stores features
 * and expiry through EnableSoftware. When the service can't be reached, CheckExpiration falls back
 * to the stored expiry date. The Settings.dat layout written by SetValues must match what
 * CheckExpiration reads back.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.IO;
using System.Net;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LORDETRA.My;
using static LORDETRA.modFunctions;
using static LORDETRA.modMain;

namespace LORDETRA
{
    partial class Licensing
    {
        /// <summary>
        /// Features number last passed to SetFeatures; OnlineCheck compares the server's features
        /// against it to spot a license change.
        /// </summary>
        private int currentF;

        /// <summary>
        /// Win32 volume query; DriveSerialNumber uses only the serial number output, and the string
        /// buffers are marshalled by reference as VB-style strings.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetVolumeInformationA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int GetVolumeInformation(
            [MarshalAs(UnmanagedType.VBByRefStr)]
            ref string lpRootPathName,
            [MarshalAs(UnmanagedType.VBByRefStr)]
            ref string lpVolumeNameBuffer,
            int nVolumeNameSize,
            ref int lpVolumeSerialNumber,
            ref int lpMaximumComponentLength,
            ref int lpFileSystemFlags,
            [MarshalAs(UnmanagedType.VBByRefStr)]
            ref string lpFileSystemNameBuffer,
            int nFileSystemNameSize);
        private const int MAX_PATH = 260;

        /// <summary>
        /// Starts with no features, no warning shown and no background thread, so the first
        /// StartLicensing call creates the thread.
        /// </summary>
        public Licensing()
        {
            currentF = 0;
            warned = false;
            LiveLicense = false;
            thread = null;
        }

        /// <summary>
        /// Hex of the C: volume serial without padding: serial 0x1A2B gives "1A2B", while
        /// UnlockCodeOK uses the padded "00001A2B". A negative serial gives eight hex digits.
        /// </summary>
        public string GetMachineCode()
        {
            return Conversion.Hex(DriveSerialNumber(@"c:\"));
        }

        /// <summary>
        /// Stores a sixteen-zero code with R of 0; CheckExpiration returns early when R is 0, so
        /// this file enforces no expiry date.
        /// </summary>
        public void ResetLicense()
        {
            SetValues("0000000000000000", 0);
        }

        /// <summary>
        /// Rebuilds the date as zero-padded yyyymmdd and puts the features in front as two digits.
        /// For example, features 3 become "03" followed by the eight date digits, parsed into one
        /// integer and handed to licenseManager with store set to true, so it is written to
        /// Settings.dat.
        /// </summary>
        public bool EnableSoftware(string code, int features, string dateStr)
        {
            DateTime expiration = DateFromString(dateStr);
            var requiredDate = PadString(expiration.Year.ToString(), 4) + PadString(expiration.Month.ToString(), 2) + PadString(expiration.Day.ToString(), 2);
            var requestCode = PadString(features.ToString(), 2) + requiredDate;
            int decodedDate = int.Parse(requestCode);
            return licenseManager.EnableSoftware(code, decodedDate, true);
        }

        /// <summary>
        /// Checks the code against today's date with no features prefix and stores nothing; the
        /// date only feeds Code.Decode.
        /// </summary>
        public bool EnableSoftware(string code)
        {
            string str = DateAndTime.Now.Year.ToString("D4") + DateAndTime.Now.Month.ToString("D2") + DateAndTime.Now.Day.ToString("D2");
            return EnableSoftware(code, int.Parse(str), false);
        }

        public bool EnableSoftware(string code, int R, bool store)
        {
            // R is the features followed by the date yyyymmdd, as CheckExpiration reads it back;
            // the code is checked against the date alone.
            if (!UnlockCodeOK(code, R % 100000000))
                return false;
            // Storing happens only after the code decodes, so a rejected code leaves Settings.dat
            // as it was. The enabled features come from the decoded code, not from the prefix of
            // R.
            if (store)
                SetValues(code, R);
            StartLicensing(code);
            return true;
        }

        public void DisableSoftware(bool quiet = false)
        {
            // An empty code makes SetValues delete Settings.dat without writing a new one; written
            // is false only if that deletion throws.
            bool written = SetValues("", 0);
            int drive = DriveSerialNumber(@"c:\");
            if (!quiet)
            {
                if (written)
                    Interaction.MsgBox("Software Disabled.", MsgBoxStyle.Information);
                else
                    Interaction.MsgBox("Access Denied", MsgBoxStyle.Critical);
            }
        }

        /// <summary>
        /// Shows the unlock form modally. OK is tested before Trial, so a form reporting both gives
        /// FULL, and the form is disposed on every path.
        /// </summary>
        private Licensing.LicenseResult TelephoneActivation()
        {
            frmUnlock unlock = new frmUnlock();
            try
            {
                unlock.ShowDialog();
                if (unlock.OK)
                {
                    return Licensing.LicenseResult.FULL;
                }
                if (unlock.Trial)
                {
                    return Licensing.LicenseResult.TRIAL;
                }
                return Licensing.LicenseResult.INVALID;
            }
            finally
            {
                if (unlock != null)
                {
                    unlock.Dispose();
                }
            }
        }

        /// <summary>
        /// Accepts "c", "c:" or "c:\" and turns each into the root form the API expects. The API's
        /// return value is ignored, so the serial stays 0 if the call fails.
        /// </summary>
        private int DriveSerialNumber(string Drive)
        {
            string lpRootPathName = Drive;
            if (lpRootPathName.Length == 1)
            {
                lpRootPathName = lpRootPathName + @":\";
            }
            else if ((lpRootPathName.Length == 2) && Strings.Right(lpRootPathName, 1).CompareTo(":") == 0)
            {
                lpRootPathName = lpRootPathName + @"\";
            }
            string lpVolumeNameBuffer = new string('\0', 260);
            string lpFileSystemNameBuffer = new string('\0', 260);
            int nFileSystemNameSize = 260;
            int lpVolumeSerialNumber = 0;
            int lpMaximumComponentLength = 0;
            int lpFileSystemFlags = 0;
            int retVal = GetVolumeInformation(ref lpRootPathName, ref lpVolumeNameBuffer, nFileSystemNameSize, ref lpVolumeSerialNumber, ref lpMaximumComponentLength, ref lpFileSystemFlags, ref lpFileSystemNameBuffer, 260);
            return lpVolumeSerialNumber;
        }

        /// <summary>
        /// A null or empty code is rejected at once. Otherwise the machine serial is padded to
        /// eight hex digits, R to eight decimal digits (a yyyymmdd date), and both go with version
        /// and product id to Code.Decode. An empty decode rejects the code; any other result must
        /// parse as an integer, which SetFeatures applies.
        /// </summary>
        private bool UnlockCodeOK(string sCode, int R)
        {
            if (string.IsNullOrEmpty(sCode))
            {
                return false;
            }
            string str = Strings.Right("00000000" + Conversion.Hex(DriveSerialNumber(@"c:\")), 8);
            string rs = R.ToString();
            while (rs.Length < 8)
            {
                rs = "0" + rs;
            }
            DateTime dateTime = DateFromString(rs);
            string str3 = Code.Decode(sCode, version, str, productIdentifier, dateTime);
            if (string.IsNullOrEmpty(str3))
            {
                return false;
            }
            SetFeatures(int.Parse(str3));
            return true;
        }

        /// <summary>
        /// Expects yyyymmdd in the first eight characters. A zero year, month or day maps to
        /// DateTime.MinValue, so R of 0, padded to "00000000", gives that date. A month over 12 or
        /// a day past the month's end makes the DateTime constructor throw.
        /// </summary>
        private DateTime DateFromString(string rs)
        {
            int year = int.Parse(rs.Substring(0, 4));
            int month = int.Parse(rs.Substring(4, 2));
            int day = int.Parse(rs.Substring(6, 2));
            if (((year == 0) | (month == 0)) | (day == 0))
            {
                year = 1;
                month = 1;
                day = 1;
            }
            return new DateTime(year, month, day);
        }

        /// <summary>
        /// Reads f as bit flags. 8 gives FULL, and a clear 4 bit also gives FULL; 2 gives PLANNER
        /// and 1 gives PLUS. Traces: f=3 gives FULL, PLANNER and PLUS; f=6 gives PLANNER only; f=12
        /// gives FULL only. ClearFeatures runs first so flags from an earlier code don't remain.
        /// </summary>
        private void SetFeatures(int f)
        {
            currentF = f;
            ClearFeatures();
            if (f >= 8)
            {
                f -= 8;
                EnableFeature(Features.FULL);
            }
            if (f >= 4)
            {
                f -= 4;
            }
            else
                EnableFeature(Features.FULL);

            if (f >= 2)
            {
                f -= 2;
                EnableFeature(Features.PLANNER);
            }
            if (f >= 1)
            {
                f -= 1;
                EnableFeature(Features.PLUS);
            }
        }

        /// <summary>
        /// Layout is an Int32 major version, an Int32 R, then one Int32 per code character, which
        /// CheckExpiration reads back in that order. Any existing file is deleted first, with its
        /// read-only bit cleared if set. An empty UC stops after the deletion, and any exception
        /// returns false.
        /// </summary>
        private bool SetValues(string UC, int R)
        {
            try
            {
                string fname = MyProject.Computer.FileSystem.SpecialDirectories.AllUsersApplicationData + @"\Settings.dat";
                if (modFunctions.FileExists(fname))
                {
                    FileAttribute attr = FileSystem.GetAttr(fname);
                    if ((((int)(((int)attr) & 1)) > 0) && (((int)attr) != 0))
                    {
                        FileSystem.SetAttr(fname, attr & ~FileAttribute.ReadOnly);
                    }
                    FileSystem.Kill(fname);
                }
                if (UC.Length > 0)
                {
                    BinaryWriter writer = new BinaryWriter(File.Open(fname, FileMode.Create, FileAccess.Write));
                    writer.Write(version.Major);
                    writer.Write(R);
                    int num = UC.Length;
                    for (int i = 1; i <= num; i++)
                    {
                        // Strings.Asc gives the character code, offset by 212; CheckExpiration
                        // subtracts 212 to recover the character.
                        writer.Write((int)Math.Round((double)(unchecked((long)Strings.Asc(Strings.Mid(UC, i, 1)) + 212L))));
                    }
                    writer.Close();
                    // Both run after Close, so the writer no longer holds the file open.
                    SetDate(fname);
                    SetFullAccess(fname);
                }
                return true;
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                ProjectData.ClearProjectError();
                return false;
            }
        }

        /// <summary>
        /// Adds an allow rule granting full control to the world SID (Everyone), so any user
        /// account can later rewrite or delete the file. Failures are swallowed.
        /// </summary>
        private void SetFullAccess(string fname)
        {
            try
            {
                SecurityIdentifier identity = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                FileSecurity accessControl = new FileSecurity();
                accessControl = File.GetAccessControl(fname);
                FileSystemAccessRule rule = new FileSystemAccessRule(identity, FileSystemRights.FullControl, AccessControlType.Allow);
                accessControl.AddAccessRule(rule);
                File.SetAccessControl(fname, accessControl);
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Stamps the creation, last-write and last-access times with the same fixed moment,
        /// whatever the real write time was.
        /// </summary>
        private void SetDate(string fname)
        {
            DateTime d = new DateTime(0x7d8, 2, 12, 9, 0, 0);
            File.SetLastWriteTime(fname, d);
            File.SetCreationTime(fname, d);
            File.SetLastAccessTime(fname, d);
        }

        /// <summary>
        /// Left-pads with zeros and never truncates: ("7", 2) gives "07", while ("123", 2) stays
        /// "123".
        /// </summary>
        private string PadString(string inStr, int len)
        {
            while (inStr.Length < len)
            {
                inStr = "0" + inStr;
            }
            return inStr;
        }

        /// <summary>
        /// Hyphens are removed, and the code must still have at least 16 characters before any
        /// network call. The GET query carries the code, machine code, major version and product
        /// id; activation adds a flag and the computer name. Download errors are swallowed, which
        /// leaves an empty reply.
        /// </summary>
        public ActivationResult OnlineCheck(string code, bool activation)
        {
            code = code.Replace("-", "");

            if (code.Length < 16)
                return ActivationResult.INVALID_CODE_FORMAT;

            string url = "http://my.licensing.example/lick" +
                         "?action=validate" +
                         "&c=" + code +
                         "&m=" + GetMachineCode() +
                         "&ver=" + version.Major +
                         "&pid=" + productIdentifier;

            if (activation)
            {
                url = url + "&act=1" + "&name=" + MyProject.Computer.Name;
            }

            WebClient c = new WebClient();
            string str = "";
            try
            {
                str = c.DownloadString(url);
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                Exception e = exception1;
                ProjectData.ClearProjectError();
            }
            // A 10-character reply is either one of three repeated-digit status codes or two
            // feature digits followed by a yyyymmdd expiry; any other length counts as
            // UNKNOWN_ERROR.
            if (str.Length == 10)
            {
                if (str.CompareTo("0000000000") == 0)
                {
                    return ActivationResult.INVALID;
                }
                if (str.CompareTo("9999999999") == 0)
                {
                    return ActivationResult.ASSIGNED;
                }
                if (str.CompareTo("8888888888") == 0)
                {
                    return ActivationResult.EXPIRED;
                }
                // The reply's features and date go back through EnableSoftware, which stores them
                // in Settings.dat and so renews the expiry that CheckExpiration reads.
                var license = str.Substring(0, 2);
                var date = str.Substring(2);
                int olderF;
                // Captured before EnableSoftware, because EnableSoftware reaches SetFeatures
                // through UnlockCodeOK and overwrites currentF.
                olderF = currentF;
                    EnableSoftware(code, int.Parse(license), date);
                // Activation skips both the expiry check and the change message; the periodic
                // check runs both.
                if (!activation)
                {
                    CheckExpiration();
                    if (int.Parse(license) != olderF)
                        FMain.ShowMessage("Your license has changed, please restart the software for the changes to be applied", "License Change");
                }
                
                return ActivationResult.SUCCESS;
            }
            else
            {
                // With no usable reply, the stored expiry date still decides, so offline use ends
                // at that date.
                CheckExpiration();
                return ActivationResult.UNKNOWN_ERROR;
            }
        }

        /// <summary>
        /// Read errors are caught, leaving expirationDate as far as it was read, which is 0 if the
        /// file is missing, and 0 skips the check. The last eight digits of R are the expiry date;
        /// any leading digits are the features.
        /// </summary>
        private void CheckExpiration()
        {
            int expirationDate = 0;
            string signature = "";
            string fname = MyProject.Computer.FileSystem.SpecialDirectories.AllUsersApplicationData + @"\Settings.dat";
            BinaryReader reader = null;
            try
            {
                reader = new BinaryReader(File.Open(fname, FileMode.Open, FileAccess.Read));
                int majorCode = reader.ReadInt32();
                expirationDate = reader.ReadInt32();
                int index = 1;
                do
                {
                    signature = signature + Conversions.ToString(Strings.Chr(reader.ReadInt32() - 212));
                    index++;
                }
                while (unchecked((long)index) <= 16L);
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                ProjectData.ClearProjectError();
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            if (expirationDate == 0)
            {
                return;
            }
            string str3 = expirationDate.ToString();
            string str4 = str3.Substring(0, str3.Length - 8);
            string str5 = str3.Substring(str3.Length - 8);
            Expires = DateFromString(str5);
            Expires = DateFromString(str5);


            // Measured from today's midnight, so the expiry day itself gives zero and still
            // passes. A negative span calls Invalid; under five days shows the warning once per
            // instance through warned.
            var daysToExpire = Expires.Subtract(DateTime.Now.Date);

            LogMessage("Expires in: " + daysToExpire.ToString());

            if (daysToExpire < TimeSpan.FromDays(0))
            {
                Invalid("offline");
            }
            else if (daysToExpire < TimeSpan.FromDays(5) && !warned)
            {
                warned = true;
                FMain.ShowMessage("Warning: Your license could not be validated or is about to expire.\r\n\r\n" +
                    "Please ensure you are connected to the Internet and that your license is not due to expire by the date below.\r\n\r\n" +
                    "If the license cannot be validated before " + modMain.licenseManager.Expires.ToLongDateString() + " the software will cease to function", "License Error");
            }
        }

        /// <summary>
        /// Saves the code for the thread. The thread is created only once per instance, so a later
        /// call just replaces uc, and the next daily check uses the new value.
        /// </summary>
        private void StartLicensing(string code)
        {
            uc = code;
            if (thread == null)
            {
                thread = new Thread(new ThreadStart(LicensingThread));
                thread.IsBackground = (true);
                thread.Start();
            }
        }

        /// <summary>
        /// Background thread, so it doesn't keep the process alive. Only INVALID, ASSIGNED or
        /// EXPIRED end it; UNKNOWN_ERROR and INVALID_CODE_FORMAT keep it looping.
        /// </summary>
        void LicensingThread()
        { 
            Thread.Sleep(5 * 1000); //slight delay as don't need it immediately
            while (true)
            {
                LogMessage("Licensing Check...");

                var ar = OnlineCheck(uc, false);
                LogMessage(ar.ToString());

                if (ar == ActivationResult.INVALID ||
                    ar == ActivationResult.ASSIGNED ||
                    ar == ActivationResult.EXPIRED)
                {
                    DisableSoftware(true);
                    Invalid(ar.ToString().ToLower());
                    return;
                }

                //allow code to check first, then check once per day for validity
                Thread.Sleep(24 * 60 * 60 * 1000);
            }
        }

        /// <summary>
        /// Deletes Settings.dat. With no main form it shows a message box and exits the
        /// application; otherwise it hands the message to FMain.Disable.
        /// </summary>
        void Invalid(string reason)
        {
            DisableSoftware(true);
            string message = "Your license is no longer valid (reason code: " + reason + "). Please visit http://my.licensing.example or contact customer support for details.";

            if (modMain.FMain == null)
            {
                MessageBox.Show(message, "License Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.Exit();
            }
            else
                FMain.Disable(message);
        }

        /// <summary>
        /// Null until the first StartLicensing call, and never reset afterwards.
        /// </summary>
        private Thread thread;

        /// <summary>
        /// Code the background thread sends to OnlineCheck.
        /// </summary>
        private string uc;

        /// <summary>
        /// Results of OnlineCheck; LicensingThread treats INVALID, ASSIGNED and EXPIRED as
        /// revocation.
        /// </summary>
        public enum ActivationResult
        {
            INVALID = 0,
            INVALID_CODE_FORMAT = 1,
            ASSIGNED = 2,
            SUCCESS = 3,
            UNKNOWN_ERROR = 4,
            EXPIRED = 5,
        }

        /// <summary>
        /// Outcomes of the unlock dialog in TelephoneActivation.
        /// </summary>
        public enum LicenseResult
        {
            INVALID = 0,
            TRIAL = 1,
            FULL = 2,
        }
        /// <summary>
        /// Set once the expiry warning has been shown, so it appears only once per instance.
        /// </summary>
        private bool warned;

        /// <summary>
        /// Expiry date that CheckExpiration parses from the stored R.
        /// </summary>
        public DateTime Expires;

        public bool LiveLicense;
    }
}
