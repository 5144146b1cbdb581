/*
 * Writes the room schedule out as CSV, either to a file or to a web service. The abstract base
 * creates the file named by FileName and hands its stream to a subclass's WriteContents, whose
 * writer flushes but is not closed, so the caller still owns the stream. One layout writes code,
 * original code, description, sizes and quantity per row. The other writes code, description,
 * quantity and optional prices, and both can split a quantity into one row per unit. The upload
 * subclass renders the first layout in memory, posts it and a plan image as multipart form data,
 * keeps the returned job number, and can then open a browser with it.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Net;
using System.Collections.Specialized;

namespace LORDETRA
{
	abstract class CScheduleExportFile : CScheduleExport
	{
		protected string mName;

        abstract public void WriteContents(Stream stream);

        public CScheduleExportFile(CSchedule schedule) : base(schedule)
		{
		}

        public string FileName
		{
			get { return mName; }
			set { mName = value; }
		}

        /// <summary>
        /// Returns false without touching the file when the schedule cannot be exported. Otherwise
        /// an existing file of that name is truncated and rewritten.
        /// </summary>
        public override bool Export()
        {
            if (!mSchedule.CanExport)
            {
                return false;
            }

            //open file for writing
            FileStream stream = new FileStream(mName, FileMode.Create);

            WriteContents(stream);

            stream.Close();

            return true;
        }

		/// <summary>
		/// Joins values with commas, writing any value whose text parses as an int bare and quoting
		/// the rest, with inner double quotes turned into single quotes. ("A1", 600, 1.5) gives
		/// "A1",600,"1.5", and a float quantity of 2 prints as 2 and so is bare.
		/// </summary>
		protected string FormatCsv(params object[] data)
		{
			StringBuilder s = new StringBuilder();

			int i;
			// UBound gives the last index, so an empty argument list yields an empty line.
			int loopTo = Information.UBound(data, 1);
			for (i = 0; i <= loopTo; i++)
			{
				if (i > 0)
				{
					s.Append(",");
				}

				int nDummy;
				if (int.TryParse(data[i].ToString(), out nDummy))
				{
					s.Append(data[i].ToString());
				}
				else
				{
					s.Append("\"" + data[i].ToString().Replace("\"", "'") + '"');
				}
			}

			return s.ToString();
		}
	}

	class CScheduleEasyQuote : CScheduleExportFile
	{
		protected bool mIncludeQtyPadding;

        //export drawing as easyquote format

        public CScheduleEasyQuote(CSchedule schedule) : base(schedule)
		{
			mIncludeQtyPadding = false;
		}

        /// <summary>
        /// The writer is flushed but not disposed, since disposing it would also close the caller's
        /// stream, which UploadSchedule still has to read.
        /// </summary>
        public override void WriteContents(Stream stream)
		{
			StreamWriter output = new StreamWriter(stream);

            foreach (CScheduleEntry r in mSchedule.Entries)
                WriteEntry(output, r.Code, r.OriginalCode, r.Description, r.Width, r.Depth, r.Height, r.Quantity);

            if (modMain.Def.ExportExtras)
            {
                // Extras have no original code or sizes, so their code fills both code columns and
                // the sizes are written as 0.
                foreach (CScheduleEntry r in mSchedule.Extras)
                    WriteEntry(output, r.Code, r.Code, r.Description, 0, 0, 0, r.Quantity);
            }

            output.Flush();
		}

		protected void WriteEntry(StreamWriter output, string code, string originalCode, string description, int width, int depth, int height, float qty)
		{
			int i, loopTo;

			// Split mode writes one row per unit of the rounded quantity, so 3 gives three rows.
			// With padding each row ends in 1; without it the quantity column is left off.
			// Math.Round rounds halves to even, so 2.5 gives two rows and 0.4 gives none.
			if (mSplitQty)
			{
				loopTo = (int)Math.Round((double)qty);
				for (i = 1; i <= loopTo; i++)
				{
					if (mIncludeQtyPadding)
					{
						output.WriteLine(FormatCsv(code, originalCode, description, width, depth, height, 1));
					}
					else
					{
						output.WriteLine(FormatCsv(code, originalCode, description, width, depth, height));
					}
				}
			}
			else
			{
				output.WriteLine(FormatCsv(code, originalCode, description, width, depth, height, qty));
			}
		}
	}

	class CScheduleCSV : CScheduleExportFile
	{
		protected bool mIncludePrices;

        //export drawing as simple csv format (no preamble or extra info)
        //suitable for loading into spreadsheets, etc

        public CScheduleCSV(CSchedule schedule) : base(schedule)
		{
			mIncludePrices = true;
		}

        public override void WriteContents(Stream stream)
        {
			StreamWriter output = new StreamWriter(stream);

            Collection entries = new Collection();

            // One price group index takes the sorted entry list; every other index keeps schedule
            // order.
            if (modMain.Room.PriceGroupIndex == 14)
                entries = mSchedule.EntriesSorted;
            else
                entries = mSchedule.Entries;

            foreach (CScheduleEntry entry_tmp in entries)
            {
                CScheduleEntry entry = entry_tmp;

                float price = 0f;

                // A custom price wins. Otherwise the unit list is asked, and a zero there falls
                // back to the light list, so an item unknown to both exports at 0.
                if (modMain.Def.ExportPrices & mIncludePrices)
                {
                    if (entry.CustomPrice)
                        price = entry.Price;
                    else
                    {
						price = modMain.UnitList.Price(entry.Code, modMain.Room.PriceGroupIndex);
						if (price == 0f)
							price = modMain.LightList.Price(entry.Code, modMain.Room.PriceGroupIndex);
				   }
                }

                WriteEntry(output, entry.Code, entry.Description, entry.Quantity, price);
            }

            if (modMain.Def.ExportExtras)
            {
                foreach (CScheduleEntry r in mSchedule.Extras)
                    WriteEntry(output, r.Code, r.Description, r.Quantity, r.Price);
            }

            output.Flush();
		}

		protected void WriteEntry(StreamWriter output, string code, string description, float qty, float price)
		{
			int i, loopTo;

			if (mSplitQty)
			{
				loopTo = (int)Math.Round((double)qty);
				for (i = 1; i <= loopTo; i++)
				{
					// Split rows carry the unit price but no quantity, one row per unit.
					if (modMain.Def.ExportPrices & mIncludePrices)
					{
						output.WriteLine(FormatCsv(code, description, price));
					}
					else
					{
						output.WriteLine(FormatCsv(code, description));
					}
				}
			}
			else if (modMain.Def.ExportPrices & mIncludePrices)
			{
				// Unsplit price rows add the line total. Quantity 2 at 10.5 gives 2,"10.5",21,
				// since only whole values print unquoted.
				output.WriteLine(FormatCsv(code, description, qty, price, (qty * price)));
			}
			else
			{
				output.WriteLine(FormatCsv(code, description, qty));
			}
		}
	}

	class CScheduleUpload : CScheduleEasyQuote
	{
		protected string mUsername;
		protected string mPassword;
		protected string mJobNum;

        //export drawing to KBB

        public CScheduleUpload(CSchedule schedule) : base(schedule)
		{
			// Upload rows always end with a quantity column, which is 1 on each row when split.
			mIncludeQtyPadding = true;
		}

        public string Username
        { get { return mUsername; } set { mUsername = value; } }

        public string Password
        { get { return mPassword; } set { mPassword = value; } }

        public string JobNumber
        { get { return mJobNum; } set { mJobNum = value; } }

        /// <summary>
        /// Sends the schedule, then the plan image to the same address, but only after a job number
        /// comes back. Any exception from either request surfaces as the incorrect-login message,
        /// and an empty reply as the general upload message.
        /// </summary>
        public override bool Export()
        {
            string job = "";

            if (!mSchedule.CanExport)
            {
                return false;
            }

            NameValueCollection parameters = new NameValueCollection();
            parameters.Add("api", "4000");
            parameters.Add("cad", "9");
            parameters.Add("importcodes", "1");
            parameters.Add("openonly", "0");
            parameters.Add("login", mUsername);
            parameters.Add("password", mPassword);
            parameters.Add("room", "1");
            parameters.Add("cadjobid", mSchedule.PermGuid);
            string baseUrl = "http://203.0.113.10/SMARTWeb/Uploader1.ashx";
            string url = BuildUrl(baseUrl, parameters);

            modMain.LogMessage("Uploading schedule to..." + baseUrl);

            modMain.deskmetrics.TrackEvent("KBB Connect Export Started", "");

            //do upload
            try
            {
                modMain.LogMessage("Part 1: CSV Data...");
                // The reply body is taken as the job number; an empty body counts as not accepted.
                job = UploadSchedule(url);

                if (job.Length > 0)
                {
                    modMain.LogMessage("Part 2: Image Preview...");
                    UploadPreview(url);
                }
            }
            catch (Exception ex)
            {
                modMain.LogMessage("Upload Error... " + ex.Message);

                modMain.deskmetrics.TrackEvent("KBB Connect Export Failed", "Incorrect Credentials");

                throw new Exception("Your login details are incorrect. Please try again.");
            }

            if (job.Length > 0)
            {
                // Kept for RedirectToWebsite and readable through JobNumber.
                mJobNum = job;
                modMain.deskmetrics.TrackEvent("KBB Connect Export Completed", "");
            }
            else
            {
                modMain.deskmetrics.TrackEvent("KBB Connect Export Failed", "Other Error");

                throw new Exception("There was a problem uploading the schedule. Please try again.");
            }

            return true;
        }

        private string UploadSchedule(string url)
		{
			MemoryStream csv = new MemoryStream();
			byte[] buffer;
			using (csv)
			{
				WriteContents(csv);

				//create buffer
				buffer = new byte[(int)(csv.Length + 1L)];
				csv.Position = 0L;
				// The buffer is one byte longer than the data, and UploadData sends all but its
				// last byte. A 100-byte CSV fills 100 of the 101 bytes, and exactly 100 go out.
				csv.Read(buffer, 0, buffer.Length);
			}

			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			UploadData(request, buffer, "Design.csv");
			WebResponse response = request.GetResponse();

			Stream s2 = response.GetResponseStream();
			string ret;
			using (s2)
			{
				StreamReader reader2 = new StreamReader(s2);

				//get response
				ret = reader2.ReadToEnd();

                reader2.Close();
			}

			return ret;
		}

		private void UploadPreview(string url)
		{
			//save image (of plan) to string
			MemoryStream image = new MemoryStream();
			byte[] buffer;
			using (image)
			{
				modMain.Draw2D.ExportPlan(image);

				//create buffer
				buffer = new byte[(int)(image.Length + 1L)];
				image.Position = 0L;
				// Same spare-byte layout as the CSV buffer.
				image.Read(buffer, 0, buffer.Length);
			}

			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			UploadData(request, buffer, "Design.png");
			// The reply is only awaited so the request completes; its content is discarded.
			using (WebResponse response = request.GetResponse())
			{
			}
		}

        /// <summary>
        /// Uses the job number stored by Export or set through JobNumber. The built address, with
        /// credentials and job number in its query, is opened by the shell's default handler.
        /// </summary>
        public void RedirectToWebsite()
        {
            if (mJobNum.Length > 0)
            {
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("LOGIN", mUsername);
                parameters.Add("PASSWORD", mPassword);
                parameters.Add("JOBNO", mJobNum);
                string baseUrl = "http://www.kbbconnect.co.uk/KBBconnect/KBBconnect.html";
                string url = BuildUrl(baseUrl, parameters);

                modMain.LogMessage("Logging into KBB at..." + baseUrl);

                ProcessStartInfo pi = new ProcessStartInfo();
                pi.UseShellExecute = true;
                pi.FileName = url;

                Process.Start(pi);
            }
            else
                throw new Exception("Unknown job number");
        }

		/// <summary>
		/// Builds a one-part multipart body under field name "file": opening boundary, part
		/// headers, the content minus its final byte, then the closing boundary with trailing
		/// dashes. The boundary ends in the current tick count in hex, so it changes per call.
		/// </summary>
		protected void UploadData(HttpWebRequest req, byte[] content, string filename)
		{
			string boundary = "----------------------------" + DateTime.Now.Ticks.ToString("x");
			string header = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n";
			string headerData = string.Format(header, "file", filename);
			byte[] headerDataRaw = Encoding.UTF8.GetBytes(headerData);

			req.Method = "POST";
			req.ContentType = "multipart/form-data; boundary=" + boundary;

			Stream reqStream = req.GetRequestStream();
			using (reqStream)
			{
				byte[] seperator = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
				reqStream.Write(seperator, 0, seperator.Length);
				reqStream.Flush();

				reqStream.Write(headerDataRaw, 0, headerDataRaw.Length);
				reqStream.Flush();

				reqStream.Write(content, 0, content.Length - 1);
				reqStream.Flush();

				seperator = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
				reqStream.Write(seperator, 0, seperator.Length);
				reqStream.Flush();
			}
		}

		/// <summary>
		/// ASCII encoding turns any non-ASCII character into '?' before the Base64 step.
		/// </summary>
		protected string ConvertToBase64(string content)
		{
			byte[] contentRaw = Encoding.ASCII.GetBytes(content);
			return Convert.ToBase64String(contentRaw);
		}

		/// <summary>
		/// Appends each key=value pair after "?", joined by "&amp;" and percent-escaped, and
		/// repeats a key once per value. With api=4000 and cad=9 the result is
		/// base?api=4000&amp;cad=9.
		/// </summary>
		protected string BuildUrl(string uri, NameValueCollection parameters)
		{
			StringBuilder urlBuilder = new StringBuilder(uri + "?");
			bool firstItem = true;

			foreach (string key in parameters.AllKeys)
			{
				string[] values = parameters.GetValues(key);
				foreach (string value in values)
				{
					if (!firstItem)
					{
						urlBuilder.Append("&");
					}

					urlBuilder.AppendFormat("{0}={1}", Uri.EscapeDataString(key), value == null ? value : Uri.EscapeDataString(value));
					firstItem = false;
				}
			}

			return urlBuilder.ToString();
		}
	}
}
