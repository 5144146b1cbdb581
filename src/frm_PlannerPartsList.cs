/*
 * Shows the parts list as page bitmaps stacked down a picture box and prints them. init must run
 * before the form loads, since Load asks the active view's parts list to render into pages and
 * then sizes the scroll bar. Paint draws every page shifted up by the scroll value, and each
 * scroll repaints the form. Printing sends one bitmap per printed page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LORDETRA
{
	partial class frm_PlannerPartsList
	{

		private void ButtonClose_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}

		private PlannerView activeView;
		private List<Image> pages = new List<Image>();
		private int scrollPosition = 0;
		private Point PAGE_DIMENSIONS = new Point(1000, 717);
		private int PAGE_SPACING = 15;

		public void init(PlannerView activeView)
		{
			//creates a first blank page
			pages.Add(new Bitmap(PAGE_DIMENSIONS.X, PAGE_DIMENSIONS.Y));
			this.activeView = activeView;
		}

		//Tries to draw the full list of parts to pages
		private void frm_PlannerPartsList_Load(System.Object sender, System.EventArgs e)
		{
			activeView.getPartsList().render(ref pages);
			resizeScrollBar();
		}

		private void drawToPage(Graphics g)
		{
			g.FillRectangle(Brushes.DarkGray, 0, 0, PictureBoxPartsList.Width, PictureBoxPartsList.Height);
			for (int x = 0; x <= pages.Count - 1; x++) {
				// Each page sits below x earlier pages plus x+1 gaps, so page 1 starts at 717 + 30
				// = 747, minus the scroll value.
				g.DrawImage(pages[x], 0, x * PAGE_DIMENSIONS.Y + (x + 1) * PAGE_SPACING - VScrollBarPartsList.Value);
			}
		}


		private void ToolStripButtonClose_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}


		private void PictureBoxPartsList_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
		{
			drawToPage(e.Graphics);
		}


		private void VScrollBarPartsList_Scroll(System.Object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			this.Refresh();
		}


		private void resizeScrollBar()
		{
			int pagestotalheight = pages.Count * PAGE_DIMENSIONS.Y + pages.Count * PAGE_SPACING;
			//top padding
			int totalHeightDifference = pagestotalheight - PictureBoxPartsList.Height;
			if (totalHeightDifference > 0)
				VScrollBarPartsList.Maximum = totalHeightDifference;
		}


		private void PictureBoxPartsList_Resize(object sender, EventArgs e)
		{
			resizeScrollBar();
		}

		private int currentPage = 0;
		private void printPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			e.Graphics.DrawImage(pages[currentPage], 0, 0);

			// HasMorePages stays false on the last page, which ends the print job.
			if (currentPage < pages.Count - 1) {
				currentPage += 1;
				e.HasMorePages = true;
			}
		}

		private void ToolStripButtonPrint_Click(System.Object sender, System.EventArgs e)
		{
			modMain.Printing = true;
			System.Drawing.Printing.PrintDocument PDoc = new System.Drawing.Printing.PrintDocument();
			PDoc.PrintController = new System.Drawing.Printing.StandardPrintController();
			PDoc.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(25, 25, 25, 25);

			// printPage advances this counter, so each print must start again from page 0.
			currentPage = 0;

			PrintDialog dlgSettings = new PrintDialog();
			dlgSettings.Document = PDoc;

			if (dlgSettings.ShowDialog() == DialogResult.OK) {
				Application.DoEvents();

				try {
					Cursor = Cursors.WaitCursor;

					PDoc.DefaultPageSettings.Landscape = false;

					PDoc.PrintPage += printPage;
					 PDoc.Print();

				} catch (Exception) {

				} finally {
					// The handler is removed in finally, so it is taken off even when Print
					// throws.
					PDoc.PrintPage -= printPage;
					this.Cursor = Cursors.Default;
				}
			}
			modMain.Printing = false;
		}
	}
}
