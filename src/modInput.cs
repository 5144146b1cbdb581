using System;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LORDETRA
{
	/// <summary>
	/// Checks for the entry boxes of the dialogs. The Check functions return true when an entry is
	/// rejected: the key filters so the caller can set Handled, the value checks after telling the
	/// user and highlighting the box. Dimensions are held in millimetres and shown in millimetres
	/// or, when Def.DisplayInches is set, in inches.
	/// </summary>
	internal static class modInput
	{
		private const double MM_PER_INCH = 25.4;

		public static bool CheckDim(Control ctl, int mmLower, int mmUpper, float inLower, float inUpper, string Title, ref int Value)
		{
			int mm = 0;
			if (GetDim(ctl, ref mm))
			{
				bool inRange;
				if (modMain.Def.DisplayInches)
				{
					double inches = Conversion.Val(ctl.Text);
					inRange = inches >= inLower & inches <= inUpper;
				}
				else
				{
					inRange = mm >= mmLower & mm <= mmUpper;
				}
				if (inRange)
				{
					Value = mm;
					return false;
				}
			}

			if (modMain.Def.DisplayInches)
			{
				Interaction.MsgBox(Title + " must be between " + Conversions.ToString(inLower) + " and " + Conversions.ToString(inUpper) + " inches", MsgBoxStyle.Exclamation, "Invalid Entry");
			}
			else
			{
				Interaction.MsgBox(Title + " must be between " + Conversions.ToString(mmLower) + " and " + Conversions.ToString(mmUpper) + " mm", MsgBoxStyle.Exclamation, "Invalid Entry");
			}
			modFunctions.Highlight(ctl);
			return true;
		}

		/// <summary>
		/// Reads the box as a dimension in millimetres. False, with Value unchanged, when the text
		/// is not a number.
		/// </summary>
		public static bool GetDim(Control ctl, ref int Value)
		{
			if (!Versioned.IsNumeric(ctl.Text))
				return false;

			double d = Conversion.Val(ctl.Text);
			if (modMain.Def.DisplayInches)
				d = d * MM_PER_INCH;
			Value = Convert.ToInt32(Math.Round(d));
			return true;
		}

		/// <summary>
		/// Shows a dimension held in millimetres; inches are rounded to two decimals and written
		/// with a period, as Val reads them back.
		/// </summary>
		public static void OutputDim(Control ctl, int Value)
		{
			if (modMain.Def.DisplayInches)
				ctl.Text = Math.Round(Value / MM_PER_INCH, 2).ToString(CultureInfo.InvariantCulture);
			else
				ctl.Text = Value.ToString(CultureInfo.InvariantCulture);
		}

		public static bool CheckNum(Control ctl, int Lower, int Upper, string Title)
		{
			if (Versioned.IsNumeric(ctl.Text))
			{
				double d = Conversion.Val(ctl.Text);
				if (d >= Lower & d <= Upper)
					return false;
			}

			Interaction.MsgBox(Title + " must be between " + Conversions.ToString(Lower) + " and " + Conversions.ToString(Upper), MsgBoxStyle.Exclamation, "Invalid Entry");
			modFunctions.Highlight(ctl);
			return true;
		}

		public static bool CheckText(Control ctl, int MaxLength, string Title, bool AllowBlank)
		{
			string s = Strings.Trim(ctl.Text);
			if (!AllowBlank & s.Length == 0)
			{
				Interaction.MsgBox(Title + " must be entered", MsgBoxStyle.Exclamation, "Invalid Entry");
			}
			else if (s.Length > MaxLength)
			{
				Interaction.MsgBox(Title + " must be no more than " + Conversions.ToString(MaxLength) + " characters", MsgBoxStyle.Exclamation, "Invalid Entry");
			}
			else
			{
				return false;
			}
			modFunctions.Highlight(ctl);
			return true;
		}

		/// <summary>
		/// Digits and control keys; a period too when dimensions are shown in inches.
		/// </summary>
		public static bool CheckDimKey(char KeyChar)
		{
			if (char.IsControl(KeyChar) | char.IsDigit(KeyChar))
				return false;
			if (KeyChar == '.' & modMain.Def.DisplayInches)
				return false;
			return true;
		}

		public static bool CheckIntKey(char KeyChar, bool AllowNegative)
		{
			if (char.IsControl(KeyChar) | char.IsDigit(KeyChar))
				return false;
			if (KeyChar == '-' & AllowNegative)
				return false;
			return true;
		}

		public static bool CheckFloatKey(char KeyChar, bool AllowNegative)
		{
			if (KeyChar == '.')
				return false;
			return CheckIntKey(KeyChar, AllowNegative);
		}

		/// <summary>
		/// Rejects a printable key once the text has reached MaxLength characters.
		/// </summary>
		public static bool CheckTextKey(char KeyChar, string Text, int MaxLength)
		{
			return !char.IsControl(KeyChar) & Text.Length >= MaxLength;
		}
	}
}
