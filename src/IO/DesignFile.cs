/*
 * Holds a design file's version, customer, finishes and room entries, loads them through
 * DesignFileReader and writes them back through DesignFileWriter. The constructor reads only an
 * existing, non-empty file. The Set methods and WriteVersion replace entries before a Save, while
 * the Read methods turn the loaded entries into live room objects. ReadItems, ReadCWalls and
 * readPlanViews take an fMerge flag. When merging, walls are skipped, existing planner views are
 * kept, and loaded items are also put into modMain.Selection. The Read methods expect their entry
 * to be loaded, since a missing file leaves customer and room null.
 */
using System;
using System.IO;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using LORDETRA.IO.Readers;
using LORDETRA.IO.Writers;
using LORDETRA;

namespace LORDETRA.IO
{
	public class DesignFile : IFinishWriter, IFinishReader, ISaveable
	{
		string fileName;

		public FinishesEntry finishes;
		public CustomerEntry customer;
		public RoomEntry room;
		public VersionEntry version;

		internal DesignFile(string fileName)
		{
			version = new VersionEntry();
			this.fileName = fileName;
			if (File.Exists(fileName) && FileSystem.FileLen(fileName) > 0L) {
				Read();
			}
		}

		internal void Read()
		{
			ISaveable saver = this;
			DesignFileReader reader = new DesignFileReader(fileName, ref saver);
			finishes = reader.Finishes;
			version = reader.Version;
			customer = reader.Customer;
			room = reader.Room;
			reader.Close();

			// The reader is already closed here because Save rewrites the same file. A mismatch
			// with modMain.Encrypt converts the file once; a file the reader refused has no room to
			// save.
			if (room != null && reader.Encrypted != modMain.Encrypt) {
				if (reader.Encrypted) {
					modMain.LogMessage("File is encrypted but should not be, decrypting...");
				} else {
					modMain.LogMessage("File is not encrypted but should not be, encrypting...");
				}
				Save();
				modMain.LogMessage("Done");
			}
		}

		internal virtual void Save()
		{
			// The writer gets whatever entries are held, so an entry that was never read or set is
			// passed as null.
			DesignFileWriter writer = new DesignFileWriter(fileName);
			writer.SetVersion(version);
			writer.SetCustomer(ref customer);
			writer.SetFinishes(finishes);
			writer.SetRoom(room);
			writer.Save();
		}

		void ISaveable.Save()
		{
			Save();
		}

		public void WriteVersion(short fileVersion, short major, short minor)
		{
			version = new VersionEntry(fileVersion, major, minor);
		}

		public void SetCustomer(ref CRoom.TCustomer c)
		{
			customer = new CustomerEntry(c);
		}

		public void SetRoom(short PriceGroupIndex, short Flags, int CornWidth, int CornHeight, int PLHeight, int wUnitDFL, int lRailHeight, int surfHeight, int sDFL, int WorktopOverhang, List<CWall> colWalls, List<CItem> Items, List<CWorkTop> colWorktops, List<CCornice> colCornice, List<CScheduleEntry> colExtras, bool fSelection, Dictionary<string, PlannerView> views)
		{
			room = new RoomEntry(PriceGroupIndex, Flags, CornWidth, CornHeight, PLHeight, wUnitDFL, lRailHeight, surfHeight, sDFL, WorktopOverhang, colWalls, Items, colWorktops, colCornice, colExtras, fSelection, views);
		}

		internal CRoom.TCustomer ReadTCustomer()
		{
			// Only the four contact fields are copied into a fresh TCustomer, and customer must be
			// non-null here.
			CRoom.TCustomer c = new CRoom.TCustomer();
			c.Address = customer.Address;
			c.Name = customer.Name;
			c.Notes = customer.Notes;
			c.Phone = customer.Phone;
			return c;
		}

		internal void ReadCRoom(ref CRoom cRoom)
		{
			room.AddToCRoom(ref cRoom);
		}

		internal void ReadCWalls(ref List<CWall> colWalls, ref bool fMerge)
		{
			// A merge keeps the walls already in colWalls. Otherwise the loaded walls are appended
			// without clearing the list first.
			if (fMerge) {
				return;
			}
			List<CWall> walls = room.GetCWalls();
			foreach (CWall wall in walls) {
				colWalls.Add(wall);
			}
		}

		internal List<CScheduleEntry> ReadCScheduleEntries()
		{
			return room.GetExtrasCScheduleEntries();
		}

		internal void readPlanViews(CRoom cRoom, bool fMerge)
		{
			// Without a merge, the room's views are replaced. With one, the loaded views are added
			// after the existing ones.
			if (!fMerge) {
				cRoom.plannerViews.Clear();
			}
			foreach (PlannerViewEntry entry in room.getViews()) {
				PlannerView view = new PlannerView(entry.getTranslation(), entry.getRotation(), entry.getLineSize(), entry.getSideView(), entry.getRenderViewImage().getBounds(), entry.getRenderViewImage().getScale(), entry.getRenderCrossSectionImage().getBounds(), entry.getRenderCrossSectionImage().getScale(), entry.getRenderDrawingDetails().getBounds(), entry.getRenderDrawingDetails().getScale());
				view.title = entry.getTitle();
				view.description = entry.getDescription();
				view.company = entry.getCompany();
				view.author = entry.getAuthor();
				view.planDate = entry.getDate();
				view.viewScale = entry.getScale();
				view.viewXOffset = entry.getXOffset();
				view.viewyOffset = entry.getYOffset();

				foreach (LinePointPreviewComponentEntry lp in entry.getLinePoints()) {
					// A non-negative index links this point to one added earlier in the same view,
					// so a point must come after any point it references. An index of -1 starts a
					// line with no previous point.
					if (lp.getLastPointIndex() > -1) {
						view.addLinePoint(view.getLinePoint(lp.getLastPointIndex()), lp.getPoint());
					} else {
						view.addLinePoint(null, lp.getPoint());
					}
				}
				foreach (LabelPreviewComponentEntry l in entry.getLabels()) {
					view.addLabel(l.getText(), l.getPoint());
				}
				foreach (ImagePreviewComponentEntry im in entry.getImages()) {
					view.addImage(im.getFilename(), im.getPoint(), im.getScale());
				}
				// Keys follow the current count, so a room that already holds two views names the
				// next one view2.
				cRoom.plannerViews.Add("view" + cRoom.plannerViews.Count.ToString(), view);
			}
		}

		internal void ReadItems(CRoom cRoom, bool fMerge)
		{
			CItem item = null;
			foreach (UnitEntry entry in room.GetUnitEntries().Values) {
				TUnit unit = ReadUnit(entry.RecNo);
				// The first matching flag bit decides the type, so a unit with both ufMODEL and ufHOBSINK
				// set becomes a CModel. Quadrant units are recognised only by File1.
				if ((unit.Flags & modUnit.ufMODEL) > 0) {
					CModel cm = new CModel();
					cm.FileRead(entry, unit);
					item = cm;
				} else if ((unit.Flags & modUnit.ufHOBSINK) > 0) {
					CHobSink chs = new CHobSink();
					chs.FileRead(entry, unit);
					item = chs;
				} else if ((unit.Flags & modUnit.ufLIGHT) > 0) {
					CLight cl = new CLight();
					cl.FileRead(entry, unit);
					item = cl;
				} else if ((unit.Flags & modUnit.ufMobileMarker) > 0) {
					CMobileMarker mm = new CMobileMarker();
					mm.FileRead(entry, unit);
					item = mm;
				} else if (unit.File1 == "\\Quadrant") {
					CUnitQ cq = new CUnitQ();
					cq.FileRead(entry, unit);
					item = cq;
				} else {
					CUnit cu = new CUnit();
					cu.FileRead(entry, unit);
					item = cu;
				}

				// The non-short-circuit Or admits every unit except one coded MobMkr while HasPlus
				// returns false. When HasPlus returns true, markers load as well.
				if (!(unit.Code == "MobMkr") | modMain.HasPlus()) {
					if (fMerge) {
						// Merged items are selected before they are added to the room.
						modMain.Selection.AddItem(item);
					}
					cRoom.AddUnit(item);
				}
			}

			// Worktops and cornices come from separate room lists, follow the units and take the
			// same merge path.
			foreach (CWorkTop workTop in room.GetWorkTops()) {
				if (fMerge) {
					modMain.Selection.AddItem(workTop);
				}
				cRoom.AddUnit(workTop);
			}

			foreach (CCornice cornice in room.GetCornices()) {
				if (fMerge) {
					modMain.Selection.AddItem(cornice);
				}
				cRoom.AddUnit(cornice);
			}
		}

		internal TUnit ReadUnit(long RecNo)
		{
			// Each call fetches the unit entries again, looks up RecNo and converts that entry to
			// a TUnit.
			return room.GetUnitEntries()[RecNo].ToTUnit();
		}

		//Finish entries

		public void SetFinishes(TFinish[] mFinishes, short DoorStyleIndex, short DoorHandleIndex, short DrawerHandleIndex, int Flags)
		{
			finishes = new FinishesEntry(mFinishes, DoorStyleIndex, DoorHandleIndex, DrawerHandleIndex, Flags);
		}

		public void ReadRoomFinishes(CStyleManager cStyleManager)
		{
			// This is the same conversion as in the defaults file: Count slots are filled in list
			// order, then the three indices and Flags are copied across.
			TFinish[] Finishes = new TFinish[finishes.finishes.Count - 1 + 1];
			int index = 0;
			foreach (FinishEntry entry in finishes.finishes) {
				Finishes[index] = entry.ToTFinish();
				index++;
			}
			cStyleManager.Finishes = Finishes;
			cStyleManager.DoorStyleIndex = finishes.DoorStyleIndex;
			cStyleManager.DoorHandleIndex = finishes.DoorHandleIndex;
			cStyleManager.DrawerHandleIndex = finishes.DrawerHandleIndex;
			cStyleManager.Flags = finishes.Flags;
		}
	}
}
