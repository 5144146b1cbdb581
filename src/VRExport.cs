/*
 * Packages a room design and the asset files it references into zip archives, in one of three
 * forms: a plain archive, an outer zip holding that archive plus the viewer executable, or a
 * folder holding the archive, the viewer and an autorun script. Create picks the form from a type
 * string. Each form's Export builds the inner archive through the shared WriteArchive and writes
 * to mFileName.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ionic.Zip;

namespace LORDETRA
{
	class CRoomCompressedExport : CRoomExport
	{
		public CRoomCompressedExport(CRoom room, CStyleManager styles) : base(room, styles) { }

		/// <summary>
		/// The asset list is lowercased, has duplicates and blank names removed, and is sorted. For
		/// example, "\Models\A.3dm" and "\models\a.3dm" become a single entry. Handle models are
		/// only added when the style index is above zero.
		/// </summary>
		private List<string> GetFileList()
		{
			List<string> Files = mRoom.GetAssetList();
			if (mStyles.DoorHandleIndex > 0) {
				Files.Add(@"\Models\" + modMain.Def.HandleStyle(modMain.cMan.DoorHandleIndex) + ".3dm");
			}
			if (mStyles.DrawerHandleIndex > 0) {
				Files.Add(@"\Models\" + modMain.Def.HandleStyle(modMain.cMan.DrawerHandleIndex) + ".3dm");
			}

			List<string> Distinct = new List<string>();
			foreach (string FileName in Files) {
				if (!Distinct.Contains(FileName.ToLower()) & FileName != "") {
					Distinct.Add(FileName.ToLower());
				}
			}

			Distinct.Sort();
			return Distinct;
		}

		/// <summary>
		/// The design is first written to a temp file, then opened as the stream behind the design
		/// entry. Missing asset files are only logged and skipped, so the export still succeeds
		/// without them.
		/// </summary>
		protected void WriteArchive(System.IO.Stream stream)
		{
			string DesignFileName = modFunctions.GetTempFile();
			WriteDesign(DesignFileName);
			List<string> Files = GetFileList();

			using (ZipFile Archive = new ZipFile()) {
				modMain.LogMessage("Adding design");
				Archive.AddEntry("Design." + modMain.Def.FileExt, new System.IO.FileStream(DesignFileName, System.IO.FileMode.Open));
				foreach (string Name in Files) {
					modMain.LogMessage("Adding item " + Name);
					string FilePath = modMain.ExpandAssetPath(Name, false);
					modMain.LogMessage("  Expanded Path: " + FilePath);
					if (System.IO.File.Exists(FilePath)) {
						modMain.LogMessage("  File Exists");
						string DirPath = modMain.ExpandAssetPath(Name, true);
						modMain.LogMessage("  File Title: " + DirPath);
						// Cutting the path at its last backslash keeps only its folder part, which
						// becomes the entry's directory inside the archive. A path with no
						// backslash makes LastIndexOf return -1, and Remove then throws.
						Archive.AddFile(FilePath, DirPath.Remove(DirPath.LastIndexOf("\\")));
					} else {
						modMain.LogMessage("  File DOES NOT EXIST!");
					}
				}
				Archive.Save(stream);
			}
		}

		public override bool Export()
		{
			modMain.LogMessage("Exporting design to compressed file...");

			using (System.IO.Stream Stream = System.IO.File.Open(mFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write)) {
				WriteArchive(Stream);
			}

			modMain.LogMessage("Done.");
			return true;
		}

		/// <summary>
		/// Any unrecognised type string falls back to the plain archive export.
		/// </summary>
		public static CRoomCompressedExport Create(string type, CRoom room, CStyleManager styles)
		{
			switch (type) {
				case "Viewer":
					return new CRoomCompressedViewerExport(room, styles);
				case "Folder":
					return new CRoomFolderExport(room, styles);
				default:
					return new CRoomCompressedExport(room, styles);
			}
		}
	}

	class CRoomCompressedViewerExport : CRoomCompressedExport
	{
		public CRoomCompressedViewerExport(CRoom room, CStyleManager styles) : base(room, styles) { }

		public override bool Export()
		{
			// The viewer is checked before anything is written, so a missing executable leaves no
			// partial output file.
			if (!System.IO.File.Exists(modFunctions.AppPath() + @"\VRViewer.exe")) {
				throw new System.IO.FileNotFoundException("The VR Viewer software is missing from the installation.");
			}

			modMain.LogMessage("Exporting design to compressed viewer archive...");

			using (System.IO.MemoryStream ArchiveStream = new System.IO.MemoryStream()) {
				WriteArchive(ArchiveStream);
				// The position is rewound because WriteArchive leaves it at the end, and the outer
				// entry must read from the start; that reading happens during Save, inside this
				// using.
				ArchiveStream.Position = 0;

				using (ZipFile Archive = new ZipFile()) {
					modMain.LogMessage("Adding design archive");
					Archive.AddEntry("Design." + modMain.Def.ExportExt, ArchiveStream);
					modMain.LogMessage("Adding VR Viewer software");
					Archive.AddFile(modFunctions.AppPath() + @"\VRViewer.exe", "/");
					Archive.Save(mFileName);
				}
			}

			modMain.LogMessage("Done.");
			return true;
		}
	}

	class CRoomFolderExport : CRoomCompressedExport
	{
		public CRoomFolderExport(CRoom room, CStyleManager styles) : base(room, styles) { }

		public override bool Export()
		{
			modMain.LogMessage("Exporting design to folder...");
			string FolderPath = mFileName;

			// If the user cancels, nothing is written and the export reports false.
			if (!CheckOverwrite(FolderPath)) {
				return false;
			}

			modMain.LogMessage("Adding design archive");
			using (System.IO.Stream Stream = System.IO.File.Open(System.IO.Path.Combine(FolderPath, "Design." + modMain.Def.ExportExt), System.IO.FileMode.Create, System.IO.FileAccess.Write)) {
				WriteArchive(Stream);
			}

			modMain.LogMessage("Adding VR Viewer software");
			// Copy without an overwrite flag throws when the target exists, so any old copy is
			// deleted first; Delete does nothing when the file is absent.
			System.IO.File.Delete(FolderPath + @"\VRViewer.exe");
			System.IO.File.Copy(modFunctions.AppPath() + @"\VRViewer.exe", FolderPath + @"\VRViewer.exe");

			modMain.LogMessage("Adding autorun script");
			using (System.IO.StreamWriter Script = new System.IO.StreamWriter(FolderPath + @"\autorun.inf")) {
				Script.WriteLine("[autorun]");
				Script.WriteLine("open=VRViewer.exe");
			}

			modMain.LogMessage("Done.");
			return true;
		}

		private bool CheckOverwrite(string exportPath)
		{
			// The prompt appears only when the folder already has files or subfolders.
			if (System.IO.Directory.GetFiles(exportPath).Length == 0 & System.IO.Directory.GetDirectories(exportPath).Length == 0) {
				return true;
			}

			return MessageBox.Show("Are you sure you want to overwrite the contents of this folder?", "Viewer Export", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
		}
	}
}
