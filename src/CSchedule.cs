/*
 * Builds a priced schedule from design items plus chosen extras, shows it in a DataGridView and
 * prints it page by page. Items with the same code merge into one entry with a quantity. Each
 * entry is priced from its own custom price, or else from the unit list and then the light list.
 * Extras are passed in through Init and then added, changed or removed through grid rows, and each
 * of those calls redraws with FillGrid. Grid rows and entries are linked through RowNo, which
 * FillGrid assigns and which the indexer and EnableRow read back. Printing keeps its paging state
 * in fields between PrintPage calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Microsoft.VisualBasic;

using Microsoft.VisualBasic.CompilerServices;
namespace LORDETRA
{
	public class CSchedule
    {
		/// <summary>
		/// Column index passed to UnitList.Price, and the letter shown in the printed "Price Group"
		/// line, where 0 prints "A".
		/// </summary>
		public int RangeIndex;
        /// <summary>
        /// A 1-based VB Collection that is created only in Init, so Init must run before Add,
        /// AddItem, CanExport or FillGrid.
        /// </summary>
        private Collection mEntries;
        private List<CScheduleEntry> mExtras;
		/// <summary>
		/// Grid index of the empty row used to pick a new extra; a build in FillGrid sets it and
		/// AddExtra and RemoveExtra move it.
		/// </summary>
		int mRowNextExtra;
		/// <summary>
		/// Bold version of the grid font for editable cells; it exists only after a FillGrid build.
		/// </summary>
		DataGridViewCellStyle mCellStyle;
		/// <summary>
		/// X offsets of the five print columns: 0 and 1 are left edges, while 2 to 4 are right
		/// edges because PrintRow right-aligns those columns.
		/// </summary>
		float[] mxCol = new float[5];
		string mFileName;
		string mPermGuid;

		public CSchedule()
		{
			mPermGuid = System.Guid.NewGuid().ToString();
		}

		public CSchedule(string fileName)
		{
			modMain.LogMessage("Schedule for design file " + fileName);
			mFileName = fileName;
			// Hashing the file name gives the same value for the same design file, whereas the
			// default constructor uses a random GUID.
			mPermGuid = modFunctions.HashData(mFileName);
		}

		public bool CanExport { 

            // & binds tighter than |, so this is true when any entry exists, or when extras export
            // is on and any extra exists.
            get { return mEntries.Count > 0 | modMain.Def.ExportExtras & mExtras.Count > 0; }
        }

		public string PermGuid {
            get { return mPermGuid; }
        }

        public Collection Entries {
            get { return mEntries; }
        }
		public Collection EntriesSorted {
			get {
				// A new collection is built on each read, but it holds the same entry objects.
				Collection tmp = new Collection();
				sortEntriesByPrice(mEntries, ref tmp);
				return tmp;
			}
		}
        public List<CScheduleEntry> Extras {
            get { return mExtras; }
        }

		public int RowNextExtra {
			get { return mRowNextExtra; }
		}

		public void Init(ref List<CScheduleEntry> Extras)
		{
			// The list is kept by reference, so extras added or removed later also change the
			// caller's list.
			mExtras = Extras;
			mEntries = new Collection();

			foreach (CScheduleEntry i in mExtras)
			{
				TExtra extra = modMain.XList.GetExtraByCode(i.Code);
				// A code that XList cannot match comes back with an empty code, so that extra gets
				// a free price and a plain text cell instead of a combo.
				if (Operators.CompareString(extra.Code, "", false) == 0) {
					i.CustomPrice = true;
					i.UseCombo = false;
				} else {
					if (extra.FixedCost) {
						i.CustomPrice = false;
						i.Price = extra.Cost;
					} else {
						i.CustomPrice = true;
					}
					i.UseCombo = true;
				}
			}
		}

		/// <summary>
		/// Items whose UserCode equals an existing entry's code (case-sensitive) only raise that
		/// entry's quantity by one. The item's own price is kept only when both lists report a
		/// custom price; otherwise prices are looked up when the schedule is shown or printed.
		/// </summary>
		public void Add(CItem item)
		{
			var entry = new CScheduleEntry();
			entry.Code = item.UserCode;
			entry.Description = item.Description;
			foreach (CScheduleEntry c in mEntries) {
				if (Operators.CompareString(entry.Code, c.Code, false) == 0) {
					c.Quantity += 1;
					return;
				}
			}
			entry.Quantity = 1;
			if (modMain.UnitList.CustomPrice(item.UserCode) && modMain.LightList.CustomPrice(item.UserCode) ) {
				entry.CustomPrice = true;
				entry.Price = item.Price;
			}
			mEntries.Add(entry);
		}

		/// <summary>
		/// Uses the same merge rule as Add, but also keeps the item's code and dimensions; on a
		/// merge these stay as they were on the first item.
		/// </summary>
		public void AddItem(CItem item)
		{
			var entry = new CScheduleEntry();
			entry.Code = item.UserCode;
			entry.Description = item.Description;
			entry.OriginalCode = item.Code;
			entry.Width = item.Width;
			entry.Depth = item.Depth;
			entry.Height = item.Height;
			foreach (CScheduleEntry c in mEntries) {
				if (Operators.CompareString(entry.Code, c.Code, false) == 0) {
					c.Quantity += 1;
					return;
				}
			}
			entry.Quantity = 1;
			if (modMain.UnitList.CustomPrice(item.UserCode) && modMain.LightList.CustomPrice(item.UserCode) ) {
				entry.CustomPrice = true;
				entry.Price = item.Price;
			}
			mEntries.Add(entry);
		}

		/// <summary>
		/// Selection sort, ascending by price: each pass removes the cheapest remaining entry and
		/// appends it. Prices 5, 3, 3 come out as the first 3, the second 3, then 5.
		/// </summary>
		private void sortEntriesByPrice(Collection entries_unsorted, ref Collection entries_sorted)
		{			
			Collection tmpCol = new Collection();
            foreach (CScheduleEntry c in entries_unsorted) {
				tmpCol.Add(c);
            }

			while (tmpCol.Count > 0) {
                // Counting starts at 1 because Collection.Remove takes a 1-based index.
                int i = 1;		
				int ind = 0;
				CScheduleEntry best = null;
				foreach (CScheduleEntry c in tmpCol) {
					if (best == null) {
						best = c;
                        ind = i; 
					} else {
                        float p1;

						if (c.CustomPrice) {
							p1 = c.Price;
						}
						else {
							// A list price of zero falls through to the light list, priced by the
							// room's price group.
							p1 = modMain.UnitList.Price(c.Code, RangeIndex);
							if(p1 == 0 ) p1 = modMain.LightList.Price(c.Code, modMain.Room.PriceGroupIndex);
						}

						float p2;

						if (best.CustomPrice) {
							p2 = best.Price;
						}
						else {
							p2 = modMain.UnitList.Price(best.Code, RangeIndex);
							if(p2 == 0 ) p2 = modMain.LightList.Price(best.Code, modMain.Room.PriceGroupIndex);
						}

						// The strict comparison keeps the earlier entry on a tie, so equal prices
						// stay in input order.
						if (p1 < p2) {
							best = c;
                            ind = i;
						}
					}
                    i = checked(i + 1);
				}
				tmpCol.Remove(ind);
				entries_sorted.Add(best);
			}
		}

		/// <summary>
		/// With fBuild the rows are created; without it, the rows from an earlier build are
		/// refilled, so the counts must still match. For 2 entries and 1 extra with VAT, the layout
		/// is: rows 0–1 entries, 2 Units Total, 3 blank, 4 extra, 5 new-extra row, 6–8 Sub Total,
		/// VAT and Total.
		/// </summary>
		public void FillGrid(ref DataGridView Grid, bool fBuild = false, bool sortPrice = false)
		{
			int recNo = 0;
			if (fBuild) {
				// This covers only the entries plus the Units Total and blank rows; the extras and
				// the rows below are added further down.
				Grid.RowCount = checked(mEntries.Count + 2);
				mCellStyle = new DataGridViewCellStyle();
				mCellStyle.BackColor = SystemColors.Window;
				mCellStyle.SelectionBackColor = SystemColors.Window;
				mCellStyle.Font = new Font(Grid.Font, FontStyle.Bold);
			}

            Collection entriesToDisplay = new Collection();
            if (sortPrice)
            {
				sortEntriesByPrice(mEntries, ref entriesToDisplay);
			} else {
                entriesToDisplay = mEntries;
            }
			float total = 0;
            foreach (CScheduleEntry i in entriesToDisplay) {
				var entry = i;
				float price;
				if (entry.CustomPrice) {
					price = entry.Price;
				} else {
					price = modMain.UnitList.Price(entry.Code, RangeIndex);
					if (price == 0) {
						price = modMain.LightList.Price(entry.Code, modMain.Room.PriceGroupIndex);
					}
				}
				// RowNo follows display order, so sorting changes which entry the indexer,
				// EnableRow and the extra methods find at a row.
				entry.RowNo = recNo;
				var entryRow = Grid.Rows[recNo];
				FillRow(ref entryRow, entry.Code, entry.Description, Conversions.ToString(entry.Quantity), modFunctions.Format2DP(price) , modFunctions.Format2DP((entry.Quantity * price)) );
				total += entry.Quantity * price;
				recNo = checked(recNo + 1);
            }

			// The label goes in the price column and the amount in the total column.
			var row = Grid.Rows[recNo];
			FillRow(ref row, "", "", "", "Units Total", modFunctions.Format2DP(total));
			row = Grid.Rows[checked(recNo + 1)];
			FillRow(ref row, "", "", "", "", "");

			recNo = checked(recNo + 2);
			// Extras use their stored price with no list lookup, and they add to the same running
			// total as the units.
			foreach (CScheduleEntry i in mExtras) {
				var extra = i;
				if (fBuild) {
					Grid.Rows.Add(RowForExtra(i.UseCombo));
				}
				extra.RowNo = recNo;
				row = Grid.Rows[recNo];
				FillRow(ref row, extra.Code, extra.Description, Conversions.ToString(extra.Quantity), modFunctions.Format2DP(extra.Price), modFunctions.Format2DP(extra.Quantity * extra.Price));
				total += extra.Quantity * extra.Price;
				recNo = checked(recNo + 1);
			}

			if (fBuild) {
				// Rows.Add returns the new row's index; the blank FillRow below writes into that
				// same row.
				mRowNextExtra = Grid.Rows.Add(RowForExtra());
			}
			row = Grid.Rows[recNo];
			FillRow(ref row, "", "", "", "", "");
            recNo = checked(recNo + 1);

			if (modMain.Def.AddVAT) {
				if (fBuild) {
					Grid.RowCount = checked(Grid.RowCount + 3);
				}
				row = Grid.Rows[recNo];
				FillRow(ref row, "", "", "", "Sub Total", modFunctions.Format2DP(total));
				row = Grid.Rows[checked(recNo + 1)];
				// With a total of 100 and VATRate 20, VAT shows 20 and Total shows 120.
				FillRow(ref row, "", "", "", "VAT", modFunctions.Format2DP(total * modMain.Def.VATRate / 100f));
				row = Grid.Rows[checked(recNo + 2)];
				FillRow(ref row, "", "", "", "Total", modFunctions.Format2DP(total * (1f + modMain.Def.VATRate / 100f)));
			} else {
				if (fBuild) {
					Grid.RowCount = checked(Grid.RowCount + 1);
				}
				row = Grid.Rows[recNo];
                FillRow(ref row, "", "", "", "Total", modFunctions.Format2DP(total));
			}

			if (fBuild) {
				EnableAllRows(ref Grid);
			}
		}

		/// <summary>
		/// Cells in edit mode are skipped, so a refresh does not overwrite what the user is typing.
		/// </summary>
		private void FillRow(ref DataGridViewRow Row, string V0, string V1, string V2, string V3, string V4)
		{
			if (!Row.Cells[0].IsInEditMode) Row.Cells[0].Value = V0;
			if (!Row.Cells[1].IsInEditMode) Row.Cells[1].Value = V1;
			if (!Row.Cells[2].IsInEditMode) Row.Cells[2].Value = V2;
			if (!Row.Cells[3].IsInEditMode) Row.Cells[3].Value = V3;
			if (!Row.Cells[4].IsInEditMode) Row.Cells[4].Value = V4;
		}
		/// <summary>
		/// Builds six cells: a code cell (an XList combo or plain text), four text cells and a
		/// Remove button. The combo takes mCellStyle from a build.
		/// </summary>
		private DataGridViewRow RowForExtra(bool UseCombo = true) { 
			var rtn = new DataGridViewRow();
            if (UseCombo)
            {
				var combo = new DataGridViewComboBoxCell();
				modMain.XList.BuildUnitList(combo);
				combo.Style.ApplyStyle(mCellStyle);
				rtn.Cells.Add(combo);
            } else
            {
				rtn.Cells.Add(new DataGridViewTextBoxCell());
			}
			rtn.Cells.Add(new DataGridViewTextBoxCell());
			rtn.Cells.Add(new DataGridViewTextBoxCell());
			rtn.Cells.Add(new DataGridViewTextBoxCell());
			rtn.Cells.Add(new DataGridViewTextBoxCell());
			var btn = new DataGridViewButtonCell() { Value = "Remove" };
			rtn.Cells.Add(btn);
			return rtn;
        }

		private void EnableAllRows(ref DataGridView Grid)
		{
			int recNo = 0;
			foreach (DataGridViewRow i in Grid.Rows) {
				EnableRow(ref Grid, recNo);
				recNo = checked(recNo + 1);
			}
		}

		private void EnableRow(ref DataGridView Grid, int RowNo)
		{
			// Makes a code combo editable on any row, then unlocks quantity and price according to
			// the entry at that row.
			if (Grid.Rows[RowNo].Cells[0] is DataGridViewComboBoxCell) {
				Grid.Rows[RowNo].Cells[0].ReadOnly = false;
			}
            // On the new-extra row, quantity and price stay read-only until an extra is chosen.
            if (RowNo == mRowNextExtra)
            {
				Grid.Rows[RowNo].Cells[2].ReadOnly = true;
				Grid.Rows[RowNo].Cells[3].ReadOnly = true;
				return;
            }
			var entry = this[RowNo];
			// Total and blank rows have no entry and keep their defaults.
			if(entry == null) return;
			if (entry.CustomPrice) {
				Grid.Rows[RowNo].Cells[3].ReadOnly = false;
				Grid.Rows[RowNo].Cells[3].Style.ApplyStyle(mCellStyle);
			}
			// An extra's quantity is editable, but a fixed-cost extra's price is locked and shown
			// in the default style.
			if (entry.IsExtra) {
				Grid.Rows[RowNo].Cells[2].ReadOnly = false;
				Grid.Rows[RowNo].Cells[2].Style.ApplyStyle(mCellStyle);
				if (!entry.CustomPrice) {
					Grid.Rows[RowNo].Cells[3].ReadOnly = true;
					Grid.Rows[RowNo].Cells[3].Style.ApplyStyle(Grid.DefaultCellStyle);
				}
			}
		}

		/// <summary>
		/// RecNo indexes XList. The new-extra row becomes the new extra's row, and a fresh
		/// new-extra row is inserted below it: with the old row at 5, the extra gets RowNo 5 and
		/// the new row is 6. Both rows are enabled, then FillGrid refreshes values without
		/// rebuilding.
		/// </summary>
		public void AddExtra(ref DataGridView Grid, int RecNo)
		{
			var entry = new CScheduleEntry();
			var uOption = modMain.XList[RecNo];
			entry.Code = Strings.Trim(uOption.Code);
			entry.Description = Strings.Trim(uOption.Description);
			entry.Quantity = 1;
			entry.IsExtra = true;
			entry.Price = uOption.Cost;
			entry.RowNo = mRowNextExtra;
			// A fixed-cost extra keeps the XList cost; any other extra gets an editable price.
			entry.CustomPrice = !uOption.FixedCost;
			entry.UseCombo = true;
			mExtras.Add(entry);
			mRowNextExtra = checked(mRowNextExtra + 1);

			Grid.Rows.Insert(mRowNextExtra, RowForExtra(true));
			EnableRow(ref Grid, checked(mRowNextExtra - 1));
			EnableRow(ref Grid, mRowNextExtra);
			FillGrid(ref Grid);
		}

        /// <summary>
        /// Replaces the first extra at RowNo with XList option RecNo; its quantity is kept.
        /// </summary>
        public void ChangeExtra(ref DataGridView Grid, int RecNo, int RowNo)
        {

            var uOption = modMain.XList[RecNo];
			foreach(var entry in mExtras) {
                if (entry.RowNo == RowNo) {
					entry.Code = Strings.Trim(uOption.Code); 
                    entry.Description = Strings.Trim(uOption.Description);
                    entry.Price = uOption.Cost;
                    entry.CustomPrice = !uOption.FixedCost;
                    break;
                }
			}

			EnableRow(ref Grid, RowNo);
			FillGrid(ref Grid);
		}

        public void RemoveExtra(ref DataGridView Grid, int RowNo)
        {
			for (int i = 0; i <= mExtras.Count - 1; i++) {
				if (mExtras[i].RowNo == RowNo) {
					mExtras.RemoveAt(i);
					break;
				}
			}
			Grid.Rows.RemoveAt(RowNo);
			// Rows below the removed one move up by one, so the new-extra row index drops too;
			// FillGrid then renumbers RowNo.
			mRowNextExtra = checked(mRowNextExtra - 1);
			FillGrid(ref Grid);
		}

		/// <summary>
		/// Searches entries first, then extras, and returns null for total and blank rows.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("Entry")]
		public CScheduleEntry this[int RowNo]
		{
			get {
				foreach (CScheduleEntry entry in mEntries) {
					if (entry.RowNo == RowNo) return entry;
				}
				foreach (CScheduleEntry entry in mExtras) {
					if (entry.RowNo == RowNo) return entry;
				}
				return null;
			}
		}

        /// <summary>
        /// The minus sign goes before the currency symbol: -5 gives "-" + Currency + Format2DP(5).
        /// </summary>
        private static string FormatCurrency(float Amount)
		{
            string rtn;
			if (Amount < 0) {
				rtn = "-" + modMain.Def.Currency + modFunctions.Format2DP(Math.Abs(Amount));
			} else {
				rtn = modMain.Def.Currency + modFunctions.Format2DP(Amount);
			}

            return rtn;
		}

		/// <summary>
		/// These fields carry print state across PrintPage calls: rows still to print, and whether
		/// the next call starts a new job.
		/// </summary>
		bool fNewPage = true;
		ArrayList DetailArray = new ArrayList();
		float rowHeight;
		/// <summary>
		/// On the first page, the columns are measured and the rows assembled; each page prints the
		/// rows that fit and keeps the rest for the next call.
		/// </summary>
		public void PrintSchedule(object sender, PrintPageEventArgs e)
		{
			float yPos;
			Graphics g = e.Graphics;
			ArrayList pendingRows = new ArrayList();

			if(fNewPage) {
				var tmpFont = new Font("Arial", 10, FontStyle.Regular);
				float width1;
				float width2;
				float width5;
				try {
					// The code column is the width of 15 letters and each numeric column the width
					// of 8 digits; the description column gets the rest of the margin width.
					SizeF len = g.MeasureString(new string('A', 15), tmpFont);
					width1 = len.Width;
					len = g.MeasureString(new string('7', 8), tmpFont);
					width5 = len.Width;
					width2 = e.MarginBounds.Width - (width1 + 3 * width5);
					rowHeight = tmpFont.Height;
				} finally {
					if (tmpFont != null) {
						((IDisposable)tmpFont).Dispose();
					}
				}
				mxCol[0] = 0;
				mxCol[1] = width1;
				mxCol[2] = width1 + width2 + width5;
				mxCol[3] = width1 + width2 + 2 * width5;
				mxCol[4] = width1 + width2 + 3 * width5;

				// The first page starts 150 units down, and later pages start at 0.
				yPos = 150;
				AssemblePrint(ref DetailArray);
			} else {
				yPos = 0;
			}
            foreach (DetailRow row in DetailArray)
            {
                // Once a row does not fit, yPos stops growing, so that row and every row after it
                // move to the next page in order.
                if ((yPos + rowHeight) < e.MarginBounds.Height)
                {
                    PrintRow(g, row, yPos);
                    yPos += rowHeight;
                }
                else
                {
                    pendingRows.Add(row);
                }
            }
			if(pendingRows.Count > 0) {
				e.HasMorePages = true;
				fNewPage = false;
				DetailArray = pendingRows;
			} else {
				// Resetting here makes the next print job assemble the rows again from current
				// data.
				e.HasMorePages = false;
				fNewPage = true;
				DetailArray.Clear();
			}
		}

		/// <summary>
		/// Appends, in order: customer lines, price group, column headings, units, Units Total,
		/// extras, then totals with or without VAT. The total runs on over the extras.
		/// </summary>
		private void AssemblePrint(ref ArrayList Rows)
		{
			DetailRow tmpRow;
			if (modMain.Room.CustomerName.Length > 0) {
				tmpRow = new DetailRow(modMain.Room.CustomerName);
				Rows.Add(tmpRow);
			}
			if (modMain.Room.CustomerAddress.Length > 0) {

				string[] tmpSplit = Strings.Split(modMain.Room.CustomerAddress, "\r\n");
				int from = Information.LBound(tmpSplit, 1);
				int to = Information.UBound(tmpSplit, 1);
				for (int i = from; i <= to; i = checked(i + 1)) {
					tmpRow = new DetailRow(tmpSplit[i]);
					Rows.Add(tmpRow);
				}
			}
			// The blank separator is added only when customer lines were added.
			if (Rows.Count > 0) {
				tmpRow = new DetailRow("");
				Rows.Add(tmpRow);
			}
			string tmpStr = "Price Group " + Strings.Mid("ABCDEFGHIJKLMNOPQRSTUVWXYZ", checked(RangeIndex + 1), 1);
			tmpRow = new DetailRow(tmpStr);
			Rows.Add(tmpRow);
			tmpRow = new DetailRow("");
			Rows.Add(tmpRow);

			tmpRow = new DetailRow("");
			Rows.Add(tmpRow);
			tmpRow = new DetailRow("Code", "Description", "Qty.", "Price", "Total", FontStyle.Underline);
			Rows.Add(tmpRow);
			tmpRow = new DetailRow("");
			Rows.Add(tmpRow);

			Collection tmpCol = new Collection();
			// Entries are sorted by price only when RangeIndex is 14.
			if (RangeIndex == 14) {
				sortEntriesByPrice(mEntries, ref tmpCol);
			} else {
				tmpCol = mEntries;
			}

            float total = 0f;
            foreach (CScheduleEntry i in tmpCol) {
				var entry = i;
                float price;

				if (entry.CustomPrice) {
					price = entry.Price;
                } else {
					price = modMain.UnitList.Price(entry.Code, RangeIndex);
					if(price == 0 ) price = modMain.LightList.Price(entry.Code, modMain.Room.PriceGroupIndex);
				}

				tmpRow = new DetailRow(entry.Code, entry.Description, Conversions.ToString(entry.Quantity), FormatCurrency(price), FormatCurrency(entry.Quantity * price), FontStyle.Regular);
				Rows.Add(tmpRow);
				total += entry.Quantity * price;
				entry = null;
            }

			tmpRow = new DetailRow("", "", "", "Units Total", FormatCurrency(total));
			Rows.Add(tmpRow);
			tmpRow = new DetailRow("");
			Rows.Add(tmpRow);

			foreach (CScheduleEntry i in mExtras) {
                var entry = i;
				tmpRow = new DetailRow(entry.Code, entry.Description, Conversions.ToString(entry.Quantity), FormatCurrency(entry.Price), FormatCurrency(entry.Quantity * entry.Price), FontStyle.Regular);
                Rows.Add(tmpRow);
				total += entry.Quantity * i.Price;
                entry = null;
            }
			tmpRow = new DetailRow("");
			Rows.Add(tmpRow);
			if (modMain.Def.AddVAT) {
				tmpRow = new DetailRow("", "", "", "Sub Total", FormatCurrency(total));
				Rows.Add(tmpRow);
				tmpRow = new DetailRow("", "", "", "VAT", FormatCurrency(total * modMain.Def.VATRate / 100f));
				Rows.Add(tmpRow);
				tmpRow = new DetailRow("", "", "", "Total", FormatCurrency(total * (1f + modMain.Def.VATRate / 100f)), FontStyle.Bold);
				Rows.Add(tmpRow);
			} else {
				tmpRow = new DetailRow("", "", "", "Total", FormatCurrency(total), FontStyle.Bold);
				Rows.Add(tmpRow);
			}
		}

		/// <summary>
		/// One printed line: five column texts and a font style.
		/// </summary>
		private struct DetailRow
		{
			public string[] Text;
			public FontStyle Style;

			public DetailRow(string argText1, string argText2, string argText3, string argText4, string argText5, FontStyle argStyle = FontStyle.Regular)
			{
                Text = new string[5];
				Text[0] = argText1;
                Text[1] = argText2;
                Text[2] = argText3;
                Text[3] = argText4;
                Text[4] = argText5;
                Style = argStyle;
			}

			/// <summary>
			/// Columns 1 to 4 stay null, and PrintRow skips them.
			/// </summary>
			public DetailRow(string argtext1)
			{
				Text = new string[5];
				Text[0] = argtext1;
				Style = FontStyle.Regular;
			}
		}

		private void PrintRow(Graphics g, DetailRow row, float Y)
		{
			Font tmpFont = new Font("Arial", 10, row.Style);
			try {
				StringFormat tmpFormat = new StringFormat();
				try {
					tmpFormat.LineAlignment = StringAlignment.Near;
					int i = 0;
					do {
						if (row.Text[i] != null && row.Text[i].Length > 0) {
							// Columns 2 to 4 are right-aligned to their mxCol edge; columns 0 and
							// 1 start at it.
							if (i > 1) {
								tmpFormat.Alignment = StringAlignment.Far;
							} else {
								tmpFormat.Alignment = StringAlignment.Near;
							}
							g.DrawString(row.Text[i], tmpFont, Brushes.Black, mxCol[i], Y, tmpFormat);
						}
						i = checked(i + 1);
					} while (i <= 4);
					return;
				} finally {
					if (tmpFormat != null) {
						((IDisposable)tmpFormat).Dispose();
					}
				}
			} finally {
				if (tmpFont != null) {
					((IDisposable)tmpFont).Dispose();
				}
			}
		}
    }

	/// <summary>
	/// Base for exporters: it holds the schedule and a split-quantity flag, and each subclass
	/// implements Export.
	/// </summary>
	internal abstract class CScheduleExport
    {
        protected CSchedule mSchedule;
        protected bool mSplitQty;

        public CScheduleExport(CSchedule schedule)
        {
            mSchedule = schedule;
        }

        public bool SplitQuantity {
			get { return mSplitQty; }
			set { mSplitQty = value; }
		}

        public abstract bool Export();

    }
}
