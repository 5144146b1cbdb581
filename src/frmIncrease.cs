/*
 * Dialog that asks for a price increase percent and whether it applies to all or one price group
 * and all or one unit category. Init must be called before the form is shown, because Load uses
 * its list to fill the category combo and its index to preselect a category. OK validates the
 * percent, then stores the choices in public fields that can be read after the form closes.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace LORDETRA
{
		internal partial class frmIncrease : System.Windows.Forms.Form
		{
		/// <summary>
		/// Only cmdOK_Click sets this, so it stays false after Cancel or the close box, and the
		/// other fields are then left at their defaults.
		/// </summary>
		public bool OK = false;
		public float Percent = 0;
		public int GroupIndex = 0;
		public int CategoryIndex = 0;
		private CUnitList mCurrentList;
		private int mUnitTypeIndex;
		private bool mInitialized;
		private void cmdCancel_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.Close();

		}

		private void cmdOK_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// A true result from CheckNum keeps the dialog open and stores nothing; the accepted
			// range is -100 to 1000.
			if (modInput.CheckNum(txtPercent, -100, 1000, "Price Increase"))
				return;

			Percent = Convert.ToSingle(Microsoft.VisualBasic.Conversion.Val(txtPercent.Text));
			// -1 means all groups; otherwise this is the combo index, so 0 is Price Group A.
			GroupIndex = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(Interaction.IIf(optSingleGroup.Checked, cboRange.SelectedIndex, -1));
			CategoryIndex = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(Interaction.IIf(optSingleType.Checked, cboUnitType.SelectedIndex, -1));

			this.OK = true;

			this.Close();

		}

		private void frmIncrease_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The radio handlers ignore events until this is set, so Checked changes made in
			// InitializeComponent leave the combos alone.
			this.mInitialized = true;

			modFunctions.Highlight(txtPercent);
			this.BuildRangeList();
			this.cboRange.SelectedIndex = 0;

			this.mCurrentList.BuildUnitTypeListC(cboUnitType, "");
			this.cboUnitType.SelectedIndex = this.mUnitTypeIndex;

		}

		public void Init(CUnitList list, int index)
		{

			this.mCurrentList = list;
			this.mUnitTypeIndex = index;

		}

		private void BuildRangeList()
		{
			//BUILDS THE COMBO BOX CONTAINING PRICE DIVISIONS
			string divChar = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			int start = 1;
			int strLength = Strings.Len(divChar);
			int index = start;
			// Adds 26 entries, Price Group A through Z, in letter order.
			while (index <= strLength) {
				cboRange.Items.Add("Price Group " + Strings.Mid(divChar, index, 1));
				index = checked(index + 1);
			}

		}

		private void optAllGroups_CheckedChanged(System.Object Sender, System.EventArgs e)
		{
			if (!this.mInitialized)
				return;

			if (optAllGroups.Checked == true) {
				cboRange.Enabled = false;
			}
		}

		private void optAllTypes_CheckedChanged(System.Object Sender, System.EventArgs e)
		{
			if (!this.mInitialized)
				return;

			if (optAllTypes.Checked == true) {
				cboUnitType.Enabled = false;
			}
		}

		private void optSingleGroup_CheckedChanged(System.Object Sender, System.EventArgs e)
		{
			if (!this.mInitialized)
				return;

			if (optSingleGroup.Checked == true) {
				cboRange.Enabled = true;
			}
		}

		private void optSingleType_CheckedChanged(System.Object Sender, System.EventArgs e)
		{
			if (!this.mInitialized)
				return;

			if (optSingleType.Checked == true) {
				cboUnitType.Enabled = true;
			}
		}

		private void txtPercent_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Setting Handled to true discards the typed character.
			e.Handled = modInput.CheckFloatKey(e.KeyChar, true);
		}
	}
}
