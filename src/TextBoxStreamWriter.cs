/*
 * Redirects characters written through this TextWriter into a Windows Forms TextBox, one at a
 * time, and uses Invoke to re-run each write on the control's own thread when it comes from
 * another thread.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LORDETRA
{
	internal class TextBoxStreamWriter : TextWriter
	{
		public delegate void WriteCallback(char value);

		private TextBox mOutput;

		public override Encoding Encoding => Encoding.UTF8;

		public TextBoxStreamWriter(TextBox output)
		{
			mOutput = output;
		}

		public override void Write(char value)
		{
			if (mOutput.InvokeRequired)
			{
				WriteCallback method = Write;
				mOutput.Invoke(method, value);
			}
			else
			{
				base.Write(value);
				mOutput.AppendText(value.ToString());
			}
		}
	}
}
