/*
 * Runs the 2D plan view of a room: it turns mouse events on a picture box into editing commands,
 * keeps the pan and zoom that map drawing units to pixels, and paints the room, its dimensions,
 * the grid and the feedback of the current command. The string in mCommand chooses what MouseDown,
 * MouseMove and MouseUp do, and the CommandName and EditMode setters cancel the old command
 * through KillCommand before repainting. Every mouse handler converts a pixel to drawing units as
 * X / mMag - mxShift, while Draw and ScreenRect apply the inverse, (world + shift) * mMag, so
 * Zoom, ZoomAll and the scroll handlers change these values together. Regen only invalidates the
 * picture box and paints nothing itself. Shared state lives in modMain (room, selection, snap
 * manager, main form), and Init must supply the scroll bars and picture box before any drawing,
 * zooming or scrolling.
 */
using LORDETRA;
using System.Collections.Generic;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Management;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Security.AccessControl;
using System.Security.Principal;
using static LORDETRA.DrawingDimensions;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
namespace LORDETRA
{
    partial class drawClass2D
    {
        /// <summary>
        /// In Lights mode Draw darkens everything painted before Room.DrawAfter, the Fillet,
        /// Worktop, Cornice and Align mouse handlers return early, and selection calls are told the
        /// mode is not Normal.
        /// </summary>
        public enum EditModeType
        {
            Normal,
            Lights
        }

        /// <summary>
        /// Grid settings are written out by CleanUp, which then sets this field to null.
        /// </summary>
        public CGrid Grid;
        HScrollBar rHScroll;
        VScrollBar rVScroll;
        PictureBox rDisplay;
        /// <summary>
        /// Zoom step relative to the fitted view: calculateViewTop resets it to 1, and Zoom doubles
        /// or halves it within the range 0.5 to 16.
        /// </summary>
        float ZoomF = 1.0F;
        /// <summary>
        /// True while a worktop or cornice outline is being drawn; DrawItem then holds the
        /// unfinished item and Draw paints it.
        /// </summary>
        bool fDraw = false;
        /// <summary>
        /// Set while a selection is being dragged in Select, or while the grid crosshair is shown
        /// in MoveGrid; MouseUp clears it.
        /// </summary>
        bool fDrag = false;
        /// <summary>
        /// True while a rubber-band selection box is open; its corners are x1Box,y1Box (where the
        /// press happened) and x2Box,y2Box (where the mouse is now).
        /// </summary>
        bool fBox = false;
        bool fFillet = false;
        /// <summary>
        /// Set by a Ctrl-click on an unselected item (mfSelect) or on a selected one (mfDeSelect);
        /// MouseUp acts on these flags and then clears them.
        /// </summary>
        bool mfSelect = false;
        bool mfDeSelect = false;
        EditModeType fEditMode = EditModeType.Normal;
        /// <summary>
        /// Current command name; the mouse handlers switch on it, and only the literal strings
        /// handled in the CommandName setter do anything.
        /// </summary>
        string mCommand = "Select";
        /// <summary>
        /// True after AddUnit while a new item follows the mouse and has not been placed; the next
        /// left press in Select puts it into the room.
        /// </summary>
        bool fAddNew = false;
        /// <summary>
        /// Command that was active before the last CommandName change. MoveGrid passes it to
        /// ButtonDown once the grid has been placed.
        /// </summary>
        string LastCommand = "";
        CAlign Align;
        /// <summary>
        /// Pan offsets in drawing units. A pixel position is (world + shift) * mMag, so with these
        /// defaults and mMag 0.25 the world origin appears at pixel (625, 312.5).
        /// </summary>
        float mxShift = 2500;
        float myShift = 1250;
        float mMag = 0.25F;
        /// <summary>
        /// Corners of the rubber-band box, in drawing units; GetBoxRectF puts them in order.
        /// </summary>
        float x1Box, y1Box, x2Box, y2Box;
        /// <summary>
        /// xGrid and yGrid are the snapped crosshair position shown while in MoveGrid.
        /// </summary>
        float xGrid, yGrid, xMark, yMark;
        CItem DrawItem = null;
        /// <summary>
        /// Scroll values seen by the last ScrollH, ScrollV, Zoom or ZoomAll, so that each scroll
        /// event pans only by the difference.
        /// </summary>
        int LastScrollValueV, LastScrollValueH;
        /// <summary>
        /// When set by SaveRoom, Draw and DrawSlice put this room into modMain.Room for the
        /// duration of the paint and then put the live room back.
        /// </summary>
        CRoom mSavedRoom = null;
        string mstrWarn = "Grid is too fine to draw at this scale.\r\n" + "Zoom in to view the grid.";

        Pen mBlackPen = new Pen(Color.Black);
        /// <summary>
        /// Thick pen returned by BlackPen and BluePen while modMain.Printing is set, so printed
        /// outlines keep a visible width at the print scale.
        /// </summary>
        Pen mPrintPen = new Pen(Color.Black, 10);
        Pen mBluePen = new Pen(Color.Blue);

        /// <summary>
        /// Fixed client size that calculateViewTopPlanner uses in place of the real picture box
        /// when it works out the magnification.
        /// </summary>
        const int PLANNER_VIEW_CLIENT_WIDTH = 1641;
        const int PLANNER_VIEW_CLIENT_HEIGHT = 796;
        public drawClass2D()
        {
            Grid = new CGrid();
            Align = new CAlign();
        }

        /// <summary>
        /// Must be called before anything else uses the view: until rDisplay is set, Draw,
        /// DrawSlice, Regen and ZoomAll return at once, and Zoom and the scroll handlers read these
        /// controls directly.
        /// </summary>
        public void Init(HScrollBar hs, VScrollBar vs, PictureBox pic)
        {
            rVScroll = vs;
            rHScroll = hs;
            rDisplay = pic;
        }

        /// <summary>
        /// Setting mag, xShift or yShift does not repaint; call Regen afterwards. A mag of 0 makes
        /// Draw and DrawSlice skip painting.
        /// </summary>
        public float mag
        {
            get { return mMag; }
            set { mMag = value; }
        }

        public float xShift
        {
            get { return mxShift; }
            set { mxShift = value; }
        }
        public float yShift
        {
            get { return myShift; }
            set { myShift = value; }
        }

        public EditModeType EditMode
        {
            get
            {
                EditModeType functionReturnValue = default(EditModeType);
                functionReturnValue = fEditMode;
                return functionReturnValue;
            }
            // Cancels the current command against its own name (so Select clears the selection)
            // and repaints, since Lights mode changes both what Draw paints and what the mouse
            // handlers accept.
            set
            {
                fEditMode = value;
                KillCommand(LastCommand);
                Regen();
            }
        }

        public Pen BlackPen
        {
            get
            {
                // Items take their pens from here, so setting modMain.Printing (as PrintPlan does)
                // changes the line width of everything drawn without passing a flag down.
                if (modMain.Printing)
                {
                    return mPrintPen;
                }
                return mBlackPen;
            }
        }


        public Pen BluePen
        {
            get
            {
                if (modMain.Printing)
                {
                    return mPrintPen;
                }
                return mBluePen;
            }
        }

        /// <summary>
        /// Handles one click of the Worktop or Cornice command. Snap1 may move the point to a snap
        /// point; if it reports false the click is ignored. The first accepted click creates the
        /// item at that point, and later clicks append vertices through AddPoint, whose result is
        /// returned.
        /// </summary>
        bool DrawClick(float X, float Y)
        {
            var functionReturnValue = modMain.SnapMan.Snap1(ref X, ref Y);
            if (functionReturnValue == true)
            {
                if (fDraw == false)
                {
                    // Any command other than exactly "Worktop" starts a cornice, because MouseDown
                    // only calls this for Worktop and Cornice.
                    if (string.Compare(mCommand, "Worktop", false) == 0)
                    {
                        DrawItem = new CWorkTop();
                        ((CWorkTop)DrawItem).Init(X, Y);
                    }
                    else
                    {
                        DrawItem = new CCornice();
                        ((CCornice)DrawItem).Init(X, Y);
                    }
                    // From here on Draw paints DrawItem and MouseMove rubber-bands its next
                    // segment.
                    fDraw = true;
                }
                else if (DrawItem != null)
                {
                    functionReturnValue = DrawItem.AddPoint(X, Y);
                }
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Ends the outline being drawn. Complete(true) decides whether the item is usable; only
        /// then is it added to the room, and in either case DrawItem is dropped. The caller clears
        /// fDraw.
        /// </summary>
        void DrawEnd()
        {
            if (DrawItem != null)
            {
                if (DrawItem.Complete(true))
                    modMain.Room.AddUnit(DrawItem);
                DrawItem = null;
            }
        }

        public string CommandName
        {
            get
            {
                string functionReturnValue = default(string);
                functionReturnValue = mCommand;
                return functionReturnValue;
            }
            // KillCommand runs before mCommand changes, so it cancels the old command knowing the
            // new one. LastCommand is read after that call, so leaving MoveGrid, whose cancel sets
            // mCommand to "", leaves LastCommand empty.
            set
            {
                KillCommand(value);
                LastCommand = mCommand;
                mCommand = value;
                switch (mCommand)
                {
                    case "Select":
                    case "Fillet":
                        LoadCursor("Select.cur");
                        break;
                    case "Zoom":
                        LoadCursor("Magnify.cur");
                        break;
                    case "Worktop":
                    case "Cornice":
                        LoadCursor("Pencil.cur");
                        break;
                    // MoveGrid snaps the grid origin, so its snap points are loaded as soon as the
                    // command starts.
                    case "MoveGrid":
                        LoadCursor("Select.cur");
                        GetSnapPoints();
                        break;
                    case "Align":
                        LoadCursor("Box.cur");
                        break;
                }

                // A repaint is needed because Draw shows per-command extras such as the grid,
                // alignment guides and worktop or cornice snap points.
                Regen();

            }
        }

        /// <summary>
        /// Undoes the state of the command that is ending. In viewer mode only the Select case does
        /// anything.
        /// </summary>
        void KillCommand(string NewCommand)
        {
            switch (mCommand)
            {
                case "Select":
                    // Going from Select to Fillet keeps the selection, because Fillet works on the
                    // items already selected.
                    if (NewCommand != "Fillet")
                        KillSelection();
                    break;
                case "MoveGrid":
                    if (!modMain.IsViewer())
                    {
                        mCommand = "";
                    }
                    break;
                case "Fillet":
                    if (!modMain.IsViewer())
                    {
                        KillSelection();
                    }
                    break;
                case "Worktop":
                    if (!modMain.IsViewer())
                    {
                        // An unfinished worktop or cornice is discarded without being added to the
                        // room.
                        if (fDraw == true)
                        {
                            DrawItem = null;
                            fDraw = false;
                        }
                    }
                    break;
                case "Cornice":
                    if (!modMain.IsViewer())
                    {
                        if (fDraw == true)
                        {
                            DrawItem = null;
                            fDraw = false;
                        }
                    }
                    break;
                case "Align":
                    if (!modMain.IsViewer())
                        Align.Cancel();
                    break;
            }
        }


        /// <summary>
        /// Paints a slice of the room along sliceLine. The translate comes before the scale, so
        /// centerHorizontalOffset and the -40 are in pixels, not drawing units. The room fills a
        /// DrawingDimensions and the parts list while drawing; the Y axis is then flipped before
        /// the dimensions and the grid are drawn.
        /// </summary>
        public void DrawSlice(Graphics g, SliceLine sliceLine, double lineSize, bool drawgrid, ref PartsList partsList, int centerHorizontalOffset)
        {
            if ((rDisplay == null))
                return;

            if (mMag == 0F)
                return;

            g.TranslateTransform(centerHorizontalOffset, -40);
            g.ScaleTransform(mMag, mMag);

            CRoom saveRoom = null;
            if (mSavedRoom != null)
            {
                saveRoom = modMain.Room;
                modMain.Room = mSavedRoom;
            }


            DrawingDimensions dimensions = new DrawingDimensions();
            List<float> horizontalDimensions = new List<float>();
            List<float> verticalDimensions = new List<float>();

            modMain.Room.DrawSlice(g, sliceLine, ref dimensions, ref partsList);

            // Flips Y for everything drawn after this point; the room itself was drawn before the
            // flip.
            g.ScaleTransform(1.0F, -1.0F);
            drawDimensions(g, ref horizontalDimensions, ref verticalDimensions, ref dimensions, this.mMag);

            if (!modMain.IsViewer())
            {
                // The grid covers a fixed origin of (-5000, -4000) and the display size converted
                // to drawing units by dividing by mMag.
                if (drawgrid)
                    Grid.Draw(g, -5000, -4000, (float)rDisplay.ClientRectangle.Width / mMag, (float)rDisplay.ClientRectangle.Height / mMag);
            }

            // Puts the live room back if a saved room was swapped in above.
            if (saveRoom != null)
                modMain.Room = saveRoom;

        }

        private void renderDimensions(Graphics g, ref List<float> dimensions)
        {

        }

        /// <summary>
        /// Same steps as drawDimensionsTopDown for the horizontal row, except that each segment is
        /// shifted right by lastHorizontalDimension, which adds up the previous values, and the
        /// label value is reduced by that running total. Both lists must be non-empty.
        /// </summary>
        private void drawDimensionsTopDown2(Graphics g, ref List<float> horizontalDimensions, ref List<float> verticalDimensions)
        {
            float lowestHorizontalDimension = 0;
            processDimensionsTop(ref horizontalDimensions, ref lowestHorizontalDimension);
            float lowestVerticalDimension = 0;
            processDimensionsTop(ref verticalDimensions, ref lowestVerticalDimension);

            // processDimensionsTop has already sorted the list ascending, so the last vertical
            // value is the largest; it sets how far down the dimension rows are placed.
            float totalWidth = verticalDimensions[verticalDimensions.Count - 1];


            Font dimensionFont = new Font("Arial", 100f);
            int lastHorizontalDimension = 0;
            int verticalOffset = 200;
            int flap = -200;

            foreach (var horizontalDimension in horizontalDimensions)
            {

                Vec3 v1 = new Vec3((int)Math.Round(lowestHorizontalDimension), 0, verticalOffset);
                Vec3 v2 = new Vec3((int)Math.Round(horizontalDimension), 0, verticalOffset);
                float dimensionNumberLength = (v1 - v2).magnitude();
                if (dimensionNumberLength == 0)
                    continue;
                var actualHorizonalDimension = horizontalDimension - lastHorizontalDimension;
                g.DrawLine(Pens.Black, new System.Drawing.Point(lastHorizontalDimension + (int)Math.Round((float)(lowestHorizontalDimension - 200)), (int)Math.Round((float)(verticalOffset + totalWidth))), new System.Drawing.Point(lastHorizontalDimension + (int)Math.Round((float)(horizontalDimension - 200)), (int)Math.Round((float)(verticalOffset + totalWidth))));
                g.DrawLine(Pens.Black, new System.Drawing.Point(lastHorizontalDimension + (int)Math.Round((float)(lowestHorizontalDimension - 200)), (int)Math.Round((float)(verticalOffset + flap + totalWidth))), new System.Drawing.Point(lastHorizontalDimension + (int)Math.Round((float)(lowestHorizontalDimension - 200)), (int)Math.Round((float)(verticalOffset - flap + totalWidth))));
                g.DrawLine(Pens.Black, new System.Drawing.Point(lastHorizontalDimension + (int)Math.Round((float)(horizontalDimension - 200)), (int)Math.Round((float)(verticalOffset + flap + totalWidth))), new System.Drawing.Point(lastHorizontalDimension + (int)Math.Round((float)(horizontalDimension - 200)), (int)Math.Round((float)(verticalOffset - flap + totalWidth))));


                SizeF dimensionSize = g.MeasureString(dimensionNumberLength.ToString(), dimensionFont);
                dimensionNumberLength = dimensionNumberLength - lastHorizontalDimension;
                g.DrawString(dimensionNumberLength.ToString(), dimensionFont, Brushes.Black, (int)Math.Round((double)(lastHorizontalDimension + (int)Math.Round((float)(lowestHorizontalDimension - 200)))) + dimensionNumberLength / 2 - dimensionSize.Width / 2, verticalOffset + totalWidth);
                lastHorizontalDimension = (int)Math.Round((float)(lastHorizontalDimension + horizontalDimension));
            }
        }
        /// <summary>
        /// Draws dimension lines from two coordinate lists. Each list is first sorted and shifted
        /// so that its lowest value is 0. Each non-zero horizontal value gets a line from 0 to that
        /// value with a tick at each end and a centred label, every row 200 units below the one
        /// before. Each vertical value gets a line with ticks and a label rotated 90 degrees, every
        /// column 200 units further left. Both lists must be non-empty, because index 0 and the
        /// last element are read.
        /// </summary>
        private void drawDimensionsTopDown(Graphics g, ref List<float> horizontalDimensions, ref List<float> verticalDimensions)
        {
            float lowestHorizontalDimension = 0;
            processDimensionsTop(ref horizontalDimensions, ref lowestHorizontalDimension);
            float lowestVerticalDimension = 0;
            processDimensionsTop(ref verticalDimensions, ref lowestVerticalDimension);

            float totalWidth = verticalDimensions[verticalDimensions.Count - 1];


            Font dimensionFont = new Font("Arial", 100f);
            int verticalOffset = 200;
            int flap = -200;
            foreach (var horizontalDimension in horizontalDimensions)
            {
                Vec3 v1 = new Vec3((int)Math.Round(lowestHorizontalDimension), 0, verticalOffset);
                Vec3 v2 = new Vec3((int)Math.Round(horizontalDimension), 0, verticalOffset);
                float dimensionNumberLength = (v1 - v2).magnitude();
                // A value equal to the lowest gives a zero-length line and is skipped.
                if (dimensionNumberLength == 0)
                    continue;

                g.DrawLine(Pens.Black, new System.Drawing.Point((int)Math.Round((float)(lowestHorizontalDimension - 200)), (int)Math.Round((float)(verticalOffset + totalWidth))), new System.Drawing.Point((int)Math.Round((float)(horizontalDimension - 200)), (int)Math.Round((float)(verticalOffset + totalWidth))));
                g.DrawLine(Pens.Black, new System.Drawing.Point((int)Math.Round((float)(lowestHorizontalDimension - 200)), (int)Math.Round((float)(verticalOffset + flap + totalWidth))), new System.Drawing.Point((int)Math.Round((float)(lowestHorizontalDimension - 200)), (int)Math.Round((float)(verticalOffset - flap + totalWidth))));
                g.DrawLine(Pens.Black, new System.Drawing.Point((int)Math.Round((float)(horizontalDimension - 200)), (int)Math.Round((float)(verticalOffset + flap + totalWidth))), new System.Drawing.Point((int)Math.Round((float)(horizontalDimension - 200)), (int)Math.Round((float)(verticalOffset - flap + totalWidth))));

                SizeF dimensionSize = g.MeasureString(dimensionNumberLength.ToString(), dimensionFont);
                g.DrawString(dimensionNumberLength.ToString(), dimensionFont, Brushes.Black, (int)Math.Round((double)(horizontalDimension + dimensionNumberLength / 2 - dimensionSize.Width / 2 - 200)), verticalOffset - dimensionSize.Height + totalWidth);

                // flap is -200, so each further horizontal dimension row is drawn 200 units lower
                // than the one before.
                verticalOffset -= flap;
            }


            int horizontalOffset = -600;
            flap = 200;
            foreach (var verticalDimension in verticalDimensions)
            {
                if (verticalDimension == 0)
                    continue;
                // Vertical lines share the x position of horizontalDimensions[0], which is 0 after
                // processing, moved left by horizontalOffset.
                g.DrawLine(Pens.Black, new System.Drawing.Point((int)Math.Round((float)(horizontalOffset + horizontalDimensions[0])), (int)Math.Round((float)(horizontalOffset - 200 + totalWidth))), new System.Drawing.Point((int)Math.Round((float)(horizontalOffset + horizontalDimensions[0])), (int)Math.Round((float)(horizontalOffset - 200 + -verticalDimension + totalWidth))));
                g.DrawLine(Pens.Black, new System.Drawing.Point((int)Math.Round((float)(horizontalOffset + horizontalDimensions[0] - flap)), (int)Math.Round((float)(horizontalOffset - 200 + totalWidth))), new System.Drawing.Point((int)Math.Round((float)(horizontalOffset + horizontalDimensions[0] + flap)), (int)Math.Round((float)(horizontalOffset - 200 + totalWidth))));
                g.DrawLine(Pens.Black, new System.Drawing.Point((int)Math.Round((float)(horizontalOffset + horizontalDimensions[0] - flap)), (int)Math.Round((float)(horizontalOffset - 200 + -verticalDimension + totalWidth))), new System.Drawing.Point((int)Math.Round((float)(horizontalOffset + horizontalDimensions[0] + flap)), (int)Math.Round((float)(horizontalOffset - 200 + -verticalDimension + totalWidth))));

                SizeF dimensionSize = g.MeasureString(verticalDimension.ToString(), dimensionFont);
                // Moves the origin to the label position and turns it 90 degrees so the text runs
                // along the line; the two lines after DrawString undo the rotation and then the
                // translation, in reverse order, so later lines are not affected.
                g.TranslateTransform(horizontalOffset + horizontalDimensions[0] + dimensionSize.Height, -verticalDimension / 2 - dimensionSize.Height + totalWidth - 200);
                g.RotateTransform(90);
                g.DrawString(verticalDimension.ToString(), dimensionFont, Brushes.Black, 0, 0);
                g.RotateTransform(-90);
                g.TranslateTransform(-(horizontalOffset + horizontalDimensions[0] + dimensionSize.Height), -(-verticalDimension / 2 - dimensionSize.Height + totalWidth - 200));

                horizontalOffset -= flap;
            }
        }

        void processDimsHorizontal(List<Dimension> dimensions)
        {
        }
        /// <summary>
        /// Drops empty entries and lets DrawingDimensions draw itself at the given magnification;
        /// the two float lists are not read here.
        /// </summary>
        void drawDimensions(Graphics g, ref List<float> horizontalDimensions, ref List<float> verticalDimensions, ref DrawingDimensions dimensions, float magnification, bool topdown = false)
        {
            dimensions.removeEmpty();
            dimensions.draw(g, magnification, topdown);

        }
        /// <summary>
        /// Returns true for any value up to 0.01, including zero and small positive values.
        /// </summary>
        bool lessThanZero(float dimension)
        {
            if (dimension <= .01)
                return true;
            return false;
        }
        /// <summary>
        /// Sorts ascending and returns the first and last values; an empty list throws when index 0
        /// is read.
        /// </summary>
        void processDimensions(ref List<float> dimensions, ref float lowest, ref float highest)
        {
            dimensions.Sort();

            lowest = dimensions[0];
            highest = dimensions[dimensions.Count - 1];

        }
        /// <summary>
        /// Sorts ascending and, if the smallest value is negative, adds its magnitude to every
        /// element so the smallest becomes 0; for example [-300, 100, 500] becomes [0, 400, 800].
        /// An empty list throws when index 0 is read.
        /// </summary>
        void processDimensionsTop(ref List<float> dimensions, ref float lowest)
        {

            dimensions.Sort();

            lowest = dimensions[0];

            while (lowest < 0)
            {
                int loopTo = dimensions.Count - 1;
                for (int i = 0; i <= loopTo; i++)
                    dimensions[i] = dimensions[i] + -lowest;
                lowest = dimensions[0];
            }
        }
        /// <summary>
        /// Paints the plan view. Scale then translate means a world point p lands at (p + shift) *
        /// mMag, the inverse of the conversion in the mouse handlers. Layers go in this order:
        /// room, detailed dimensions, command feedback and grid, Lights darkening, room DrawAfter
        /// items, rubber-band box, then alignment guides and snap points. Anything drawn after the
        /// darkening shows above it.
        /// </summary>
        public void Draw(Graphics g, [Optional, DefaultParameterValue(false)] bool showDetailedDims, [Optional, DefaultParameterValue(true)] bool drawGrid, [Optional, DefaultParameterValue(true)] bool drawDims, [Optional, DefaultParameterValue(null)] ref PartsList partsList)
        {

            if (rDisplay == null)
                return;

            if (mMag == 0F)
                return;

            g.ScaleTransform(mMag, mMag);
            g.TranslateTransform(mxShift, myShift);


            CRoom saveRoom = null;
            if (mSavedRoom != null)
            {
                saveRoom = modMain.Room;
                modMain.Room = mSavedRoom;
            }

            DrawingDimensions dimensions = new DrawingDimensions();
            List<float> horizontalDimensions = new List<float>();
            List<float> verticalDimensions = new List<float>();

            // The room collects its dimensions while drawing; they are drawn only when
            // showDetailedDims and drawDims are both set.
            modMain.Room.Draw(g, showDetailedDims, ref dimensions, drawDims, ref partsList);


            if (showDetailedDims && drawDims)
            {

                drawDimensions(g, ref horizontalDimensions, ref verticalDimensions, ref dimensions, this.mMag, true);


            }
            if (!modMain.IsViewer())
            {
                if (fDraw)
                {
                    DrawingDimensions itemDimensions = null;
                    PartsList itemParts = null;
                    // The item being drawn is not part of the room yet, so it is painted here; its
                    // dimensions and parts are not collected.
                    DrawItem.Draw(g, ref itemDimensions, ref itemParts, "");
                }
                // Selection handles are painted during a drag and in Fillet, where the fillet
                // points have to be visible.
                if ((modMain.Selection.Dragging || mCommand == "Fillet"))
                    modMain.Selection.Draw(g);
                if (string.Compare(mCommand, "MoveGrid", false) == 0)
                {
                    if ((fDrag == true))
                    {
                        // In MoveGrid the crosshair replaces the grid; its arms are as long as the
                        // snap tolerance.
                        var hrad = modMain.SnapMan.Tolerance;
                        g.DrawLine(Pens.Red, xGrid - hrad, yGrid, xGrid + hrad, yGrid);
                        g.DrawLine(Pens.Red, xGrid, yGrid - hrad, xGrid, yGrid + hrad);
                    }
                }
                else if (drawGrid)
                {
                    // The visible area in drawing units starts at (-mxShift, -myShift) and spans
                    // the client size divided by mMag, so only the visible part of the grid is
                    // drawn.
                    Grid.Draw(g, -mxShift, -myShift, (float)rDisplay.ClientRectangle.Width / mMag, (float)rDisplay.ClientRectangle.Height / mMag);
                }
            }

            if (fEditMode == EditModeType.Lights)
            {
                // Semi-transparent black (alpha 200) over the whole clip area, so the plan is
                // dimmed behind whatever DrawAfter paints on top in Lights mode.
                g.FillRectangle(new SolidBrush(Color.FromArgb(200, 0, 0, 0)), g.ClipBounds);
            }

            modMain.Room.DrawAfter(g, fEditMode == EditModeType.Lights);

            if ((fBox == true))
            {
                // Translucent blue fill with a solid outline for the rubber-band selection box.
                SolidBrush brush = new SolidBrush(Color.FromArgb(32, 0, 0, 255));
                var rect = GetBoxRectF();
                g.FillRectangle(brush, rect);
                g.DrawRectangle(Pens.Blue, rect.X, rect.Y, rect.Width, rect.Height);
                brush.Dispose();
            }

            if (!modMain.IsViewer())
            {
                if (string.Compare(mCommand, "Align", false) == 0)
                    Align.Draw(g);
                if (string.Compare(mCommand, "Worktop", false) == 0)
                    modMain.Room.DrawWorktopSnapPoints(g);
                if (string.Compare(mCommand, "Cornice", false) == 0)
                    modMain.Room.DrawCorniceSnapPoints(g);
            }

            if (saveRoom != null)
                modMain.Room = saveRoom;

        }

        short mLastSpacingX;
        short mLastSpacingY;
        bool mGridWarned;
        string mCursorName;
        /// <summary>
        /// Shows the too-fine-grid message once for each pair of grid spacings. Changing either
        /// spacing clears mGridWarned, so the message can show again. Pending window messages are
        /// processed first. The MoveGrid button is enabled only while the grid is visible and not
        /// too small.
        /// </summary>
        public void WarnGridSize()
        {
            Application.DoEvents();
            var grid = Grid;
            if (((grid.SpacingX != mLastSpacingX) || (grid.SpacingY != mLastSpacingY)))
                mGridWarned = false;
            if ((grid.TooSmall == true))
            {
                if (mGridWarned == false)
                    Interaction.MsgBox(mstrWarn, MsgBoxStyle.Information);
                mGridWarned = true;
            }
            mLastSpacingX = grid.SpacingX;
            mLastSpacingY = grid.SpacingY;
            modMain.FMain.ButtonEnable("MoveGrid", grid.Visible & !grid.TooSmall);
            grid = null;
        }

        /// <summary>
        /// Clears the snap manager and loads the snap points for the current command. In Select the
        /// current item's type decides: cornices snap to cornice points, worktops to worktop
        /// points, and anything else to the room's general points.
        /// </summary>
        private void GetSnapPoints()
        {
            modMain.SnapMan.Clear();
            switch (mCommand)
            {
                case "Worktop":
                    modMain.Room.GetWorktopSnapPoints();
                    break;
                case "Cornice":
                    modMain.Room.GetCorniceSnapPoints();
                    break;
                case "Select":
                    if (modMain.Selection.CurrentItem is CCornice)
                    {
                        modMain.Room.GetCorniceSnapPoints();
                    }
                    else if (modMain.Selection.CurrentItem is CWorkTop)
                    {
                        modMain.Room.GetWorktopSnapPoints();
                    }
                    else
                    {
                        modMain.Room.GetSnapPoints();
                    }
                    break;
                default:
                    modMain.Room.GetSnapPoints();
                    break;
            }

        }

        /// <summary>
        /// Creates the plan item for a catalogue unit and attaches it to the mouse. The flags are
        /// tested in a fixed order, so a unit with more than one flag becomes the first matching
        /// type: hob or sink, light, model, mobile marker, then a File1 of "\Quadrant", and
        /// otherwise a plain unit. The item is not in the room yet; fAddNew makes MouseMove drag it
        /// and the next Select press place it.
        /// </summary>
        public void AddUnit(TUnit U)
        {
            GetSnapPoints();
            try
            {
                if ((U.Flags & CItem.iFlags.HobSink) > 0)
                {
                    CHobSink item = new LORDETRA.CHobSink();
                    item.Init(U);
                    modMain.Selection.AddNew(item);
                }
                else if ((U.Flags & CItem.iFlags.Light) > 0)
                {
                    CLight item = new LORDETRA.CLight();
                    item.Init(U);
                    modMain.Selection.AddNew(item);
                }
                else if ((U.Flags & CItem.iFlags.Model) > 0)
                {
                    CModel item = new LORDETRA.CModel();
                    item.Init(U);
                    modMain.Selection.AddNew(item);
                }
                else if ((U.Flags & CItem.iFlags.MobileMarker) > 0)
                {
                    // Only one item with the code "MobMkr" may be in the room; the method returns
                    // here without adding anything or setting fAddNew.
                    foreach (CItem i in modMain.Room.Contents)
                    {
                        if (string.Compare(i.Code, "MobMkr", false) == 0)
                        {
                            Interaction.MsgBox("Only one marker can be added per design.", Constants.vbCritical, "Add Marker");
                            return;
                        }
                    }

                    CMobileMarker item = new LORDETRA.CMobileMarker();
                    item.Init(U);
                    modMain.Selection.AddNew(item);
                }
                else if ((string.Compare(U.File1, @"\Quadrant", false) == 0))
                {
                    CUnitQ item = new LORDETRA.CUnitQ();
                    item.Init(U);
                    modMain.Selection.AddNew(item);
                }
                else
                {
                    CUnit item = new LORDETRA.CUnit();
                    item.Init(U);
                    modMain.Selection.AddNew(item);
                }
                modMain.Selection.EndDrag();
                Regen();
                fAddNew = true;
            }
            catch (System.Exception ex)
            {
                // Any exception from item creation is shown to the user and fAddNew is left
                // unchanged.
                Interaction.MsgBox(ex.Message, Constants.vbCritical, "Add Unit");
            }
        }

        /// <summary>
        /// Clears the selection and every in-progress mouse state flag, so no drag, draw, add or
        /// fillet action carries over to the next command.
        /// </summary>
        public void KillSelection()
        {
            modMain.Selection.ClearSelection();
            if ((string.Compare(mCommand, "Select", false) == 0))
                LoadCursor("Select.cur");
            fDraw = false;
            fDrag = false;
            fAddNew = false;
            fFillet = false;
        }

        public void DeleteSelection()
        {
            // Deletion is allowed only in Select and not in the middle of a drag.
            if (string.Compare(mCommand, "Select", false) != 0)
                return;
            if (modMain.Selection.Dragging)
                return;
            // The bounding box is read before the items are deleted, so the area they leave can be
            // repainted.
            RectangleF Rect = modMain.Selection.BoundingBox;
            modMain.Selection.DeleteSelection();
            LoadCursor("Select.cur");
            Regen(Rect);
        }

        /// <summary>
        /// Pans by how far the scroll bar moved since the last event. Raising the value by 100
        /// lowers mxShift by 100, so the view moves 100 drawing units to the right.
        /// </summary>
        public void ScrollH()
        {
            mxShift = mxShift + LastScrollValueH - rHScroll.Value;
            LastScrollValueH = rHScroll.Value;
            Regen();
        }

        public void ScrollV()
        {
            myShift = myShift + LastScrollValueV - rVScroll.Value;
            LastScrollValueV = rVScroll.Value;
            Regen();
        }

        /// <summary>
        /// Saves the grid and disposes the pens. Afterwards Grid is null and BlackPen and BluePen
        /// return disposed pens, so the view must not be drawn again.
        /// </summary>
        public void CleanUp()
        {
            
            Grid.Save();
            Grid = null;
            if (!modMain.IsViewer())
                Align = null;
            mBlackPen.Dispose();
            mPrintPen.Dispose();
            mBluePen.Dispose();
        }

        /// <summary>
        /// Re-centres the view on the drawing-unit point X,Y, clamped to the scroll-bar range, and
        /// then doubles or halves the magnification. mxShift = W / (2 * mag) - X puts X at the
        /// centre of a display W pixels wide. After zooming the same formula is used with the new
        /// mag, so the point stays at the centre. Example: W 800, mag 0.25, X 1000, zoom in gives
        /// mag 0.5 and mxShift 800 - 1000 = -200, and pixel 400 maps back to 400 / 0.5 + 200 =
        /// 1000.
        /// </summary>
        void Zoom(bool ZoomIn, float X, float Y)
        {
            if ((X < rHScroll.Minimum))
                X = rHScroll.Minimum;
            if ((X > rHScroll.Maximum))
                X = rHScroll.Maximum;
            if ((Y < rVScroll.Minimum))
                Y = rVScroll.Minimum;
            if ((Y > rVScroll.Maximum))
                Y = rVScroll.Maximum;
            // The scroll values are points in drawing units, and LastScrollValue is kept in step
            // so that the ScrollH or ScrollV event raised by this change pans by zero.
            rHScroll.Value = (int)Math.Round((double)X);
            rVScroll.Value = (int)Math.Round((double)Y);
            LastScrollValueH = (int)Math.Round((double)X);
            LastScrollValueV = (int)Math.Round((double)Y);
            mxShift = rDisplay.ClientRectangle.Width / (2.0F * mMag) - X;
            myShift = rDisplay.ClientRectangle.Height / (2.0F * mMag) - Y;
            if ((ZoomIn == true))
            {
                // Zooming in stops once ZoomF reaches 16; zooming out stops at 0.5, because 0.5 is
                // not greater than 0.5.
                if ((ZoomF < 16F))
                {
                    mxShift = rDisplay.ClientRectangle.Width / (4.0F * mMag) - X;
                    myShift = rDisplay.ClientRectangle.Height / (4.0F * mMag) - Y;
                    ZoomF = ZoomF * 2.0F;
                    mMag = mMag * 2.0F;
                }
            }
            else if ((ZoomF > 0.5))
            {
                mxShift = rDisplay.ClientRectangle.Width / mMag - X;
                myShift = rDisplay.ClientRectangle.Height / mMag - Y;
                ZoomF = ZoomF / 2.0F;
                mMag = mMag / 2.0F;
            }
            // The snap tolerance is set again for the new magnification, and the grid warning is
            // checked because a grid may be too fine at the new scale.
            modMain.SnapMan.SetTolerance();
            Regen();
            WarnGridSize();
        }

        /// <summary>
        /// Fits the room to the display and sets the scroll bars over the fitted view. A scroll
        /// value is the drawing-unit point at the centre of the display, as in Zoom.
        /// </summary>
        public void ZoomAll()
        {
            if ((rDisplay == null))
                return;
            calculateViewTop();
            float halfWidth = rDisplay.ClientRectangle.Width / (2.0F * mMag);
            float halfHeight = rDisplay.ClientRectangle.Height / (2.0F * mMag);
            // calculateViewTop sets mMag to W / width and mxShift to width / 2 - xCentre, so
            // halfWidth - mxShift gives back the centre of the room's bounding box.
            int xCentre = (int)Math.Round((double)(halfWidth - mxShift));
            int yCentre = (int)Math.Round((double)(halfHeight - myShift));
            // The scroll range is the fitted view width on each side of centre. For example, a
            // fitted width of 6000 centred on 1500 gives a range of -1500 to 4500.
            rHScroll.Minimum = xCentre - (int)halfWidth;
            rHScroll.Maximum = xCentre + (int)halfWidth;
            rHScroll.SmallChange = 100;
            rHScroll.LargeChange = 1000;
            rHScroll.Value = xCentre;
            rVScroll.Minimum = yCentre - (int)halfHeight;
            rVScroll.Maximum = yCentre + (int)halfHeight;
            rVScroll.SmallChange = 100;
            rVScroll.LargeChange = 1000;
            rVScroll.Value = yCentre;
            // Kept equal to the new scroll values so the next scroll event pans only by the user's
            // movement.
            LastScrollValueH = xCentre;
            LastScrollValueV = yCentre;
            modMain.SnapMan.SetTolerance();
            Regen();
        }

        /// <summary>
        /// Fits the room's bounding box plus a margin (1700 units with dimensions shown, 1000
        /// without) into the picture box. The padded box is widened or heightened to the display's
        /// aspect ratio, so the room is centred on both axes. Example: display 800x400 (ratio 2),
        /// padded room 4000x3000; 4000/3000 is below 2, so width becomes 6000, mMag 800/6000 and
        /// mxShift 3000 - xCentre, which puts the room centre at pixel 400.
        /// </summary>
        public void calculateViewTop()
        {
            var size = (float)(rDisplay.ClientRectangle.Width / (double)rDisplay.ClientRectangle.Height);
            ZoomF = 1.0F;
            var extra = modMain.Def.ShowDims ? 1700 : 1000;
            var BBox = modMain.Room.BoundingBox;
            var height = BBox.Height + extra;
            var width = BBox.Width + extra;
            var xCentre = BBox.Left + BBox.Width / 2;
            var yCentre = BBox.Top + BBox.Height / 2;
            if (((width / height) > size))
            {
                height = width / size;
            }
            else
            {
                width = height * size;
            }
            mMag = rDisplay.ClientRectangle.Width / width;
            mxShift = width / 2 - xCentre;
            myShift = height / 2 - yCentre;
        }


        /// <summary>
        /// Fits the room like calculateViewTop but for a fixed aspect ratio and
        /// PLANNER_VIEW_CLIENT_WIDTH rather than the live picture box, and shifts the result by a
        /// further 500 and 1500 units. The margin is 14 with dimensions shown and 700 without.
        /// </summary>
        public void calculateViewTopPlanner(ref Vec2 topViewDimensions)
        {
            float size = 2.0615578f;
            ZoomF = 1.0F;
            var extra = modMain.Def.ShowDims ? 14 : 700;
            var BBox = modMain.Room.BoundingBox;
            var height = BBox.Height + extra;
            var width = BBox.Width + extra;
            var xCentre = BBox.Left + BBox.Width / 2;
            var yCentre = BBox.Top + BBox.Height / 2;
            if (((width / height) > size))
            {
                height = (float) width / (float) size;
            }
            else
            {
                width = height * (float)size;
            }
            mMag = PLANNER_VIEW_CLIENT_WIDTH / width;

            mxShift = width / 2 - xCentre + 500;
            myShift = height / 2 - yCentre + 1500;
        }

        /// <summary>
        /// Sets the view for a slice view. The magnification depends only on lineSize: for example,
        /// a lineSize of 3282 gives 1641 / 3282 / 2.5 = 0.2. The padded width and height only
        /// affect the shifts.
        /// </summary>
        public void calculateViewSide(double lineSize)
        {
            var size = (float)2.0615578f;
            ZoomF = 1.0F;
            var extra = modMain.Def.ShowDims ? 1700 : 1000;
            var bBox = modMain.Room.BoundingBox;
            var height = bBox.Height + extra;
            var width = (float)(lineSize + extra);

            var xCentre = bBox.Left + bBox.Width / 2;
            var yCentre = bBox.Top + bBox.Height / 2;
            if (((width / height) > size))
            {
                height = width / size;
            }
            else
            {
                width = height * size;
            }
            mMag = (float)((float)(1641.0 / lineSize) / 2.5);

   
            mxShift = width / 2 - xCentre;
            myShift = height / 2 - yCentre;
        }

        /// <summary>
        /// Marks the whole picture box for repainting; it does not paint. It does nothing before
        /// Init.
        /// </summary>
        public void Regen()
        {
            if ((rDisplay == null))
                return;
            rDisplay.Invalidate();
        }

        /// <summary>
        /// Repaints only the screen area of a drawing-unit rectangle, grown by 2 pixels on every
        /// side. In Lights mode the whole display is invalidated instead, because Draw fills the
        /// darkening over the clip bounds.
        /// </summary>
        public void Regen(RectangleF RectF)
        {
            if ((rDisplay == null))
                return;
            if (fEditMode == EditModeType.Lights)
                rDisplay.Invalidate();
            else
                rDisplay.Invalidate(ScreenRect(RectF, 2));
        }

        /// <summary>
        /// Repaints two drawing-unit areas, such as an item's old and new positions. A rectangle
        /// with zero width counts as empty and is left out. When both have a width, the union of
        /// their screen rectangles is invalidated.
        /// </summary>
        public void Regen(RectangleF Rect1, RectangleF Rect2)
        {
            if ((rDisplay == null))
                return;
            if (fEditMode == EditModeType.Lights)
                rDisplay.Invalidate();
            else if (Rect1.Width == 0F)
                rDisplay.Invalidate(ScreenRect(Rect2, 2));
            else if (Rect2.Width == 0F)
                rDisplay.Invalidate(ScreenRect(Rect1, 2));
            else
            {
                var region = new System.Drawing.Region(ScreenRect(Rect1, 2));
                region.Union(ScreenRect(Rect2, 2));
                rDisplay.Invalidate(region);
                region.Dispose();
            }
        }


        /// <summary>
        /// Print handler for one page. The room is fitted into the page's margin width and height
        /// with the same padding and aspect rule as calculateViewTop. The customer name is drawn
        /// before the transforms, so its position and 12-point size are in page units.
        /// </summary>
        public void PrintPlan(object sender, PrintPageEventArgs e)
        {
            var g = e.Graphics;

            var size = (float)e.MarginBounds.Width / (float)e.MarginBounds.Height;
            var extra = modMain.Def.ShowDims ? 1700 : 1000;
            var BBox = modMain.Room.BoundingBox;
            var height = BBox.Height + extra;
            var width = BBox.Width + extra;
            var xCentre = BBox.Left + BBox.Width / 2;
            var yCentre = BBox.Top + BBox.Height / 2;
            float yOffset;
            if (((width / height) > size))
            {
                height = width / size;
            }
            else
            {
                width = height * size;
            }
            var mag = e.MarginBounds.Width / width;
            var xOffset = width / 2 - xCentre;
            yOffset = height / 2 - yCentre;


            DrawText(g, modMain.Room.CustomerName, e.MarginBounds.Width / 2f, e.MarginBounds.Height, 0, 12, StringAlignment.Center, StringAlignment.Far);

            g.ScaleTransform(mag, mag);
            g.TranslateTransform(xOffset, yOffset);
            // Setting modMain.Printing while the room draws makes BlackPen and BluePen return the
            // thick print pen; it is cleared straight after.
            modMain.Printing = true;

            DrawingDimensions dimensions = null;
            PartsList partsList = null;
            modMain.Room.Draw(g, false, ref dimensions, true, ref partsList);
            modMain.Printing = false;
        }

        /// <summary>
        /// Writes a 500x500 PNG of the room, without margin or dimensions, to the caller's stream,
        /// which is left open. Using Width - 1 for the scale maps the fitted width onto pixels 0 to
        /// 499, so the far edge stays inside the image.
        /// </summary>
        public void ExportPlan(Stream stream)
        {

            var bmp = new Bitmap(500, 500);
            var size = (float)bmp.Width / bmp.Height;
            var BBox = modMain.Room.BoundingBox;
            var height = BBox.Height;
            var width = BBox.Width;
            var xCentre = BBox.Left + BBox.Width / 2;
            var yCentre = BBox.Top + BBox.Height / 2;
            if (((width / height) > size))
            {
                height = width / size;
            }
            else
            {
                width = height * size;
            }
            var mag = (bmp.Width - 1) / width;
            var xShift = width / 2 - xCentre;
            var yShift = height / 2 - yCentre;

            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.ScaleTransform(mag, mag);
                g.TranslateTransform(xShift, yShift);
                DrawingDimensions dimensions = null;
                PartsList partsList = null;
                modMain.Room.Draw(g, false, ref dimensions, false, ref partsList);
            }

            bmp.Save(stream, ImageFormat.Png);
        }

        /// <summary>
        /// Converts the pixel position to drawing units, then acts on the current command. In
        /// Select, a pending new item is placed; otherwise the click selects, toggles with Ctrl, or
        /// starts a rubber-band box, and a left click on a non-wall item starts a drag.
        /// </summary>
        public void MouseDown(MouseButtons but, Keys key, float X, float Y)
        {
            X = X / mMag - mxShift;
            Y = Y / mMag - myShift;
            switch (mCommand)
            {

                case "Select":
                    if (!modMain.IsViewer() && fAddNew && modMain.Selection.Active)
                    {
                        // Placing a new item: its datum is set from the worktop, bath or rail
                        // under it (without sorting), it is added to the room, and the add and
                        // drag states end.
                        CheckDatum(X, Y, false);
                        modMain.Room.AddUnit(modMain.Selection.CurrentItem);
                        fAddNew = false;
                        modMain.Selection.EndDrag();
                        fDrag = false;
                        Regen();
                        modMain.FMain.HelpText("Select");
                    }
                    else
                    {
                        // Ctrl counts only when it is the only modifier and the button is the left
                        // one.
                        bool fCtrl = (key == Keys.Control && but == MouseButtons.Left);
                        bool Redraw = modMain.Selection.Count > 0;
                        bool WallItemActive = modMain.Selection.ActiveWallItem;
                        bool fFound = false;
                        RectangleF Rect = modMain.Selection.BoundingBox;
                        bool deSelect = false;
                        // A hit sets fFound unless the hit is a wall item, which cannot be
                        // dragged. A Ctrl-click only records mfSelect or mfDeSelect for MouseUp; a
                        // plain click repaints straight away.
                        if (modMain.Selection.SelectItem(X, Y, fCtrl, ref deSelect, fEditMode == EditModeType.Normal))
                        {
                            fFound = !modMain.Selection.ActiveWallItem;
                            mfDeSelect = (fCtrl == true) && (deSelect == true);
                            mfSelect = (fCtrl == true) && (deSelect == false);
                            Redraw = (fCtrl == false) && (deSelect == false);
                        }
                        else if ((but == MouseButtons.Left))
                        {
                            // A left click on empty space opens a zero-size box at the click
                            // point; MouseMove stretches it and MouseUp selects what it covers.
                            fBox = true;
                            x1Box = X;
                            y1Box = Y;
                            x2Box = X;
                            y2Box = Y;
                            Redraw = (fCtrl == false);
                        }

                        // Repaints where the old selection was and where the new one is.
                        // Otherwise, if a wall item was active and no longer is, only the old area
                        // is repainted.
                        if (Redraw)
                            Regen(Rect, modMain.Selection.BoundingBox);
                        else if (WallItemActive && !modMain.Selection.ActiveWallItem)
                            Regen(Rect);

                        if (fFound && (but == MouseButtons.Left))
                        {
                            // Snap points are loaded for the grabbed item's type before the drag
                            // starts, so MouseMove can snap it.
                            LoadCursor("NSEW.cur");
                            GetSnapPoints();
                            fDrag = true;
                        }
                    }
                    break;

                case "Zoom":
                    // A left click zooms in at the point; any other button zooms out.
                    Zoom((but == MouseButtons.Left), X, Y);
                    break;

                case "MoveGrid":
                    if (!modMain.IsViewer())
                    {
                        // The grid origin moves to the snapped click point, and ButtonDown is
                        // given the command that was active before MoveGrid.
                        modMain.SnapMan.Snap(ref X, ref Y);
                        Grid.Move(X, Y);
                        modMain.FMain.ButtonDown(LastCommand);
                    }
                    break;

                case "Fillet":
                    if (!modMain.IsViewer())
                    {
                        if (fEditMode != EditModeType.Normal)
                            return;
                        // A press on a fillet point starts dragging that fillet. A press anywhere
                        // else sets mCommand to "Select" directly, without KillCommand, so the
                        // current selection stays.
                        if ((modMain.Selection.OnFilletPoint(X, Y) == true))
                        {
                            fFillet = true;
                        }
                        else
                        {
                            fFillet = false;
                            RectangleF Rect = modMain.Selection.BoundingBox;
                            mCommand = "Select";
                            modMain.FMain.HelpText("Select");
                            Regen(Rect);
                        }
                    }
                    break;

                case "Worktop":
                case "Cornice":
                    if (!modMain.IsViewer())
                    {
                        if (fEditMode != EditModeType.Normal) return;
                        if ((but == MouseButtons.Left))
                        {
                            // Snap points are loaded on the first click of an outline only; later
                            // clicks reuse them.
                            if ((fDraw == false))
                                GetSnapPoints();
                            DrawClick(X, Y);
                        }
                        else
                        {
                            // Any button other than the left finishes the outline, adding it to
                            // the room if it is complete.
                            if ((fDraw == true))
                                DrawEnd();
                            fDraw = false;
                            Regen();
                        }
                    }
                    break;

                case "Align":
                    if (modMain.IsViewer())
                        return;
                    if (fEditMode != EditModeType.Normal) return;
                    Align.FindItem(X, Y);
                    break;
            }
        }

        /// <summary>
        /// Converts the pixel position to drawing units and updates the current drag, box, outline
        /// or hover state. Nothing is committed here except the Dirty flag and fillet radii.
        /// </summary>
        public void MouseMove(MouseButtons but, Keys key, float X, float Y)
        {
            X = X / mMag - mxShift;
            Y = Y / mMag - myShift;
            switch (mCommand)
            {

                case "Select":
                    if ((fAddNew == true))
                    {
                        if (!modMain.IsViewer())
                        {
                            fDrag = true;
                            LoadCursor("NSEW.cur");
                            var angle = 0.0;
                            // Holding Shift alone stops the item from turning square to a nearby
                            // wall; otherwise UnitRotation gives the turn needed.
                            if (key != Keys.Shift)
                                angle = UnitRotation(X, Y);
                            modMain.Selection.Drag(X, Y, angle);
                        }
                    }
                    else if ((fBox == true))
                    {
                        // The old box is read before the corner moves, so the repaint covers both
                        // the area that was shaded and the area that now is.
                        var oldRect = GetBoxRectF();
                        x2Box = X;
                        y2Box = Y;
                        Regen(oldRect, GetBoxRectF());
                    }
                    else if (fDrag && modMain.Selection.Active)
                    {
                        if (!modMain.IsViewer())
                        {
                            var angle = 0.0;
                            if (key != Keys.Shift)
                                angle = UnitRotation(X, Y);
                            // Ctrl is passed through to Drag, and the design is marked as changed.
                            modMain.Selection.Drag(X, Y, angle, key == Keys.Control);
                            modMain.Def.Dirty = true;
                        }
                    }
                    else if ((but == MouseButtons.None))
                    {
                        // With no button down, the cursor and tooltip show what is under the
                        // mouse.
                        SetToolTipCursor(X, Y);
                    }
                    break;

                case "MoveGrid":
                    if (!modMain.IsViewer())
                    {
                        var oldRectF = GetGridRectF();
                        // The crosshair follows the snapped mouse position; the press in MouseDown
                        // places the grid there.
                        modMain.SnapMan.Snap(ref X, ref Y);
                        xGrid = X;
                        yGrid = Y;
                        fDrag = true;
                        Regen();
                    }
                    break;

                case "Worktop":
                case "Cornice":
                    if (!modMain.IsViewer())
                    {
                        if (fEditMode != EditModeType.Normal) return;
                        if (((fDraw == true) && (DrawItem != null)))
                        {
                            // The rubber-band end is snapped the same way a click would be, and
                            // only the area RubberBand returns is repainted.
                            modMain.SnapMan.Snap1(ref X, ref Y);
                            Regen(DrawItem.RubberBand(X, Y));
                        }
                    }
                    break;

                case "Fillet":
                    if (modMain.IsViewer())
                        return;
                    if (fEditMode != EditModeType.Normal) return;
                    if ((fFillet == true))
                    {
                        float R;
                        // MoveFillet returns the new radius, which is shown as a tooltip. Update
                        // paints the display straight away, and the tooltip is reset only when its
                        // text changes.
                        R = modMain.Selection.MoveFillet(X, Y);
                        rDisplay.Update();
                        if ((string.Compare(modMain.FMain.ToolTip1.GetToolTip(rDisplay), Conversions.ToString(R), false) != 0))
                            modMain.FMain.ToolTip1.SetToolTip(rDisplay, Conversions.ToString(R));
                        modMain.Def.Dirty = true;
                    }
                    else
                    {
                        // The cursor shows whether a press here would grab a fillet point.
                        if ((modMain.Selection.OnFilletPoint(X, Y) == true))
                        {
                            LoadCursor("MovePt.cur");
                        }
                        else
                        {
                            LoadCursor("Select.cur");
                        }
                    }
                    break;

            }

        }

        /// <summary>
        /// Ends mouse actions. A fillet drag is ended and its tooltip cleared whatever the command
        /// is; everything after that runs only in Select. The branches are tried in order (end of
        /// drag, Ctrl deselect, Ctrl select, box, right click), and at the end the select,
        /// deselect, drag and box flags are always cleared.
        /// </summary>
        public void MouseUp(MouseButtons but, Keys key, float X, float Y)
        {
            if ((fFillet == true))
            {
                fFillet = false;
                modMain.FMain.ToolTip1.SetToolTip(rDisplay, "");
            }

            if (string.Compare(mCommand, "Select", false) != 0)
                return;
            X = X / mMag - mxShift;
            Y = Y / mMag - myShift;
            if ((modMain.Selection.Dragging == true))
            {
                if (!modMain.IsViewer())
                {
                    // A dropped item gets its datum from whatever lies under it, and the room's
                    // datum order is sorted again.
                    CheckDatum(X, Y, true);
                    modMain.Selection.EndDrag();
                    Regen();
                }
            }
            else if ((mfDeSelect == true) && modMain.Selection.Active)
            {
                // The area is read before the item is deselected so its highlight can be cleared.
                var oldRectF = modMain.Selection.CurrentItem.BoundingBox();
                modMain.Selection.DeSelectCurrentItem();
                Regen(oldRectF);
            }
            else if ((mfSelect == true) && modMain.Selection.Active)
            {
                Regen(modMain.Selection.CurrentItem.BoundingBox());
            }
            else if ((fBox == true))
            {
                x2Box = X;
                y2Box = Y;
                // A box with no width or no height, such as a click without movement, selects
                // nothing.
                if (!((x2Box == x1Box) || (y2Box == y1Box)))
                {
                    // Ctrl adds the boxed items to the selection rather than replacing it.
                    modMain.Selection.SelectRectangle(GetBoxRectF(), (key == Keys.Control), fEditMode == EditModeType.Normal);
                    Regen();
                }
            }
            else if ((but == MouseButtons.Right))
            {
                if (!modMain.IsViewer())
                {
                    LoadCursor("Select.cur");
                    // A right click on the selection shows a menu chosen by the type of the single
                    // selected item, or the selection menu for several items. Failing that, the
                    // active wall item's menu is shown if the click is on it, or the wall menu if
                    // a wall is hit.
                    if (modMain.Selection.Active)
                    {
                        if ((modMain.Selection.OnMe(X, Y) == true))
                        {
                            if (modMain.Selection.Count == 1)
                            {
                                if (modMain.Selection.CurrentItem is CWorkTop)
                                    modMain.FMain.mnuSurface.Show(Control.MousePosition);
                                else if (modMain.Selection.CurrentItem is CLight)
                                    modMain.FMain.mnuLight.Show(Control.MousePosition);
                                else if (modMain.Selection.CurrentItem is CCornice)
                                    modMain.FMain.mnuCornice.Show(Control.MousePosition);
                                else
                                    modMain.FMain.ShowUnitMenu();
                            }
                            else
                            {
                                modMain.FMain.ShowSelectionMenu();
                            }
                        }
                    }
                    else if ((modMain.Selection.ActiveWallItem == true))
                    {
                        if ((modMain.Selection.WallItem.OnMe(X, Y) == true))
                        {
                            modMain.FMain.ShowWindowMenu();
                        }

                    }
                    else if ((modMain.Selection.SelectWall(X, Y) == true))
                    {
                        modMain.FMain.ShowWallMenu();
                    }
                }
            }

            mfDeSelect = false;
            mfSelect = false;
            fDrag = false;
            fBox = false;
        }

        /// <summary>
        /// Calls SetCursor only when the cursor name changes, so repeated mouse moves do not reload
        /// the same cursor.
        /// </summary>
        void LoadCursor(string sCursor)
        {
            if ((string.Compare(mCursorName, sCursor, false) != 0))
            {
                modMain.FMain.SetCursor(sCursor);
                mCursorName = sCursor;
            }
        }


        /// <summary>
        /// Sets an item's datum from what lies under its centre. Worktops, cornices and lights are
        /// left alone. The higher of the worktop level and the bath level is used, each only if the
        /// item asks to snap to it. An item with code "ARCH" and no such level uses the rail level
        /// at X,Y instead. A result of 0 leaves the datum unchanged.
        /// </summary>
        public void CheckDatumForItem(LORDETRA.CItem itm, float X = 0, float Y = 0, bool fSort = false)
        {
            if ((itm as CWorkTop) != null)
                return;
            if ((itm as CCornice) != null)
                return;
            if ((itm as CLight) != null)
                return;

            var lit = itm;
            int worktopLevel = 0;
            if (lit.SnapToWorktopLevel)
            {
                worktopLevel = modMain.Room.FindWorktopLevel(lit.CentreUnitX, lit.CentreUnitY);
            }
            int bathLevel = 0;
            if (lit.SnapToBathLevel)
            {
                bathLevel = modMain.Room.FindBathLevel(lit.CentreUnitX, lit.CentreUnitY);
            }
            var datum = Math.Max(worktopLevel, bathLevel);
            if (datum==0 && string.Compare(lit.Code,"ARCH",false)==0)
            {
                datum = modMain.Room.FindRailLevel(X, Y);
            }
            lit = null;

            if (datum > 0)
            {
                // The datum is stored as a short. When sorting is asked for, SortDatum is given
                // the selection's current item, which is the item CheckDatum passes.
                itm.Datum = (short)datum;
                if ((fSort == true))
                    modMain.Room.SortDatum(modMain.Selection.CurrentItem);
            }
        }

        /// <summary>
        /// Applies the datum rule only when exactly one item is selected.
        /// </summary>
        public void CheckDatum(float X, float Y, bool fSort)
        {
            if ((modMain.Selection.Count > 1))
                return;
            var item = modMain.Selection.CurrentItem;
            if (item == null)
                return;

            CheckDatumForItem(item, X, Y, fSort);

        }



        /// <summary>
        /// The turn that sets the dragged item square to the wall whose inside line it is being
        /// moved along (within the item's depth), relative to its present angle; 0 away from walls
        /// and for worktops and cornices.
        /// </summary>
        private double UnitRotation(float X, float Y)
        {
            var item = modMain.Selection.RotationItem;
            if (item == null || item is CWorkTop || item is CCornice)
                return 0.0;
            // The first wall in the list whose inside line is closer than the item's depth, with
            // the foot of the perpendicular on the segment, decides the turn. Example: wall angle
            // 90 and item angle 30 give 60.
            foreach (CWall wall in modMain.Room.Walls)
            {
                var hit = new PointF();
                bool within = false;
                if (modFunctions.PtToLine(X, Y, wall.insidePoints[0], wall.insidePoints[1], ref hit, ref within) < item.Depth && within)
                    return modFunctions.ModDbl(wall.angle - item.Angle, 360);
            }
            return 0.0;
        }

        /// <summary>
        /// Drawing units covered by one pixel at the current zoom; mMag 0.25 gives 4.
        /// </summary>
        public float PixelSize()
        {
            return 1.0F / mMag;
        }

        /// <summary>
        /// Orders the box corners so the width and height are never negative, whichever way the
        /// mouse was dragged. Example: corners (500, 200) and (100, 400) give X 100, Y 200, width
        /// 400 and height 200.
        /// </summary>
        RectangleF GetBoxRectF()
        {
            float left, right;
            if ((x2Box > x1Box))
            {
                left = x1Box;
                right = x2Box;
            }
            else
            {
                left = x2Box;
                right = x1Box;
            }

            float bottom, top;
            if ((y2Box > y1Box))
            {
                bottom = y1Box;
                top = y2Box;
            }
            else
            {
                bottom = y2Box;
                top = y1Box;
            }

            var Rect = new RectangleF(left, bottom, right - left, top - bottom);
            return Rect;
        }

        /// <summary>
        /// Square with sides twice the snap tolerance, centred on the grid crosshair.
        /// </summary>
        RectangleF GetGridRectF()
        {
            float Radius = modMain.SnapMan.Tolerance;
            var Rect = new RectangleF(xGrid - Radius, yGrid - Radius, 2 * Radius, 2 * Radius);
            return Rect;
        }

        /// <summary>
        /// Converts a drawing-unit rectangle to pixels with (value + shift) * mMag, the same
        /// mapping Draw uses. Example: X 100 with mxShift 2500 and mMag 0.25 gives pixel 650. A
        /// positive Inflate grows the rectangle by that many pixels on every side.
        /// </summary>
        Rectangle ScreenRect(RectangleF rectf, int Inflate = 0)
        {
            var rect = new Rectangle((int)Math.Round((rectf.X + mxShift) * mMag), (int)Math.Round((rectf.Y + myShift) * mMag), (int)Math.Round(rectf.Width * mMag), (int)Math.Round(rectf.Height * mMag));
            if ((Inflate > 0))
                rect.Inflate(Inflate, Inflate);
            return rect;
        }

        /// <summary>
        /// Hover feedback: the cursor is NSEW over a selected item and Select elsewhere, and the
        /// tooltip shows the UserCode of the topmost item, or is empty. When one non-empty text
        /// replaces another, the tooltip is first set to empty and then to the new text.
        /// </summary>
        void SetToolTipCursor(float X, float Y)
        {
            var oldTooTipText = modMain.FMain.ToolTip1.GetToolTip(rDisplay);
            var item = modMain.Room.FindUppermostItem(X, Y);
            string newTooTipText;
            if (item == null)
            {
                LoadCursor("Select.cur");
                newTooTipText = "";
            }
            else
            {
                if (item.Selected)
                {
                    LoadCursor("NSEW.cur");
                }
                else
                {
                    LoadCursor("Select.cur");
                }
                newTooTipText = item.UserCode;
            }
            if ((string.Compare(newTooTipText, oldTooTipText, false) != 0))
            {
                if ((string.Compare(oldTooTipText, "", false) != 0) & (string.Compare(newTooTipText, "", false) != 0))
                    modMain.FMain.ToolTip1.SetToolTip(rDisplay, "");
                modMain.FMain.ToolTip1.SetToolTip(rDisplay, newTooTipText);
            }
        }

        public void DrawText(Graphics g, string sText, float X, float Y, float rot, float fontsize, StringAlignment align, StringAlignment linealign)
        {
            // Text below 10 points is not drawn at all.
            if ((fontsize < 10F))
                return;
            var Font = new Font("Arial", fontsize, FontStyle.Regular);
            var sf = new StringFormat();
            sf.Alignment = align;
            sf.LineAlignment = linealign;
            if ((rot == 0F))
            {
                g.DrawString(sText, Font, Brushes.Black, X, Y, sf);
            }
            else
            {
                // Rotated text is drawn at the origin after translating and rotating, and the
                // saved graphics state is then restored, so later drawing does not inherit the
                // rotation.
                GraphicsState gs = g.Save();
                g.TranslateTransform(X, Y);
                g.RotateTransform(rot);
                g.DrawString(sText, Font, Brushes.Black, 0, 0, sf);
                g.Restore(gs);
            }
            sf.Dispose();
            Font.Dispose();
        }

        /// <summary>
        /// While a room is saved, Draw and DrawSlice paint it instead of modMain.Room. RestoreRoom
        /// puts it back as the current room and ends that.
        /// </summary>
        public void SaveRoom()
        {
            mSavedRoom = modMain.Room;
        }

        public void RestoreRoom()
        {
            modMain.Room = mSavedRoom;
            mSavedRoom = null;
        }

    }

}
