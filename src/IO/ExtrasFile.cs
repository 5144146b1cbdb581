/*
 * Keeps an extras list file as a header plus a dictionary of entries keyed by record number, and
 * reads it as soon as it is constructed. As with the other files, a mismatch with modMain.Encrypt
 * rewrites the file. Add, Replace and Remove change only the in-memory entries until Save hands
 * them to ExtrasListWriter.
 */
using System.IO;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using LORDETRA.IO.Readers;
using LORDETRA.IO.Writers;
using LORDETRA;

namespace LORDETRA.IO
{
	class ExtrasFile : ISaveable
	{
		public Dictionary<long, ExtraEntry> extraEntries;
		ExtraHeaderEntry extrasHeader;
		string fileName;

		public ExtrasFile(string fileName)
		{
			this.fileName = fileName;
			Read();
		}

		void Read()
		{
			ISaveable saver = this;
			ExtrasListReader reader = new ExtrasListReader(fileName, ref saver);
			extraEntries = reader.extraEntries;
			extrasHeader = reader.ExtraHeader;
			reader.Close();

			if (reader.Encrypted != modMain.Encrypt) {
				if (reader.Encrypted) {
					modMain.LogMessage("File is encrypted but should not be, decrypting...");
				} else {
					modMain.LogMessage("File is not encrypted but should not be, encrypting...");
				}
				Save();
			}
		}

		public void Save()
		{
			ExtrasListWriter writer = new ExtrasListWriter(fileName);
			writer.SetExtraHeader(extrasHeader);
			writer.setExtras(extraEntries);
			writer.Save();
		}

		public long FreeRecNo()
		{
			// Returns the lowest positive record number not in use, so keys 1, 2 and 4 give 3.
			long RecNo = 1L;
			while (extraEntries.ContainsKey(RecNo)) {
				RecNo++;
			}
			return RecNo;
		}

		internal void AddExtra(TExtra entry, long recNo)
		{
			AddExtra(new ExtraEntry(entry, recNo));
		}

		internal void AddExtra(ExtraEntry entry)
		{
			// Dictionary.Add throws on a RecNo that is already present. ReplaceExtra removes the
			// entry first, so it works whether or not the number exists.
			extraEntries.Add(entry.RecNo, entry);
		}

		internal void ReplaceExtra(TExtra entry, long recNo)
		{
			ReplaceExtra(new ExtraEntry(entry, recNo));
		}

		internal void ReplaceExtra(ExtraEntry entry)
		{
			extraEntries.Remove(entry.RecNo);
			AddExtra(entry);
		}

		internal void RemoveExtra(long recNo)
		{
			// Rebuilds the list, numbering the kept entries from 1 in enumeration order and
			// rewriting each entry's RecNo. Removing 2 from 1, 2, 3 leaves 1 and 2, with the old 3
			// becoming 2. An absent recNo still renumbers everything.
			Dictionary<long, ExtraEntry> newList = new Dictionary<long, ExtraEntry>();
			long RecNo = 0L;
			foreach (ExtraEntry entry in extraEntries.Values) {
				if (entry.RecNo != recNo) {
					RecNo++;
					entry.RecNo = RecNo;
					newList.Add(RecNo, entry);
				}
			}
			extraEntries = newList;
		}

		public int ExtrasCount()
		{
			return extraEntries.Count;
		}

		internal TExtra ReadExtra(long RecNo)
		{
			return extraEntries[RecNo].ToTExtra();
		}

		internal CExtrasList.THeader ReadExtraTHeader()
		{
			CExtrasList.THeader header = new CExtrasList.THeader();
			header.VerMajor = extrasHeader.Major;
			header.VerMinor = extrasHeader.Minor;
			return header;
		}
	}
}
