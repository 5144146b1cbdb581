/*
 * Builds, shows and prints a set of planner drawings for a room. Each drawing is a PlannerView
 * held in the views dictionary under keys such as "view0" and "view1". One working object,
 * activeView, is what the handlers change and what drawView renders through the shared
 * modMain.Draw2D. loadView copies a stored view into activeView, and save copies activeView back
 * into the stored view and redraws that view's list icon. From each view the form also renders a
 * page-sized preview image; these images fill the scrolling preview strip and, after the
 * parts-list pages, are sent to the printer by Print All. init must run before the form is shown,
 * and Draw2D's zoom and shift are saved on Load and put back on FormClosing.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace LORDETRA {
    public partial class frm_PlannerView : Form {
        /// <summary>
        /// Template slice line. calculateActiveSlice copies it on each call, so the template itself
        /// is never moved or rotated.
        /// </summary>
        private SliceLine sliceLine;
        /// <summary>
        /// The slice line placed at the active view's translation and rotated to its angle. It is
        /// rebuilt before every use: drawn red on the top plan and cut through the model in side
        /// view.
        /// </summary>
        private SliceLine activeSliceLine;
        /// <summary>
        /// The view being edited. Handlers change its scale, offsets, rotation and mode, and
        /// drawView renders it. Stored views only change when save or loadView calls setProperties.
        /// </summary>
        private PlannerView activeView;
        /// <summary>
        /// Key of the stored view that save writes back to and that the preview strip highlights.
        /// </summary>
        private string activeViewKey;
        /// <summary>
        /// Index of the ListViews item whose ImageIndex update_plan_view sets. loadView keeps it
        /// matched to activeViewKey.
        /// </summary>
        private int activekey;
        private Vec3 rotationOffset = new Vec3();
        /// <summary>
        /// True between MouseDown and MouseUp on PictureBox1, so MouseMove can drag the slice line.
        /// </summary>
        private bool mouseDown;
        /// <summary>
        /// The room's own plannerViews dictionary rather than a copy, so a view added here is added
        /// to the room.
        /// </summary>
        private Dictionary<string, PlannerView> views;
        /// <summary>
        /// Bitmap of sideViewDimensions that drawView renders into and draw_plan copies onto
        /// PictureBox2 or a plan image.
        /// </summary>
        private Bitmap backbuffer;
        /// <summary>
        /// Icon list shared by ListViews. Each view stores the index of its icon through
        /// setIconIndex.
        /// </summary>
        private ImageList images;
        /// <summary>
        /// drawView clears and redraws only while this is true, so each caller sets it just before
        /// drawing.
        /// </summary>
        private bool fullRender = true;

        //preview section
        private Dictionary<string, Image> plannerPreviewImages;
        /// <summary>
        /// Rendered parts-list pages. The first one is the leftmost tile in the strip, and all of
        /// them print before the view pages.
        /// </summary>
        private List<Image> partsListPages = new List<Image>();
        /// <summary>
        /// True while the parts-list tile is selected. While it is set, no view tile gets the
        /// darkened Edit overlay.
        /// </summary>
        private bool partsListSelected = false;
        /// <summary>
        /// View preview pages are X wide and Y high. Parts-list pages are built and drawn with the
        /// two values swapped.
        /// </summary>
        Point PAGE_DIMENSIONS;

        private Vec2 sideViewDimensions;
        private Vec2 topViewDimensions;

        /// <summary>
        /// Set while a FixupSelection call is queued, so a second one is never queued before the
        /// first has run.
        /// </summary>
        private bool mBusy;
        /// <summary>
        /// Font, text size and padding used to draw and hit-test the small "Edit" button on the
        /// selected tile.
        /// </summary>
        Font SUB_BUTTON_FONT;
        SizeF SUB_BUTTON_SIZE;
        int BUTTON_BORDER;

        /// <summary>
        /// While true, the preview strip is painted over with "Please Wait" and clicks on it are
        /// ignored.
        /// </summary>
        private bool pageOpening;

        /// <summary>
        /// Draw2D's mag, xShift and yShift as they were when the form loaded, written back on
        /// FormClosing.
        /// </summary>
        private float magOrigional;
        private float xShiftOrigional;
        private float yShiftOrigional;

        /// <summary>
        /// Amount each zoom button adds to or subtracts from activeView.viewScale.
        /// </summary>
        private float zoomStep;

        /// <summary>
        /// Index of the next page to print, counted within partsListPages or within
        /// plannerPreviewImages depending on the phase.
        /// </summary>
        int currentPage = 0;
        /// <summary>
        /// Print phase flag: true while parts-list pages print, false once the view pages begin.
        /// </summary>
        bool partsListPrint;

        /// <summary>
        /// Fills the form for a room. If the room has no views yet, it generates a plan view plus
        /// one view per wall. Otherwise it loads the stored views. Either way it builds the preview
        /// images and parts list and selects the first list item. The splash screen shows progress
        /// at each step.
        /// </summary>
        public void init(CRoom room, ref frm_PlannerSplash splashScreen)
        {
            ButtonUpdateDetails.Enabled = false;
            splashScreen.updateLoadStatus("Initialising Planner", 0);

            // Holds the room's dictionary by reference, so views created below are stored on the
            // room itself.
            views = room.plannerViews;


            // Clears any selection in the shared Draw2D before any view is rendered.
            modMain.Draw2D.KillSelection();
            backbuffer = new Bitmap((int)Math.Round(sideViewDimensions.X), (int)Math.Round(sideViewDimensions.Y));

            ListViews.SmallImageList = images;
            ListViews.LargeImageList = images;
            // Icons added later are shown at 256 by 256 in the list.
            images.ImageSize = new Size(256, 256);

            if (views.Count == 0)
            {
                // Generating views changes the room, so the document is marked as changed.
                modMain.Def.Dirty = true;
                splashScreen.updateLoadStatus("Generating Plan View", 0);

                // The first view, "view0", is copied from activeView as it stands, with its scale
                // set to 0.65.
                activeView.viewScale = 0.65f;
                newViewPlan();

                List<PlannerView> createdViews = createGeneratedViews();
                // One step for the first view plus one per wall. For example, 4 walls give a
                // maximum of 5, and the wall views report steps 1 to 4.
                splashScreen.setProgressBarMaximum(1 + createdViews.Count);
                int count = 1;

                foreach (PlannerView view in createdViews)
                {
                    splashScreen.updateLoadStatus("Generating Side View: " + count + " of " + createdViews.Count, count);

                    // Each generated view becomes activeView in turn, so newViewPlan copies it
                    // into the next key ("view1", "view2", and so on).
                    activeView = view;
                    newViewPlan();

                    count += 1;
                }

                splashScreen.updateLoadStatus("Generating Preview Images", count);
                // Every view already has a list item here, so loadPreviewImages adds preview pages
                // but no icons.
                loadPreviewImages(ref splashScreen);

                splashScreen.updateLoadStatus("Generating Parts List", count + 1);
                loadPartsListImage();
            }
            else
            {
                // Stored views exist, so the detail text boxes are filled from "view0".
                initialiseDrawingInformation();

                splashScreen.setProgressBarMaximum(1 + views.Count);

                splashScreen.updateLoadStatus("Initialising Planner1", 0);
                loadPreviewImages(ref splashScreen);

                splashScreen.updateLoadStatus("Generating Parts List", views.Count + 1);
                loadPartsListImage();
                // Makes the first stored view active. loadPreviewImages left the last view loaded
                // in activeView.
                loadView("view0");
            }

            // Must follow loadPreviewImages, because the strip width depends on how many preview
            // images exist.
            setScrollMaximum();

            // Selecting the item raises SelectedIndexChanged, which calls loadView while a
            // selection exists, so activeViewKey and activekey are set.
            ListViews.Items[0].Selected = true;
        }
        /// <summary>
        /// Reads only "view0". When its title is null, all four boxes keep their contents.
        /// Assigning the boxes raises their TextChanged handlers, which enable ButtonUpdateDetails.
        /// </summary>
        private void initialiseDrawingInformation()
        {
            if (views["view0"].title != null)
            {
                TextBoxTitle.Text = views["view0"].title;
                TextBoxAuthor.Text = views["view0"].author;
                TextBoxDescription.Text = views["view0"].description;
                TextBoxCompany.Text = views["view0"].company;
            }
        }
        /// <summary>
        /// Applies the same details to every view, redraws each view's preview page in place, then
        /// repaints the strip once.
        /// </summary>
        private void updateViewsDrawingInfo(string title, string description, string company, string author, DateTime dateValue)
        {
            foreach (var kvp in views)
            {
                string key = kvp.Key;
                PlannerView view = kvp.Value;

                view.setDrawingDetails(title, description, company, author, dateValue);

                updatePlannerPreview(view, key);
            }
            PictureBoxPlannerPreview.Refresh();
        }
        private void frm_PlannerView_Load(System.Object sender, System.EventArgs e)
        {
            // Records Draw2D's view state before this form draws anything, so FormClosing can
            // restore it.
            modFunctions.CentreForm(this);

            magOrigional = modMain.Draw2D.mag;
            xShiftOrigional = modMain.Draw2D.xShift;
            yShiftOrigional = modMain.Draw2D.yShift;
        }
        private List<PlannerView> createGeneratedViews()
        {
            // One generated view per item returned by the room's getWalls.
            return modMain.Room.getWalls();
        }
        private void loadPartsListImage()
        {
            // Adds a blank page that is PAGE_DIMENSIONS.Y wide and X high. render takes the list
            // by ref and can write to or extend it.
            partsListPages.Add(new Bitmap(PAGE_DIMENSIONS.Y, PAGE_DIMENSIONS.X));
            // Uses activeView's parts list, which the last drawView call on activeView cleared and
            // refilled.
            activeView.getPartsList().render(ref partsListPages);
        }
        /// <summary>
        /// Redraws an existing preview page in place, so its dictionary entry and strip position
        /// stay the same. The key must already be in plannerPreviewImages. It uses the same render
        /// sequence as addPlannerPreview.
        /// </summary>
        private void updatePlannerPreview(PlannerView view, string key)
        {
            Image tempImage = plannerPreviewImages[key];

            using (var gfxPreview = Graphics.FromImage(tempImage))
            {
                gfxPreview.FillRectangle(Brushes.White, 0, 0, PAGE_DIMENSIONS.X, PAGE_DIMENSIONS.Y);

                // ImageListControls images 0, 1 and 2 are the ones keyed "zoomout.png",
                // "zoomin.png" and "bin_closed.png".
                view.renderPreviewViewImage(gfxPreview, ImageListControls.Images[0], ImageListControls.Images[1], null);
                view.renderPreviewCrossSectionImage(gfxPreview, ImageListControls.Images[0], ImageListControls.Images[1], null);
                view.renderPreviewDrawingDetails(gfxPreview, ImageListControls.Images[0], ImageListControls.Images[1], null);

                view.renderLinePoints(gfxPreview, ImageListControls.Images[2]);
                view.renderLabels(gfxPreview, ImageListControls.Images[2]);
                view.renderImages(gfxPreview, ImageListControls.Images[0], ImageListControls.Images[1], ImageListControls.Images[2]);
            }
        }
        private void updateActivePreviewImage()
        {
            fullRender = true;
            // Must run before the page redraw, because it pushes fresh plan and cross-section
            // images into the stored view that the page is drawn from.
            updatePrintPreviewComponents();
            updatePlannerPreview(activeView, activeViewKey);
        }
        /// <summary>
        /// For each stored view, in dictionary order: copy it into activeView, draw it, add an icon
        /// if the list is short, rebuild its preview components, then add its preview page.
        /// </summary>
        private void loadPreviewImages(ref frm_PlannerSplash splashScreen)
        {
            // Emptied first, because addPlannerPreview uses Add and would throw on a key that is
            // already present.
            plannerPreviewImages.Clear();
            int count = 1;

            foreach (var kvp in views)
            {
                splashScreen.updateLoadStatus("Generating Preview image: " + count + " of " + views.Count, count);

                PlannerView source = kvp.Value;
                activeView.setProperties(ref source);
                // Set so that updatePrintPreviewComponents writes into the view being processed.
                activeViewKey = kvp.Key;

                Bitmap backBuffer = new Bitmap((int)Math.Round(sideViewDimensions.X), (int)Math.Round(sideViewDimensions.Y));
                var gfx = Graphics.FromImage(backBuffer);
                fullRender = true;
                drawView(gfx, false);

                // An icon is added only when the list has fewer items than views processed so far.
                // For example, with three items already listed, count 1 to 3 adds nothing; with an
                // empty list, every view adds one.
                if (ListViews.Items.Count < count)
                {
                    images.Images.Add(backBuffer);
                    ListViews.Items.Add(kvp.Key, images.Images.Count - 1);
                    // Records which image-list slot holds this view's icon, so update_plan_view
                    // can replace it later.
                    kvp.Value.setIconIndex(images.Images.Count - 1);
                }

                //generate print preview windows components
                updatePrintPreviewComponents();
                addPlannerPreview(kvp.Value, kvp.Key);
                count += 1;
            }
        }
        private void frm_PlannerView_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        /// <summary>
        /// Builds activeSliceLine from the template. It stretches the end X to lineSize plus 1000,
        /// moves the line so its X/Z midpoint sits at the view's translation, then rotates it by
        /// the view's angle folded into ±π/2.
        /// </summary>
        private void calculateActiveSlice(double lineSize){
            activeSliceLine = new SliceLine(ref sliceLine);
            activeSliceLine.endPoint.X = (float)lineSize + 1000f;
            Vec3 cursor = activeView.translation;
            float orientation = activeView.rotation;
            // The unfolded angle is stored on the line; only the angle passed to lineRotateY is
            // folded.
            activeSliceLine.orientation = orientation;
            // For example, a rotation of 2.0 rad becomes 2.0 − π ≈ −1.14, and −2.0 becomes ≈ 1.14.
            while (orientation > (System.Math.PI / 2))
            {
                orientation = (float)(orientation - System.Math.PI);
            }
            while (orientation < -(System.Math.PI / 2))
            {
                orientation = (float)(orientation + System.Math.PI);
            }


            // Midpoint in X and Z. Y stays 0 because the move below only changes X and Z.
            Vec3 centre = new Vec3((activeSliceLine.startPoint.X + activeSliceLine.endPoint.X) / 2, 0, (activeSliceLine.startPoint.Z + activeSliceLine.endPoint.Z) / 2);

            // If the template starts at X 0 and lineSize is 5000, the end is at 6000 and the
            // centre at 3000. With a translation X of 200, the start moves to −2800 and the end to
            // 3200.
            Vec3 startOffset = activeSliceLine.startPoint - centre;
            Vec3 endOffset = activeSliceLine.endPoint - centre;

            activeSliceLine.startPoint.X = cursor.X + startOffset.X;
            activeSliceLine.startPoint.Z = cursor.Z + startOffset.Z;

            activeSliceLine.endPoint.X = cursor.X + endOffset.X;
            activeSliceLine.endPoint.Z = cursor.Z + endOffset.Z;

            activeSliceLine.lineRotateY(orientation);
        }

        /// <summary>
        /// Draws the top plan at 0.4 scale with the current slice shown as a red line.
        /// moveSliceLine divides by the same 0.4 to map clicks back.
        /// </summary>
        private void draw_top_plan(ref Graphics g, bool drawGrid, bool drawDimensions = true)
        {
            modMain.Draw2D.calculateViewTop();

            g.SmoothingMode = SmoothingMode.HighQuality;

            g.ScaleTransform(0.4f, 0.4f);

            // A null list is passed, so nothing is collected into a parts list for this picture.
            PartsList partsList = null;
            modMain.Draw2D.Draw(g, false, drawGrid, drawDimensions, ref partsList);

            // A fixed length of 5000 is used here, rather than the view's lineSize used by
            // drawView.
            calculateActiveSlice(5000);
            g.DrawLine(Pens.Red, activeSliceLine.startPoint.toPoint(), activeSliceLine.endPoint.toPoint());
        }

        private void PictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            draw_top_plan(ref g, false, false);

            // In top-view mode PictureBox1 is disabled and gets a translucent dark cover. The
            // reset removes the 0.4 scale, so the cover spans the full topViewDimensions.
            if (!PictureBox1.Enabled)
            {
                e.Graphics.ResetTransform();
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(190, 50, 50, 50)), new Rectangle(0, 0, (int)Math.Round(topViewDimensions.X), (int)Math.Round(topViewDimensions.Y)));
            }
        }
        /// <summary>
        /// Copies the rendered view, then draws the view's points, labels and images over it, with
        /// no control icons.
        /// </summary>
        private void draw_plan(ref Graphics g)
        {
            g.DrawImage(backbuffer, new Point(0, 0));

            activeView.renderLinePoints(g, null);
            activeView.renderLabels(g, null);
            activeView.renderImages(g, null, null, null);
        }
        private void PictureBox2_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Re-renders the view into backbuffer on every paint, then copies it into the picture
            // box.
            var gfx = Graphics.FromImage(backbuffer);
            drawView(gfx, false);
            Graphics g = e.Graphics;
            draw_plan(ref g);
        }
        /// <summary>
        /// Renders activeView into g: a vertical slice in side view, or the planner top view
        /// otherwise. modMain.Printing is true for the duration. Each branch clears and refills the
        /// view's parts list, so that list always reflects the last render.
        /// </summary>
        private void drawView(Graphics g, bool drawgrid)
        {
            modMain.Printing = true;

            g.SmoothingMode = SmoothingMode.HighQuality;

            if (fullRender)
            {
                // The grid render uses PictureBox2's background colour. All other renders use
                // white.
                if (drawgrid)
                {
                    g.Clear(PictureBox2.BackColor);
                }
                else
                {
                    g.Clear(Color.White);
                }

                if (activeView.sideView)
                {
                    modMain.Draw2D.calculateViewSide(activeView.lineSize);
                    // These combine so that a model y maps to 500 − y. Model y 0 lands 500 pixels
                    // down, and y 500 at the top edge.
                    g.ScaleTransform(1, -1);
                    g.TranslateTransform(0,-500);
                    activeView.setView(g);

                    calculateActiveSlice(activeView.lineSize);

                    activeView.clearPartsList();
                    PartsList partsList = activeView.getPartsList();
                    // The last argument is half the side-view width; for example, a width of 1000
                    // gives 500.
                    modMain.Draw2D.DrawSlice(g, activeSliceLine, activeView.lineSize, drawgrid, ref partsList, (int)Math.Round(sideViewDimensions.X / 2f));
                }
                else
                {
                    // The dimensions are passed by ref, so the call may change them.
                    modMain.Draw2D.calculateViewTopPlanner(ref sideViewDimensions);
                    activeView.setView(g);

                    activeView.clearPartsList();
                    PartsList partsList = activeView.getPartsList();
                    modMain.Draw2D.Draw(g, true, drawgrid, true, ref partsList);
                }
            }

            modMain.Printing = false;
        }

        /// <summary>
        /// Converts a PictureBox1 mouse position to model X/Z by undoing the 0.4 scale, then
        /// Draw2D's mag, then its shift. For example, e.X 100 with mag 0.5 and xShift 50 gives
        /// 100/0.4 = 250, then 500, then 450. Screen Y becomes model Z.
        /// </summary>
        private void moveSliceLine(MouseEventArgs e)
        {
            double mouseX = e.X;
            double mouseY = e.Y;

            mouseY = mouseY / 0.4;
            mouseY = mouseY / modMain.Draw2D.mag;
            mouseY = mouseY - modMain.Draw2D.yShift;

            mouseX = mouseX / 0.4;
            mouseX = mouseX / modMain.Draw2D.mag;

            mouseX = mouseX - modMain.Draw2D.xShift;

            Vec3 cursor = activeView.translation;

            cursor.X = (float)mouseX;
            cursor.Z = (float)mouseY;

            fullRender = true;
            this.Refresh();
        }
        /// <summary>
        /// A click moves the slice to the clicked point and writes the result back to the stored
        /// view.
        /// </summary>
        private void PictureBox1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            moveSliceLine(e);
            save();
        }
        private void PictureBox1_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Ends a drag and writes the new slice position back.
        /// </summary>
        private void PictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            mouseDown = false;
            save();
        }

        private void PictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            mouseDown = true;
        }

        private void PictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (mouseDown) moveSliceLine(e);
        }

        private void TrackBar1_Scroll(System.Object sender, System.EventArgs e)
        {
            // Converts degrees to radians. The track bar runs from −90 to 90, so 45 gives about
            // 0.785 rad.
            activeView.rotation = (float)(TrackBar1.Value * (System.Math.PI / 180));
            fullRender = true;
            this.save();
        }

        /// <summary>
        /// Toggles between side and top view. PictureBox1 is enabled only in side view, where the
        /// slice can be placed. The button text names the mode the next click switches to.
        /// </summary>
        private void butSide_Click(object sender, System.EventArgs e)
        {
            if (activeView.sideView)
            {
                activeView.sideView = false;
                PictureBox1.Enabled = false;
                butSide.Text = "Side View";
            }
            else
            {
                activeView.sideView = true;
                PictureBox1.Enabled = true;
                butSide.Text = "Top View";
            }
            fullRender = true;
            save();
        }
        /// <summary>
        /// Forces top view and disables slice placement.
        /// </summary>
        private void butTop_Click(object sender, System.EventArgs e)
        {
            activeView.sideView = false;
            fullRender = true;
            PictureBox1.Enabled = false;
            save();
        }
        /// <summary>
        /// Writes activeView into the stored view under key, re-renders it, and puts the new icon
        /// in that view's slot. An unknown key returns without doing anything.
        /// </summary>
        private void update_plan_view(string key)
        {
            if (!views.ContainsKey(key))
            {
                return;
            }

            views[key].setProperties(ref activeView);

            Bitmap backBuffer = new Bitmap((int)Math.Round(sideViewDimensions.X), (int)Math.Round(sideViewDimensions.Y));

            var gfx = Graphics.FromImage(backBuffer);

            fullRender = true;
            drawView(gfx, false);
            int iconIndex = views[key].getIconIndex();

            // The new icon replaces the old one in the view's existing slot. ImageList indices of
            // other items therefore stay valid, and images.Images does not grow with each save.
            images.Images[iconIndex] = backBuffer;

            // Points the item at activekey to the slot. loadView keeps that index matched to
            // activeViewKey.
            ListViews.Items[activekey].ImageIndex = iconIndex;
            views[key].setIconIndex(iconIndex);
        }

        /// <summary>
        /// Allocates a new page image and adds it under key. Add throws if the key is already
        /// present.
        /// </summary>
        private void addPlannerPreview(PlannerView view, string key)
        {
            Image tempImage = new Bitmap(PAGE_DIMENSIONS.X, PAGE_DIMENSIONS.Y);
            plannerPreviewImages.Add(key, tempImage);

            Graphics gfxPreview = Graphics.FromImage(tempImage);
            gfxPreview.FillRectangle(Brushes.White, 0, 0, PAGE_DIMENSIONS.X, PAGE_DIMENSIONS.Y);
            view.renderPreviewViewImage(gfxPreview, ImageListControls.Images[0], ImageListControls.Images[1], null);
            view.renderPreviewCrossSectionImage(gfxPreview, ImageListControls.Images[0], ImageListControls.Images[1], null);
            view.renderPreviewDrawingDetails(gfxPreview, ImageListControls.Images[0], ImageListControls.Images[1], null);
            view.renderLinePoints(gfxPreview, ImageListControls.Images[2]);
            view.renderLabels(gfxPreview, ImageListControls.Images[2]);
            view.renderImages(gfxPreview, ImageListControls.Images[0], ImageListControls.Images[1], ImageListControls.Images[2]);
        }

        /// <summary>
        /// Appends a new view copied from activeView. Its key comes from the current count, so with
        /// three views the key is "view3". Its icon is rendered now.
        /// </summary>
        private void newViewPlan()
        {
            string key = "view" + views.Count;

            Bitmap backBuffer = new Bitmap((int)Math.Round(sideViewDimensions.X), (int)Math.Round(sideViewDimensions.Y));
            var gfx = Graphics.FromImage(backBuffer);

            fullRender = true;
            drawView(gfx, false);
            images.Images.Add(backBuffer);

            ListViews.Items.Add(key, images.Images.Count - 1);

            // The new view records the index of the icon just added as its icon. update_plan_view
            // later replaces the icon in that slot.
            PlannerView newView = new PlannerView(activeView, images.Images.Count - 1);
            views.Add(key, newView);

            // Default layout for the new view's preview page: a half-scale cross-section at X 800,
            // and drawing details at (10, 10).
            newView.getCrossSectionImage().component_scale.X = 0.5f;
            newView.getCrossSectionImage().component_scale.Y = 0.5f;
            newView.getCrossSectionImage().bounds.X = 800;

            newView.getDrawingDetails().bounds.X = 10;
            newView.getDrawingDetails().bounds.Y = 10;
        }

        /// <summary>
        /// Writes the active view back and redraws its icon. The form refresh then repaints
        /// PictureBox2, which renders again.
        /// </summary>
        private void save()
        {
            update_plan_view(activeViewKey);
            this.Refresh();
        }
        private void Button1_Click(object sender, System.EventArgs e)
        {
            save();
        }

        /// <summary>
        /// Copies the stored view into activeView. The key must exist. The view is passed by ref,
        /// so the entry is reassigned with whatever setProperties leaves in it.
        /// </summary>
        private void loadView (string key)
        {
            PlannerView view = views[key];
            activeView.setProperties(ref view);
            views[key] = view;
            fullRender = true;

            // Key and index are updated only while the list has a selection.
            if (ListViews.SelectedItems.Count > 0)
            {
                activeViewKey = key;
                activekey = ListViews.SelectedIndices[0];
                // Overrides the selected index with the last item whose text equals key. This
                // matters when the view was chosen from the preview strip rather than from the
                // list.
                for (int i = 0; i < ListViews.Items.Count; i++)
                {
                    if (ListViews.Items[i].Text == key) activekey = i;
                }
            }
            // Slice placement on the top plan is allowed only in side view.
            if (activeView.sideView)
            {
                PictureBox1.Enabled = true;
            }
            else
            {
                PictureBox1.Enabled = false;
            }
        }

        private void listViews_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (ListViews.SelectedItems.Count > 0)
            {
                e.Item.BackColor = Color.LightBlue;
            }
            else
            {
                e.Item.BackColor = Color.White;
            }
            // When an item loses selection, FixupSelection is queued with BeginInvoke so it runs
            // after the ListView finishes the change. mBusy keeps only one call queued.
            if (!e.IsSelected & !mBusy)
            {
                mBusy = true;
                this.BeginInvoke(new ListViewItemSelectionChangedEventHandler(FixupSelection), new object[] { sender, e });
            }
        }

        /// <summary>
        /// If the change left nothing selected, the item just deselected is selected again, so the
        /// list always has one selection.
        /// </summary>
        private void FixupSelection(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            ListView lv = (ListView)sender;
            if (lv.SelectedItems.Count == 0)
            {
                e.Item.Selected = true;
            }
            mBusy = false;
        }

        private void ListViews_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Clearing the selection also raises this event; with no selected item nothing is
            // loaded.
            if (ListViews.SelectedItems.Count > 0)
            {
                var key = ListViews.SelectedItems[0].Text;
                loadView(key);
                Refresh();
            }
        }

        private void PictureBox2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // Right-click opens ContextMenuMain at the mouse position offset by PictureBox2's
                // Left and Top.
                ContextMenuMain.Show(e.X + PictureBox2.Left, e.Y + PictureBox2.Top);
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
            }
        }
        private void AddLabelToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
        }

        private void PictureBox2_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Copies the current view into a new one, then selects its list item, which loads it
        /// through SelectedIndexChanged.
        /// </summary>
        private void butNew_Click(System.Object sender, System.EventArgs e)
        {
            newViewPlan();

            ListViews.Items[ListViews.Items.Count - 1].Selected = true;
        }

        /// <summary>
        /// Selecting item 0 loads the first view through SelectedIndexChanged.
        /// </summary>
        private void Button2_Click(object sender, EventArgs e)
        {
            ListViews.Items[0].Selected = true;
        }

        /// <summary>
        /// Re-renders the active view and passes the results to the stored view under
        /// activeViewKey. The plan image is the view with its overlays. The cross-section is the
        /// top plan with the slice line in side view, and null in top view.
        /// </summary>
        private void updatePrintPreviewComponents() {
            Bitmap planImage = new Bitmap((int)Math.Round(sideViewDimensions.X), (int)Math.Round(sideViewDimensions.Y));
            fullRender = true;
            var backgfx= Graphics.FromImage(backbuffer);
            drawView(backgfx, false);
            Graphics gfxplan = Graphics.FromImage(planImage);
            draw_plan(ref gfxplan);

            Bitmap topPlanImage = null;

            if(activeView.sideView){
                topPlanImage = new Bitmap((int)Math.Round(topViewDimensions.X), (int)Math.Round(topViewDimensions.Y));
                gfxplan = Graphics.FromImage(topPlanImage);
                draw_top_plan(ref gfxplan, false, false);
            }

            views[activeViewKey].updatePreviewPlan(planImage);
            views[activeViewKey].updatePreviewCrossSection(topPlanImage);
            views[activeViewKey].updatePreviewDetails();
        }
        /// <summary>
        /// Opens the print preview editor for the active view. pageOpening is set and painted
        /// first, so "Please Wait" shows while components rebuild. After the modal dialog closes,
        /// the view and its preview page are redrawn and the cover is removed.
        /// </summary>
        private void editPreview()
        {
            pageOpening = true;
            PictureBoxPlannerPreview.Refresh();

            frm_PlannerViewPrintPreview dialog = new frm_PlannerViewPrintPreview();
            updatePrintPreviewComponents();
            PlannerView view = views[activeViewKey];
            // The view is passed by ref, so the entry is reassigned with whatever init leaves in
            // it.
            dialog.init(ref view);
            views[activeViewKey] = view;
            dialog.ShowDialog();

            var backgfx = Graphics.FromImage(backbuffer);
            // Re-renders with the grid background, because the dialog may have changed the view.
            drawView(backgfx, true);


            updatePlannerPreview(views[activeViewKey], activeViewKey);

            PictureBoxPlannerPreview.Refresh();
            pageOpening = false;
            PictureBoxPlannerPreview.Refresh();
        }

        private void butPrint_Click(object sender, System.EventArgs e)
        {
            editPreview();
        }

        private void Button2_Click_1(object sender, EventArgs e)
        {
            // For example, if zoomStep is 0.05, a view at 0.65 becomes 0.70.
            activeView.viewScale += zoomStep;
            fullRender = true;
            save();
        }

        private void Button3_Click(object sender, System.EventArgs e)
        {
            activeView.viewScale -= zoomStep;
            fullRender = true;
            save();
        }

        private void VScrollBar1_Scroll(System.Object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            // The scroll value 50 maps to offset 0, and each step is 10 units. A value of 60 gives
            // 100, and −1000 gives −10500.
            activeView.viewyOffset = (VScrollBar1.Value - 50) * 10;
            fullRender = true;
            save();
        }

        private void HScrollBar1_Scroll(System.Object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            // Inverted: (50 − value) × 10. The value 50 gives 0, and 60 gives −100.
            activeView.viewXOffset = ((100 - HScrollBar1.Value) - 50) * 10;
            fullRender = true;
            save();
        }

        private void ButtonAdvancedOptions_Click(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Opens the parts-list dialog modally for activeView.
        /// </summary>
        private void showPartsList()
        {
            frm_PlannerPartsList dialog = new frm_PlannerPartsList();
            dialog.init(activeView);
            dialog.ShowDialog();
        }
        private void ButtonPartsList_Click(object sender, EventArgs e)
        {
            showPartsList();
        }

        /// <summary>
        /// Sizes the strip as one tile per preview plus one for the parts list, each 0.3 of page
        /// width, with 10-pixel gaps. If PAGE_DIMENSIONS.X is 1000 with 3 previews, that is 4 × 300
        /// + 5 × 10 = 1250. Against a 1548-wide box the scroll bar hides.
        /// </summary>
        private void setScrollMaximum()
        {
            int imageWidth = (int)Math.Round(PAGE_DIMENSIONS.X * 0.3);
            int viewWidth = (plannerPreviewImages.Count + 1) * imageWidth + (plannerPreviewImages.Count + 2) * 10;

            int scrollWidth = viewWidth - PictureBoxPlannerPreview.Width;

            if (scrollWidth <= 0)
            {
                HScrollBarPlannerPreview.Visible = false;
            }
            else
            {
                HScrollBarPlannerPreview.Maximum = scrollWidth;
                HScrollBarPlannerPreview.Visible = true;
            }

        }

        /// <summary>
        /// Paints the strip: the parts-list tile first, then each preview tile. Every tile is
        /// shifted left by the scroll value. The selected tile is darkened and gets an "Edit"
        /// button at its top-left. The click handler recomputes the same rectangles, so both
        /// methods must keep the same layout.
        /// </summary>
        private void PictureBoxPlannerPreview_Paint(object sender, PaintEventArgs e)
        {
            Graphics gfx = e.Graphics;

            int width = (int)Math.Round(PAGE_DIMENSIONS.Y * 0.455f);
            int height = (int)Math.Round(PAGE_DIMENSIONS.X * 0.455f);

            Rectangle partsListSelectionRectangle = new Rectangle(10 - HScrollBarPlannerPreview.Value, 10, width, height);
            gfx.DrawImage(partsListPages[0], partsListSelectionRectangle);

            if (partsListSelected)
            {
                gfx.FillRectangle(new SolidBrush(Color.FromArgb(100, 0, 0, 0)), partsListSelectionRectangle);
                gfx.FillRectangle(Brushes.LightGray, partsListSelectionRectangle.X + BUTTON_BORDER, partsListSelectionRectangle.Y + BUTTON_BORDER, SUB_BUTTON_SIZE.Width + BUTTON_BORDER * 2, SUB_BUTTON_SIZE.Height + BUTTON_BORDER * 2);
                gfx.DrawRectangle(Pens.Black, partsListSelectionRectangle.X + BUTTON_BORDER, partsListSelectionRectangle.Y + BUTTON_BORDER, SUB_BUTTON_SIZE.Width + BUTTON_BORDER * 2, SUB_BUTTON_SIZE.Height + BUTTON_BORDER * 2);

                gfx.DrawString("Edit", SUB_BUTTON_FONT, Brushes.Black, partsListSelectionRectangle.X + BUTTON_BORDER * 2, partsListSelectionRectangle.Y + BUTTON_BORDER * 2);
            }

            // Draws a 10-pixel dark grey bar across the parts-list tile, 216 pixels below its top.
            gfx.FillRectangle(Brushes.DarkGray, partsListSelectionRectangle.X, partsListSelectionRectangle.Y + 216, partsListSelectionRectangle.Width, 10);


            int imageWidth = (int)Math.Round(PAGE_DIMENSIONS.X * 0.3f);
            int imageHeight = (int)Math.Round(PAGE_DIMENSIONS.Y * 0.3f);

            int i = 1;

            foreach (var pair in plannerPreviewImages)
            {
                Image tempImage = pair.Value;

                // Tile i starts at i × width + (i + 1) × 10. With a tile width of 300, i = 1
                // starts at 320 and i = 2 at 630, before scrolling.
                Rectangle selectionRectangle = new Rectangle(i * imageWidth + (i + 1) * 10 - HScrollBarPlannerPreview.Value, 10, imageWidth, imageHeight);
                gfx.DrawImage(tempImage, selectionRectangle);

                if (pair.Key == activeViewKey & !partsListSelected)
                {
                    gfx.FillRectangle(new SolidBrush(Color.FromArgb(100, 0, 0, 0)), selectionRectangle);
                    gfx.FillRectangle(Brushes.LightGray, selectionRectangle.X + BUTTON_BORDER, selectionRectangle.Y + BUTTON_BORDER, SUB_BUTTON_SIZE.Width + BUTTON_BORDER * 2, SUB_BUTTON_SIZE.Height + BUTTON_BORDER * 2);
                    gfx.DrawRectangle(Pens.Black, selectionRectangle.X + BUTTON_BORDER, selectionRectangle.Y + BUTTON_BORDER, SUB_BUTTON_SIZE.Width + BUTTON_BORDER * 2, SUB_BUTTON_SIZE.Height + BUTTON_BORDER * 2);

                    gfx.DrawString("Edit", SUB_BUTTON_FONT, Brushes.Black, selectionRectangle.X + BUTTON_BORDER * 2, selectionRectangle.Y + BUTTON_BORDER * 2);
                }

                i += 1;
            }

            // Covers the whole strip while editPreview is running.
            if (pageOpening)
            {
                gfx.FillRectangle(new SolidBrush(Color.FromArgb(150, 0, 0, 0)), 0, 0, PictureBoxPlannerPreview.Width, PictureBoxPlannerPreview.Height);
                gfx.DrawString("Please Wait", new Font("Arial", 12), Brushes.White, (int)Math.Round(PictureBoxPlannerPreview.Width / 2.0) - 10, (int)Math.Round(PictureBoxPlannerPreview.Height / 2.0) - 3);
            }
        }

        private void HScrollBarPlannerPreview_Scroll(System.Object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            PictureBoxPlannerPreview.Refresh();
        }

        private void PictureBoxPlannerPreview_Resize(System.Object sender, System.EventArgs e)
        {
            setScrollMaximum();
            PictureBoxPlannerPreview.Refresh();
        }

        /// <summary>
        /// Strict comparisons, so a point on the border counts as outside. With X 10 and width 100,
        /// only x from 11 to 109 hits.
        /// </summary>
        private bool hittest(int x, int y, Rectangle bounds)
        {
            if (x > bounds.X & x < bounds.X + bounds.Width)
                if (y > bounds.Y & y < bounds.Y + bounds.Height)
                {
                    return true;
                }
            return false;
        }
        /// <summary>
        /// Handles a strip click, checking in this order: ignore it while a page is opening; the
        /// parts-list Edit button; the parts-list tile; then each view tile. Clicking a view tile
        /// loads that view. Clicking the active tile's Edit button opens the editor. Because
        /// loadView can set activeViewKey before the Edit test, one click on an unselected tile's
        /// Edit area can both select it and open it.
        /// </summary>
        private void PictureBoxPlannerPreview_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int width = (int)Math.Round(PAGE_DIMENSIONS.Y * 0.455f);
            int height = (int)Math.Round(PAGE_DIMENSIONS.X * 0.455f);

            Rectangle partsListSelectionRectangle = new Rectangle(10 - HScrollBarPlannerPreview.Value, 10, width, height);

            if (pageOpening) return;

            if (partsListSelected)
            {
                Rectangle editButtonRectangle = new Rectangle(partsListSelectionRectangle.X + BUTTON_BORDER, partsListSelectionRectangle.Y + BUTTON_BORDER, (int)Math.Round(SUB_BUTTON_SIZE.Width + BUTTON_BORDER * 2), (int)Math.Round(SUB_BUTTON_SIZE.Height + BUTTON_BORDER * 2));
                if (hittest(e.X, e.Y, editButtonRectangle))
                {
                    showPartsList();
                    return;
                }
            }
            if (hittest(e.X, e.Y, partsListSelectionRectangle))
            {
                partsListSelected = true;
                Refresh();
                return;
            }

            // Any click that gets this far deselects the parts-list tile.
            partsListSelected = false;
            int imageWidth = (int)Math.Round(PAGE_DIMENSIONS.X * 0.3f);
            int imageHeight = (int)Math.Round(PAGE_DIMENSIONS.Y * 0.3f);
            int i = 1;

            foreach (var pair in plannerPreviewImages)
            {
                Image tempImage = pair.Value;

                Rectangle selectionRectangle = new Rectangle(i * imageWidth + (i + 1) * 10 - HScrollBarPlannerPreview.Value, 10, imageWidth, imageHeight);
                if (hittest(e.X, e.Y, selectionRectangle))
                {
                    loadView(pair.Key);
                    Refresh();
                }

                if (pair.Key == activeViewKey)
                {
                    Rectangle editButtonRectangle = new Rectangle(selectionRectangle.X + BUTTON_BORDER, selectionRectangle.Y + BUTTON_BORDER, (int)Math.Round(SUB_BUTTON_SIZE.Width + BUTTON_BORDER * 2), (int)Math.Round(SUB_BUTTON_SIZE.Height + BUTTON_BORDER * 2));

                    if (hittest(e.X, e.Y, editButtonRectangle))
                    {
                        editPreview();
                        break;
                    }
                }

                i += 1;
            }
        }

        /// <summary>
        /// Prints the parts-list pages in portrait first, then each preview page. For example, with
        /// 2 parts-list pages and 3 views, the pages print as parts 0, parts 1, then views 0, 1 and
        /// 2, five pages in all.
        /// </summary>
        private void printPage(object sender, PrintPageEventArgs e)
        {
            RectangleF marginBounds = e.PageBounds;

            if (partsListPrint)
            {
                e.Graphics.DrawImage(partsListPages[currentPage], 0, 0);

                if (currentPage < partsListPages.Count - 1)
                {
                    currentPage += 1;
                    e.HasMorePages = true;
                }
                else
                {
                    // Switches to the view phase and asks for another page, so the first view page
                    // prints next.
                    currentPage = 0;
                    partsListPrint = false;
                    e.PageSettings.Landscape = true;
                    e.HasMorePages = true;
                }
            }
            else
            {
                int count = 0;
                // Finds the page at position currentPage by walking the keys in enumeration order.
                foreach (string k in plannerPreviewImages.Keys)
                {
                    if (count == currentPage)
                    {
                        e.Graphics.DrawImage(plannerPreviewImages[k], 0, 0);
                    }
                    count +=1;
                }

                // After the last view page, HasMorePages stays false, which ends the job.
                if (currentPage < plannerPreviewImages.Count - 1)
                {
                    currentPage += 1;
                    e.HasMorePages = true;
                }
            }
        }

        private void queryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
            // Raised before each page: portrait for parts-list pages, landscape for view pages.
            e.PageSettings.Landscape = !partsListPrint;
        }

        private void ButtonPrintAll_Click(object sender, System.EventArgs e)
        {
            // Stays true while the print dialog and the print job run, and is reset at the end.
            modMain.Printing = true;
            PrintDocument printerDocument = new PrintDocument();
            // StandardPrintController prints without a progress dialog. Margins are in hundredths
            // of an inch.
            printerDocument.PrintController = new StandardPrintController();
            printerDocument.DefaultPageSettings.Margins = new Margins(25, 25, 25, 25);

            // Each job starts with the first parts-list page.
            currentPage = 0;
            partsListPrint = true;

            PrintDialog PrintDialog1 = new PrintDialog();
            PrintDialog1.Document = printerDocument;

            if (PrintDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Lets the closed dialog's area repaint before printing starts.
                System.Windows.Forms.Application.DoEvents();
                try
                {
                    this.Cursor = Cursors.WaitCursor;

                    printerDocument.DefaultPageSettings.Landscape = false;
                    printerDocument.PrintPage += printPage;
                    printerDocument.QueryPageSettings += queryPageSettings;

                    // Any exception from printing is caught and dropped. The finally block always
                    // detaches the handlers and restores the cursor.
                    printerDocument.Print();
                }
                catch (Exception)
                {
                }
                finally
                {
                    printerDocument.PrintPage -= printPage;
                    printerDocument.QueryPageSettings -= queryPageSettings;
                    this.Cursor = Cursors.Default;
                }
            }
            modMain.Printing = false;
        }

        private void TextBoxTitle_TextChanged(object sender, EventArgs e)
        {
            // Any change to a detail field enables Update until the details are applied.
            ButtonUpdateDetails.Enabled = true;
        }

        private void TextBoxCompany_TextChanged(object sender, EventArgs e)
        {
            ButtonUpdateDetails.Enabled = true;
        }

        private void TextBoxAuthor_TextChanged(object sender, EventArgs e)
        {
            ButtonUpdateDetails.Enabled = true;
        }
        private void DateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            ButtonUpdateDetails.Enabled = true;
        }
        private void TextBoxDescription_TextChanged(object sender, EventArgs e)
        {
            ButtonUpdateDetails.Enabled = true;
        }

        /// <summary>
        /// Marks the document changed, applies the details to every view and its preview page, then
        /// disables the button.
        /// </summary>
        private void ButtonUpdateDetails_Click(object sender, EventArgs e)
        {
            modMain.Def.Dirty = true;
            updateViewsDrawingInfo(TextBoxTitle.Text, TextBoxDescription.Text, TextBoxCompany.Text, TextBoxAuthor.Text, DateTimePicker1.Value);
            ButtonUpdateDetails.Enabled = false;

        }

        private void frm_PlannerView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Restores the Draw2D view state captured on Load.
            modMain.Draw2D.mag = magOrigional;
            modMain.Draw2D.xShift = xShiftOrigional;
            modMain.Draw2D.yShift = yShiftOrigional;

            // Records a "Planner Closed" event through modMain's TrackEvent call.
            modMain.deskmetrics.TrackEvent("Planner Closed", "");
        }
    }
}
