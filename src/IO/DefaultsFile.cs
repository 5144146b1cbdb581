/*
 * Loads and stores a defaults file that holds a version entry and a finishes entry, and passes the
 * finishes to a CStyleManager. The constructor reads the file only when it exists and is not
 * empty. Read takes both entries from DefaultsFileReader and rewrites the file through Save when
 * its encryption state differs from modMain.Encrypt.
 */
using System;
using System.IO;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using LORDETRA.IO.Readers;
using LORDETRA.IO.Writers;

namespace LORDETRA.IO
{
	class DefaultsFile : IFinishWriter, IFinishReader, ISaveable
	{
		string fileName;

		public FinishesEntry finishes;
		public VersionEntry version;

		internal DefaultsFile(string fileName)
		{
			// A default version is set first, so a missing or empty file still leaves Save a
			// version to write.
			version = new VersionEntry();
			this.fileName = fileName;
			if (File.Exists(fileName) && FileSystem.FileLen(fileName) > 0L) {
				Read();
			}
		}

		internal void Read()
		{
			ISaveable saver = this;
			DefaultsFileReader reader = new DefaultsFileReader(fileName, ref saver);
			version = reader.Version;
			finishes = reader.Finishes;
			reader.Close();

			// Only a mismatch triggers a rewrite, so a file already in the wanted state is left
			// untouched.
			if (reader.Encrypted != modMain.Encrypt) {
				if (reader.Encrypted) {
					modMain.LogMessage("File is encrypted but should not be, decrypting...");
				} else {
					modMain.LogMessage("File is not encrypted but should not be, encrypting...");
				}
				Save();
			}
		}

		public void WriteVersion(short fileVersion, short major, short minor)
		{
			version = new VersionEntry(fileVersion, major, minor);
		}

		public void SetFinishes(TFinish[] mFinishes, short DoorStyleIndex, short DoorHandleIndex, short DrawerHandleIndex, int Flags)
		{
			finishes = new FinishesEntry(mFinishes, DoorStyleIndex, DoorHandleIndex, DrawerHandleIndex, Flags);
		}

		internal virtual void Save()
		{
			DefaultsFileWriter writer = new DefaultsFileWriter(fileName);
			writer.SetVersion(version);
			writer.SetFinishes(finishes);
			writer.Save();
		}

		void ISaveable.Save()
		{
			Save();
		}

		public void ReadRoomFinishes(CStyleManager cStyleManager)
		{
			// Count - 1 + 1 equals Count, so three finish entries give a three-slot array filled
			// in list order. finishes must already be set by Read or SetFinishes, because a
			// missing file leaves it null.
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
