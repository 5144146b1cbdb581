/*
 * Keeps the list of extras (items with a code, description, cost and fixed-cost flag) in a record
 * file and reads and edits it through ExtrasFile. Each method opens the file named by mUnitFile
 * afresh, and each change is saved at once, so nothing is cached between calls. Editing works on a
 * temp copy: BeginEdit switches mUnitFile to the copy, Save writes the copy to the custom file and
 * switches to that, and CancelEdit switches back to whichever base file exists.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

using LORDETRA.IO;
using LORDETRA.IO.Writers;

namespace LORDETRA;

[OptionText]
public class CExtrasList
{
	public struct THeader
	{
		public int VerMajor;

		public int VerMinor;
	}

	/// <summary>
	/// Names the file that every method reads and writes: the base file, or the temp copy between
	/// BeginEdit and Save or CancelEdit.
	/// </summary>
	private string mUnitFile;

	private string mUnitFileD;

	private string mUnitFileC;

	private const int NBYTES = 80;

	[IndexerName("Extra")]
	internal TExtra this[int RecNo]
	{
		get
		{
			ExtrasFile extrasFile = new ExtrasFile(mUnitFile);
			return extrasFile.ReadExtra(RecNo);
		}
	}

	/// <summary>
	/// The custom file in the store path wins over the default file in the application path when it
	/// exists; in viewer mode no path is set.
	/// </summary>
	public CExtrasList()
	{
		if (!modMain.IsViewer())
		{
			mUnitFileD = modFunctions.AppPath() + "\\Extras.dat";
			mUnitFileC = modMain.Def.StorePath + "\\Extras.cst";
			mUnitFile = Conversions.ToString(Interaction.IIf(modFunctions.FileExists(mUnitFileC), mUnitFileC, mUnitFileD));
		}
	}

	/// <summary>
	/// Records are numbered from 1 to ExtrasCount; a read failure is reported, and the codes
	/// already added stay in the list.
	/// </summary>
	public void BuildUnitList(DataGridViewComboBoxCell ctl)
	{
		ExtrasFile extrasFile = new ExtrasFile(mUnitFile);
		checked
		{
			try
			{
				THeader tHeader = extrasFile.ReadExtraTHeader();
				int num = 1;
				int num2 = extrasFile.ExtrasCount();
				for (int i = num; i <= num2; i++)
				{
					TExtra tExtra = extrasFile.ReadExtra(i);
					ctl.Items.Add(tExtra.Code);
				}
				return;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				modMain.ReportFileReadError(BaseFile(), ex2.Message);
				ProjectData.ClearProjectError();
				return;
			}
		}
	}

	internal TExtra GetExtra(int RecNo)
	{
		ExtrasFile extrasFile = new ExtrasFile(mUnitFile);
		return extrasFile.ReadExtra(RecNo);
	}

	internal void PutExtra(int RecNo, TExtra E)
	{
		ExtrasFile extrasFile = new ExtrasFile(mUnitFile);
		extrasFile.ReplaceExtra(E, RecNo);
		extrasFile.Save();
	}

	public void BeginEdit()
	{
		string text = modFunctions.GetTempFile() + ".extras.dat";
		FileSystem.FileCopy(mUnitFile, text);
		mUnitFile = text;
	}

	/// <summary>
	/// Writes the edited copy to the custom file, which is used from then on.
	/// </summary>
	public void Save()
	{
		ExtrasFile extrasFile = new ExtrasFile(mUnitFile);
		ExtrasListWriter writer = new ExtrasListWriter(mUnitFileC);
		writer.SetExtraHeader(extrasFile.ReadExtraTHeader());
		writer.setExtras(extrasFile.extraEntries);
		writer.Save();
		mUnitFile = mUnitFileC;
	}

	/// <summary>
	/// Drops the edited copy and goes back to the file in use before BeginEdit.
	/// </summary>
	public void CancelEdit()
	{
		mUnitFile = BaseFile();
	}

	/// <summary>
	/// Returns the record number that FreeRecNo chose for the new extra.
	/// </summary>
	internal long AddExtra(TExtra ENew)
	{
		ExtrasFile extrasFile = new ExtrasFile(mUnitFile);
		long num = extrasFile.FreeRecNo();
		extrasFile.AddExtra(ENew, num);
		extrasFile.Save();
		return num;
	}

	public void RemoveExtra(int RecNo)
	{
		ExtrasFile extrasFile = new ExtrasFile(mUnitFile);
		extrasFile.RemoveExtra(RecNo);
		extrasFile.Save();
	}

	/// <summary>
	/// Swaps record RecNo with the one before it, and MoveDown with the one after; RecNo itself is
	/// left unchanged.
	/// </summary>
	public void MoveUp(ref int RecNo)
	{
		ExtrasFile extrasFile = new ExtrasFile(mUnitFile);
		TExtra extra = extrasFile.ReadExtra(checked(RecNo - 1));
		TExtra extra2 = extrasFile.ReadExtra(RecNo);
		extrasFile.ReplaceExtra(extra2, checked(RecNo - 1));
		extrasFile.ReplaceExtra(extra, RecNo);
		extrasFile.Save();
	}

	public void MoveDown(ref int RecNo)
	{
		ExtrasFile extrasFile = new ExtrasFile(mUnitFile);
		TExtra extra = extrasFile.ReadExtra(RecNo);
		TExtra extra2 = extrasFile.ReadExtra(checked(RecNo + 1));
		extrasFile.ReplaceExtra(extra2, RecNo);
		extrasFile.ReplaceExtra(extra, checked(RecNo + 1));
		extrasFile.Save();
	}

	public void BuildListView(ref ListView ctl)
	{
		ExtrasFile extrasFile = new ExtrasFile(mUnitFile);
		ctl.BeginUpdate();
		ctl.Items.Clear();
		checked
		{
			try
			{
				THeader tHeader = extrasFile.ReadExtraTHeader();
				int num = 1;
				int num2 = extrasFile.ExtrasCount();
				for (int i = num; i <= num2; i++)
				{
					TExtra tExtra = extrasFile.ReadExtra(i);
					ListViewItem listViewItem = ctl.Items.Add(tExtra.Code);
					listViewItem.SubItems.Add(tExtra.Description);
					listViewItem.SubItems.Add(modFunctions.Format2DP(tExtra.Cost));
					// The columns are code, description, cost as formatted by Format2DP, and Y or
					// N for FixedCost; EndUpdate still runs after a read error because the catch
					// does not rethrow.
					listViewItem.SubItems.Add(Conversions.ToString(Interaction.IIf(tExtra.FixedCost, "Y", "N")));
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				modMain.ReportFileReadError(BaseFile(), ex2.Message);
				ProjectData.ClearProjectError();
			}
			ctl.EndUpdate();
		}
	}

	/// <summary>
	/// The match ignores case and the first matching record wins; with no match or a read error, a
	/// default TExtra is returned.
	/// </summary>
	internal TExtra GetExtraByCode(string Code)
	{
		ExtrasFile extrasFile = new ExtrasFile(mUnitFile);
		checked
		{
			try
			{
				THeader tHeader = extrasFile.ReadExtraTHeader();
				int num = 1;
				int num2 = extrasFile.ExtrasCount();
				for (int i = num; i <= num2; i++)
				{
					TExtra tExtra = extrasFile.ReadExtra(i);
					if (Operators.CompareString(tExtra.Code, Code, TextCompare: true) == 0)
					{
						return tExtra;
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}
		return default(TExtra);
	}

	/// <summary>
	/// OmitRecNo is skipped so that a record being edited does not clash with its own code; a read
	/// error counts as no duplicate.
	/// </summary>
	public bool DuplicateCode(string sCode, int OmitRecNo)
	{
		ExtrasFile extrasFile = new ExtrasFile(mUnitFile);
		checked
		{
			try
			{
				int num = 1;
				int num2 = extrasFile.ExtrasCount();
				for (int i = num; i <= num2; i++)
				{
					TExtra tExtra = extrasFile.ReadExtra(i);
					if (i != OmitRecNo && Operators.CompareString(tExtra.Code, sCode, TextCompare: true) == 0)
					{
						return true;
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			return false;
		}
	}

	public void IncreaseCosts(float Percent)
	{
		ExtrasFile extrasFile = new ExtrasFile(mUnitFile);
		int num = 1;
		int num2 = extrasFile.ExtrasCount();
		for (int i = num; i <= num2; i = checked(i + 1))
		{
			TExtra tExtra = extrasFile.ReadExtra(i);
			// Cost grows by Percent and passes through Format2DP's text and back, e.g. 12.50 with
			// Percent 10 gives 12.50 + 1.25 = 13.75; a negative Percent lowers costs.
			tExtra.Cost = Conversions.ToSingle(modFunctions.Format2DP(tExtra.Cost + tExtra.Cost * Percent / 100f));
			extrasFile.ReplaceExtra(tExtra, i);
		}
		extrasFile.Save();
	}

	/// <summary>
	/// Returns the custom file when it exists and the default otherwise; CancelEdit uses it, and
	/// read-error reports name it.
	/// </summary>
	private string BaseFile()
	{
		return Conversions.ToString(Interaction.IIf(modFunctions.FileExists(mUnitFileC), mUnitFileC, mUnitFileD));
	}
}
