/*
 * Writes a room design to a file. The caller sets FileName and IncludeSelection, then calls
 * Export, which passes the stored name to WriteDesign. WriteDesign writes a version header, then
 * the room (limited to the selection when IncludeSelection is true), then the styles, and saves.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Security.Cryptography;
using Microsoft.VisualBasic.CompilerServices;
using LORDETRA.My;

namespace LORDETRA
{
	internal class CRoomExport
	{
		protected CRoom mRoom;
		protected CStyleManager mStyles;
		protected string mFileName;
		protected bool mSelection;

		public string FileName
		{
			get
			{
				{
					return mFileName;
				}
			}
			set
			{
				{
					mFileName = value;
				}
			}
		}

		public bool IncludeSelection
		{
			get
			{
				{
					return mSelection;
				}
			}
			set
			{
				{
					mSelection = value;
				}
			}
		}

		public CRoomExport(CRoom room, CStyleManager styles)
					: base()
		{
			mRoom = room;
			mStyles = styles;
		}

		public virtual bool Export()
		{
			WriteDesign(mFileName);
			// True whenever WriteDesign returns without throwing.
			bool functionReturnValue = true;
			return functionReturnValue;
		}

		protected void WriteDesign(string fileName)
		{
			LORDETRA.IO.DesignFile f = new LORDETRA.IO.DesignFile(fileName);
            checked
            {
                // The checked block makes the short casts throw OverflowException if the
                // application's major or minor version exceeds 32767.
                f.WriteVersion(10, (short)LORDETRA.My.MyProject.Application.Info.Version.Major, (short)LORDETRA.My.MyProject.Application.Info.Version.Minor);
            }
			mRoom.FileWrite(f, mSelection);
			mStyles.FileWrite(f);
			f.Save();
		}
	}
}
