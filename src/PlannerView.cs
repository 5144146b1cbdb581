/*
 * Models one planner sheet: a view of a plan set by a translation, a rotation, a line size and a
 * side-view flag, three fixed preview blocks (the plan image, a cross-section image and a
 * title-and-details block) and user-placed labels, images and chained line points. Bitmaps come in
 * through updatePreviewPlan and updatePreviewCrossSection and text through setDrawingDetails; the
 * renderPreview* and render* methods then draw each part, after setView has applied the sheet's
 * scale and offset. Mouse positions go through the hit-test methods: previewComponentHittest picks
 * one component, and the *ControlsHittest methods delete what was clicked. Deleting line points
 * first unlinks the chain and then prunes points left isolated. The vector, line, polygon and
 * plane classes below do the geometry, with the 2D tests working in the X-Z plane and ignoring Y.
 */
using System;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.VisualBasic;
using System.Management;


namespace LORDETRA
{
    public class PlannerView
    {
        /// <summary>
        /// The constructors copy the components of the translation into this view's own Vec3, so
        /// the caller's vector is never aliased by construction; the translation property setter,
        /// by contrast, stores whatever instance it is given.
        /// </summary>
        private Vec3 m_translation;
        private float m_rotation;
        private bool m_sideview;
        /// <summary>
        /// Set only by the copy constructor and setIconIndex; otherwise it keeps the int default of
        /// 0.
        /// </summary>
        private int m_preview_icon_index;
        private double m_lineSize;

        /// <summary>
        /// Each of these three blocks is given one of this view's render*Function methods as its
        /// render delegate, together with its bounds and scale.
        /// </summary>
        private PlannerPreviewComponent renderViewImage;
        private PlannerPreviewComponent renderCrossSectionImage;
        private PlannerPreviewComponent renderDrawingDetails;

        /// <summary>
        /// User-placed overlays; previewComponentHittest checks these before the three fixed
        /// blocks, so they win where they overlap.
        /// </summary>
        private List<LabelPreviewComponent> labels;
        private List<ImagePreviewComponent> images;
        private List<LinePointPreviewComponent> linePoints;

        /// <summary>
        /// Read by setView; the copy constructor and setProperties copy them from another view.
        /// </summary>
        private float scale;
        private float xOffset;
        private float yOffset;

        /// <summary>
        /// Owned by this view: the update methods dispose the previous bitmap before they store a
        /// new one.
        /// </summary>
        private Bitmap viewImage;
        private Bitmap crossSection;

        private string m_title;
        private string m_description;
        private string m_company;
        private string m_author;
        private DateTime m_date;

        private Font titleFont;
        private Font valueFont;

        private PartsList partsList;

        /// <summary>
        /// Builds a view with all three preview blocks placed at the given bounds and scales.
        /// </summary>
        public PlannerView(Vec3 translation, float rotation, double lineSize, bool sideView,
           Rectangle renderViewImageBounds, Vec2 renderViewImageScale,
          Rectangle crossSectionImageBounds, Vec2 crossSectionImageScale,
          Rectangle drawingDetailsBounds, Vec2 drawingDetailsScale)
        {
            // The defaults set before the arguments are copied in are overwritten below; the fresh
            // Vec3 is still needed because the translation is copied into it component by
            // component.
            m_translation = new Vec3(2500.0f, 0, 2500.0f);
            m_rotation = 0.0f;
            labels = new List<LabelPreviewComponent>();
            images = new List<ImagePreviewComponent>();
            linePoints = new List<LinePointPreviewComponent>();

            scale = 1.0f;
            xOffset = 0.0f;
            yOffset = 0.0f;

            titleFont = new Font("Ariel", 10.0f);
            valueFont = new Font("Ariel", 12.0f);

            partsList = new PartsList();

            m_translation.X = translation.X;
            m_translation.Y = translation.Y;
            m_translation.Z = translation.Z;
            m_rotation = rotation;
            m_sideview = sideView;
            m_lineSize = lineSize;

            renderViewImage = new PlannerPreviewComponent(renderViewImageBounds, renderViewImageScale, new PlannerPreviewComponent.renderDelegate(this.renderViewImageFunction));
            renderCrossSectionImage = new PlannerPreviewComponent(crossSectionImageBounds, crossSectionImageScale, new PlannerPreviewComponent.renderDelegate(this.renderCrossSectionImageFunction));
            renderDrawingDetails = new PlannerPreviewComponent(drawingDetailsBounds, drawingDetailsScale, new PlannerPreviewComponent.renderDelegate(this.renderDrawingDetailsFunction));
        }

        /// <summary>
        /// Same settings as the full constructor, but no preview components are created, so
        /// renderViewImage, renderCrossSectionImage and renderDrawingDetails stay null for views
        /// built this way.
        /// </summary>
        public PlannerView(Vec3 translation, float rotation, double lineSize, bool sideView)
        {
            m_translation = new Vec3(2500.0f, 0, 2500.0f);
             m_rotation = 0.0f;
            labels = new List<LabelPreviewComponent>();
            images = new List<ImagePreviewComponent>();
            linePoints = new List<LinePointPreviewComponent>();

            scale = 1.0f;
            xOffset = 0.0f;
            yOffset = 0.0f;

            titleFont = new Font("Ariel", 10.0f);
            valueFont = new Font("Ariel", 12.0f);

            partsList = new PartsList();

            m_translation.X = translation.X;
            m_translation.Y = translation.Y;
            m_translation.Z = translation.Z;
            m_rotation = rotation;
            m_sideview = sideView;
            m_lineSize = lineSize;
        }

        /// <summary>
        /// Copies the view settings, scale and offsets of another view under a new icon index.
        /// Labels, images, line points, the parts list and the drawing-details text are not copied.
        /// </summary>
        public PlannerView(PlannerView view, int preview_icon_index)
        {
            m_translation = new Vec3(2500.0f, 0, 2500.0f);
            m_rotation = 0;
            labels = new List<LabelPreviewComponent>();
            images = new List<ImagePreviewComponent>();
            linePoints = new List<LinePointPreviewComponent>();

            scale = 1.0f;
            xOffset = 0.0f;
            yOffset = 0.0f;

            titleFont = new Font("Ariel", 10.0f);
            valueFont = new Font("Ariel", 12.0f);

            partsList = new PartsList();

            scale = view.scale;
            xOffset = view.xOffset;
            yOffset = view.yOffset;
            m_preview_icon_index = preview_icon_index;
            m_lineSize = view.m_lineSize;

            m_translation.X = view.translation.X;
            m_translation.Y = view.translation.Y;
            m_translation.Z = view.translation.Z;
            m_rotation = view.rotation;
            m_sideview = view.m_sideview;

            // The details text is not copied, so this measures this view's own title, description,
            // company and author fields, not those of the source view.
            Point details = calculateDrawingDetailsDimensions();

            // The plan and cross-section blocks start at 0 by 0; their size is only set once
            // updatePreviewPlan or updatePreviewCrossSection hands over a bitmap.
            renderViewImage = new PlannerPreviewComponent(new Rectangle(0, 0, 0, 0),
                new Vec2(1.0f, 1.0f), new PlannerPreviewComponent.renderDelegate(this.renderViewImageFunction));
            renderCrossSectionImage = new PlannerPreviewComponent(new Rectangle(0, 0, 0, 0),
                new Vec2(1.0f, 1.0f), new PlannerPreviewComponent.renderDelegate(this.renderCrossSectionImageFunction));
            renderDrawingDetails = new PlannerPreviewComponent(new Rectangle(0, 0, details.X, details.Y),
                new Vec2(1.0f, 1.0f), new PlannerPreviewComponent.renderDelegate(this.renderDrawingDetailsFunction));
        }

        public void clearPartsList()
        {
            partsList.clear();
        }

        /// <summary>
        /// Forwards to the parts list.
        /// </summary>
        public void addPart(string description, string category, string identifier, string userCode, float width, float height, float depth)
        {
            partsList.addPart(description, identifier, userCode, width, height, depth);
        }

        public PartsList getPartsList()
        {
            return partsList;
        }

        public List<LinePointPreviewComponent> getLinePoints()
        {
            return linePoints;
        }

        public List<LabelPreviewComponent> getLabels()
        {
            return labels;
        }

        public List<ImagePreviewComponent> getImages()
        {
            return images;
        }

        public PlannerPreviewComponent getRenderViewImage()
        {
            return renderViewImage;
        }

        public PlannerPreviewComponent getCrossSectionImage()
        {
            return renderCrossSectionImage;
        }

        public PlannerPreviewComponent getDrawingDetails()
        {
            return renderDrawingDetails;
        }

        /// <summary>
        /// Width is the widest of three rows: the title plus a border on each side, the description
        /// plus two borders, and the company, author and date columns plus four borders. Company
        /// and author count as at least 70 wide each. Height is fixed at 130. For example, title
        /// 200 gives 220, while company 50 (raised to 70), author 80 and date 90 give 70+80+90+40 =
        /// 280, so the result is (280, 130).
        /// </summary>
        public Point calculateDrawingDetailsDimensions()
        {
            // A 1x1 scratch bitmap exists only to get a Graphics for MeasureString.
            Bitmap bmap = new Bitmap(1, 1);
            Graphics g = Graphics.FromImage((Image)bmap);

            float border = 10.0f;

            // we need to calculate the dimensions of the block, above 130 to make allowance for value lines
            Point dimensions = new Point(0, 130);

            // title
            SizeF titleDimensions = g.MeasureString(title, valueFont);

            // description
            SizeF descriptionDimenions = g.MeasureString(description, valueFont);

            // company
            SizeF companyDimenions = g.MeasureString(company, valueFont);
            if(companyDimenions.Width < 70)
            {
                companyDimenions.Width = 70;
            }

            // author
            SizeF authorDimensions = g.MeasureString(author, valueFont);

            // date
            SizeF dateDimensions = g.MeasureString(planDate.ToShortDateString(), valueFont);
            if(authorDimensions.Width < 70)
            {
                authorDimensions.Width = 70;
            }

            // using adjusted values work out dimensions
            if (dimensions.X < (titleDimensions.Width + (border * 2)))
            {
                dimensions.X = (int)Math.Round(titleDimensions.Width + (border * 2));
            }

            if (dimensions.X < (descriptionDimenions.Width + (border * 2)))
            {
                dimensions.X = (int)Math.Round(descriptionDimenions.Width + (border * 2));
            }

            // Matches the column layout in renderDrawingDetailsFunction: each column starts one
            // border past its divider, so three columns need four borders in all.
            if (dimensions.X < (companyDimenions.Width + authorDimensions.Width + dateDimensions.Width + (border * 4)))
            {
                dimensions.X = (int)Math.Round(companyDimenions.Width + authorDimensions.Width + dateDimensions.Width + (border * 4));
            }

            bmap.Dispose();

            return dimensions;
        }

        public void labelRenderFunction(Graphics g)
        {
        }

        /// <summary>
        /// Draws the given image unscaled at the origin of g.
        /// </summary>
        public void imageRenderFunction(Graphics g, Image image)
        {
            g.DrawImage(image, new Point(0, 0));
        }

        /// <summary>
        /// Expects updatePreviewPlan to have stored a bitmap first, since Graphics.DrawImage throws
        /// on a null image.
        /// </summary>
        public void renderViewImageFunction(Graphics g)
        {
            g.DrawImage(viewImage, new Point(0, 0));

        }

        /// <summary>
        /// Draws nothing until a cross-section bitmap has been supplied.
        /// </summary>
        public void renderCrossSectionImageFunction(Graphics g)
        {
            if (crossSection != null)
            {
                g.DrawImage(crossSection, new Point(0, 0));
            }
        }

        /// <summary>
        /// Lays out three bands inside a 130-high box: title (labels at y 10, values at 25),
        /// description (50 and 65) and a bottom row of company, drawn-by and date columns (90 and
        /// 105). Dividers are drawn at y 48 and 87. The bottom-row columns use the same 70-minimum
        /// widths as calculateDrawingDetailsDimensions, so the text and the box outline line up.
        /// </summary>
        public void renderDrawingDetailsFunction(Graphics g)
        {
            float border = 10.0f;

            g.DrawString("Title", titleFont, Brushes.Black, new Point((int)Math.Round(border), 10));
            g.DrawString(title, valueFont, Brushes.Black, new Point((int)Math.Round(border), 25));
            SizeF titleDimensions = g.MeasureString(title, valueFont);

            g.DrawString("Description", titleFont, Brushes.Black, new Point((int)Math.Round(border), 50));
            g.DrawString(description, valueFont, Brushes.Black, new Point((int)Math.Round(border), 65));
            SizeF descriptionDimenions = g.MeasureString(description, valueFont);

            g.DrawString("Company", titleFont, Brushes.Black, new Point((int)Math.Round(border), 90));
            g.DrawString(company, valueFont, Brushes.Black, new Point((int)Math.Round(border), 105));
            SizeF companyDimenions = g.MeasureString(company, valueFont);
            // ensuring min width
            if (companyDimenions.Width < 70)
            {
                companyDimenions.Width = 70;
            }

            // The second column starts two borders past the company width: one border to reach the
            // divider and one of padding.
            g.DrawString("Drawn By", titleFont, Brushes.Black, new Point((int)Math.Round(companyDimenions.Width + (border * 2)), 90));
            g.DrawString(author, valueFont, Brushes.Black, new Point((int)Math.Round(companyDimenions.Width + (border * 2)), 105));
            SizeF authorDimensions = g.MeasureString(author, valueFont);
            // ensuring min width
            if (authorDimensions.Width < 70)
            {
                authorDimensions.Width = 70;
            }

            g.DrawString("Date", titleFont, Brushes.Black, new Point((int)Math.Round(companyDimenions.Width + authorDimensions.Width + (border * 3)), 90));
            g.DrawString(planDate.ToShortDateString(), valueFont, Brushes.Black, new Point((int)Math.Round(companyDimenions.Width + authorDimensions.Width + (border * 3)), 105));
            SizeF dateDimensions = g.MeasureString(planDate.ToShortDateString(), valueFont);

            // The box width comes from the same measurement used to size the component, so the
            // outline spans the widest row.
            Point details = calculateDrawingDetailsDimensions();

            // drawing the sections of the details box
            g.DrawRectangle(Pens.Black, 0, 0, details.X, 130);
            g.DrawLine(Pens.Black, 0, 48, details.X, 48);
            g.DrawLine(Pens.Black, 0, 87, details.X, 87);
            // The vertical dividers run from y 87 down to the bottom edge at 130, splitting only
            // the bottom row.
            g.DrawLine(Pens.Black, companyDimenions.Width + border, 87, companyDimenions.Width + border, 130);
            g.DrawLine(Pens.Black, companyDimenions.Width + authorDimensions.Width + (border * 2), 87, companyDimenions.Width + authorDimensions.Width + (border * 2), 130);
        }

        /// <summary>
        /// Calls should come before drawing any sheet content, since these transforms shape every
        /// later draw on g.
        /// </summary>
        public void setView(Graphics g)
        {
            // adjusting graphics object to scale and functions linepoints used to map to 3d space.
            g.ScaleTransform(scale, scale);
            // Under the default prepend order the translation acts on points before the scale, so
            // the offsets are in unscaled units. With scale 2 and xOffset 10, a point at x 5 lands
            // at (5 + 10) * 2 = 30.
            g.TranslateTransform(xOffset, yOffset);
        }

        /// <summary>
        /// Only stores the text; the details block keeps its old size until updatePreviewDetails is
        /// called.
        /// </summary>
        public void setDrawingDetails(string title, string description, string company, string author, DateTime dateValue)
        {
            m_title = title;
            m_description = description;
            m_company = company;
            m_author = author;
            m_date = dateValue;
        }

        public void renderPreviewViewImage(Graphics g, Image zoomInImage, Image zoomOutImage, Image visibleImage)
        {
            renderViewImage.render(g, zoomInImage, zoomOutImage, visibleImage);
        }

        public void renderPreviewCrossSectionImage(Graphics g, Image zoomInImage, Image zoomOutImage, Image visibleImage)
        {
            renderCrossSectionImage.render(g, zoomInImage, zoomOutImage, visibleImage);
        }

        public void renderPreviewDrawingDetails(Graphics g, Image zoomInImage, Image zoomOutImage, Image visibleImage)
        {
            renderDrawingDetails.render(g, zoomInImage, zoomOutImage, visibleImage);
        }

        /// <summary>
        /// Line points and labels get null zoom images; only images receive zoom-in and zoom-out
        /// icons.
        /// </summary>
        public void renderLinePoints(Graphics g, Image visibleImage)
        {
            foreach (LinePointPreviewComponent l in linePoints)
            {
                l.render(g, null, null, visibleImage);
            }
        }

        public void renderLabels(Graphics g, Image visibleImage)
        {
            foreach (LabelPreviewComponent l in labels)
            {
                l.render(g, null, null, visibleImage);
            }
        }

        public void renderImages(Graphics g, Image zoomInImage, Image zoomOutImage, Image visibleImage)
        {
            foreach (ImagePreviewComponent i in images)
            {
                i.render(g, zoomInImage, zoomOutImage, visibleImage);
            }
        }

        /// <summary>
        /// Takes ownership of image: the previous bitmap is disposed and the block is resized to
        /// the new bitmap's width and height. A null image throws at the size update.
        /// </summary>
        public void updatePreviewPlan(Bitmap image)
        {
            if (viewImage != null)
            {
                viewImage.Dispose();
            }

            viewImage = image;

            renderViewImage.setWidth(viewImage.Width);
            renderViewImage.setHeight(viewImage.Height);
        }

        /// <summary>
        /// A null image is ignored and keeps the current cross-section, unlike updatePreviewPlan.
        /// </summary>
        public void updatePreviewCrossSection(Bitmap image)
        {
            if (image == null)
            {
                return;
            }

            if (crossSection != null)
            {
                crossSection.Dispose();
            }

            crossSection = image;

            renderCrossSectionImage.setWidth(crossSection.Width);
            renderCrossSectionImage.setHeight(crossSection.Height);
        }

        /// <summary>
        /// Call after setDrawingDetails or after changing the text properties, so the block's
        /// bounds match what renderDrawingDetailsFunction draws.
        /// </summary>
        public void updatePreviewDetails()
        {
            Point details = calculateDrawingDetailsDimensions();

            renderDrawingDetails.setWidth(details.X);
            renderDrawingDetails.setHeight(details.Y);
        }

        /// <summary>
        /// Returns the first component under (x, y), in this order: line points, labels, images,
        /// the details block, the cross-section and then the plan image, so overlays take priority
        /// over the fixed blocks. Gives null when nothing is hit.
        /// </summary>
        public PlannerPreviewComponent previewComponentHittest(int x, int y)
        {
            foreach (LinePointPreviewComponent l in linePoints)
            {
                if (l.hitTest(x, y))
                {
                    return l;
                }
            }

            foreach (LabelPreviewComponent l in labels)
            {
                if (l.hitTest(x, y))
                {
                    return l;
                }
            }

            foreach (PlannerPreviewComponent l in images)
            {
                if (l.hitTest(x, y))
                {
                    return l;
                }
            }

            if (renderDrawingDetails.hitTest(x, y))
            {
                return renderDrawingDetails;
            }

            if (renderCrossSectionImage.hitTest(x, y))
            {
                return renderCrossSectionImage;
            }

            if (renderViewImage.hitTest(x, y))
            {
                return renderViewImage;
            }

            return null;
        }

        /// <summary>
        /// Removes every point that has no predecessor and that no other point names as its
        /// predecessor, that is, points left standing alone. Removal is collected first and applied
        /// afterwards, since a List cannot be changed while foreach walks it.
        /// </summary>
        private void cleanLinePointEnds()
        {
            List<LinePointPreviewComponent> cleanOut = new List<LinePointPreviewComponent>();

            foreach (LinePointPreviewComponent l in linePoints)
            {
                // A point with a predecessor still belongs to a chain and is kept.
                if (l.getLastPoint() == null)
                {
                    Boolean safeToClean = true;

                    foreach (LinePointPreviewComponent l2 in linePoints)
                    {
                        if (l2.getLastPoint() == l)
                        {
                            safeToClean = false;
                        }
                    }

                    if (safeToClean)
                    {
                        cleanOut.Add(l);
                    }
                }
            }

            foreach (LinePointPreviewComponent l in cleanOut)
            {
                linePoints.Remove(l);
            }
        }

        /// <summary>
        /// Every point whose delete control is under (x, y) is removed. For a chain A &lt;- B &lt;-
        /// C, deleting B clears C's link. The clean-up then finds A (no predecessor, no longer
        /// named by anyone) and C (link cleared, named by nobody) and removes both.
        /// </summary>
        public void linePointControlsHittest(int x, int y)
        {
            Boolean removeAndCleanLines = false;

            List<LinePointPreviewComponent> controlsHit = new List<LinePointPreviewComponent>();
            foreach (LinePointPreviewComponent l in linePoints)
            {
                if (l.hitTestDeleteControl(x, y))
                {
                    controlsHit.Add(l);
                }
            }

            // Hits are collected before any removal, because unlinkAndRemove changes linePoints.
            foreach (LinePointPreviewComponent lpc in controlsHit)
            {
                unlinkAndRemove(lpc);
                removeAndCleanLines = true;
            }

            // The pruning pass runs once after all deletions, not once per point.
            if (removeAndCleanLines)
            {
                cleanLinePointEnds();
            }
        }

        /// <summary>
        /// Labels keep no links to each other, so deleting one needs no unlinking or clean-up.
        /// </summary>
        public void labelControlsHittest(int x, int y)
        {
            List<LabelPreviewComponent> controlsHit = new List<LabelPreviewComponent>();
            foreach (LabelPreviewComponent l in labels)
            {
                if (l.hitTestDeleteControl(x, y))
                {
                    controlsHit.Add(l);
                }
            }

            foreach (LabelPreviewComponent l in controlsHit)
            {
                labels.Remove(l);
            }
        }

        /// <summary>
        /// Images are matched with hitTestControls, not hitTestDeleteControl as line points and
        /// labels are.
        /// </summary>
        public void imageControlsHittest(int x, int y)
        {
            List<PlannerPreviewComponent> controlsHit = new List<PlannerPreviewComponent>();
            foreach (ImagePreviewComponent i in images)
            {
                if (i.hitTestControls(x, y))
                {
                    controlsHit.Add(i);
                }
            }

            foreach (ImagePreviewComponent i in controlsHit)
            {
                images.Remove(i);
            }
        }

        /// <summary>
        /// Sets mouse_over on every component separately, so overlapping components can all be
        /// flagged at once, unlike previewComponentHittest, which returns only one.
        /// </summary>
        public void previewComponentsMouseOver(int x, int y)
        {
            if (renderViewImage.hitTest(x, y))
            {
                renderViewImage.mouse_over = true;
            }
            else
            {
                renderViewImage.mouse_over = false;
            }

            if (renderCrossSectionImage.hitTest(x, y))
            {
                renderCrossSectionImage.mouse_over = true;
            }
            else
            {
                renderCrossSectionImage.mouse_over = false;

            }

            if (renderDrawingDetails.hitTest(x, y))
            {
                renderDrawingDetails.mouse_over = true;
            }
            else
            {
                renderDrawingDetails.mouse_over = false; ;
            }

            foreach (LinePointPreviewComponent l in linePoints)
            {
                if (l.hitTest(x, y))
                {
                    l.mouse_over = true;
                }
                else
                {
                    l.mouse_over = false;
                }
            }

            foreach (LabelPreviewComponent l in labels)
            {
                if (l.hitTest(x, y))
                {
                    l.mouse_over = true;
                }
                else
                {
                    l.mouse_over = false;
                }
            }

            foreach (PlannerPreviewComponent l in images)
            {
                if (l.hitTest(x, y))
                {
                    l.mouse_over = true;
                }
                else
                {
                    l.mouse_over = false;
                }
            }
        }

        public int getIconIndex()
        {
            return this.m_preview_icon_index;
        }

        public void setIconIndex(int preview_icon_index)
        {
            this.m_preview_icon_index = preview_icon_index;
        }

        /// <summary>
        /// Copies view settings and drawing-details text from another view. The icon index,
        /// overlays, parts list and preview block sizes are left as they are, and the translation
        /// is copied by component so the two views stay independent.
        /// </summary>
        public void setProperties(ref PlannerView view)
        {
            scale = view.scale;
            xOffset = view.xOffset;
            yOffset = view.yOffset;

            m_translation.X = view.translation.X;
            m_translation.Y = view.translation.Y;
            m_translation.Z = view.translation.Z;
            m_rotation = view.rotation;
            m_sideview = view.m_sideview;
            m_lineSize = view.m_lineSize;

            m_title = view.m_title;
            m_author = view.m_author;
            m_company = view.m_company;
            m_date = view.m_date;

            m_description = view.m_description;
        }

        /// <summary>
        /// The label is sized to its text measured in Arial 12 on a scratch bitmap and placed with
        /// its top-left corner at position. labelRenderFunction, its delegate, draws nothing
        /// itself.
        /// </summary>
        public void addLabel(string text, Point position)
        {
            Bitmap bmap = new Bitmap(10, 10);
            Graphics g = Graphics.FromImage(bmap);
            SizeF dimensions = g.MeasureString(text, new Font("Arial", 12.0f));
            labels.Add(new LabelPreviewComponent(new Rectangle(position.X, position.Y, (int)Math.Round(dimensions.Width), (int)Math.Round(dimensions.Height)),
                new Vec2(1.0f, 1.0f), new PlannerPreviewComponent.renderDelegate(this.labelRenderFunction), text));
        }

        /// <summary>
        /// Visual Basic's Dir returns an empty string when no file matches, so nothing is added for
        /// a missing file. The component's rectangle uses the bitmap's own pixel size, and the
        /// given scale is passed on separately.
        /// </summary>
        public void addImage(string filename, Point position, Vec2 scale)
        {
            if (FileSystem.Dir(filename, FileAttribute.Normal) != "")
            {
                Image newImage = new Bitmap(filename);
                images.Add(new ImagePreviewComponent(new Rectangle(position.X, position.Y, newImage.Width, newImage.Height),
                    scale, new PlannerPreviewComponent.renderDelegate(this.renderViewImageFunction), newImage, filename));
            }
        }

        /// <summary>
        /// Adds a 20 by 20 point at position linked back to lastActivePoint, and returns it so the
        /// caller can link the next point to it.
        /// </summary>
        public LinePointPreviewComponent addLinePoint(LinePointPreviewComponent lastActivePoint, Point position)
        {
            Rectangle imageSize = new Rectangle(position.X, position.Y, 20, 20);

            LinePointPreviewComponent newElement = new LinePointPreviewComponent(imageSize,
                    new Vec2(1.0f, 1.0f), new PlannerPreviewComponent.renderDelegate(this.labelRenderFunction), ref lastActivePoint);

            linePoints.Add(newElement);

            return newElement;
        }

        /// <summary>
        /// An index outside linePoints throws ArgumentOutOfRangeException.
        /// </summary>
        public LinePointPreviewComponent getLinePoint(int index)
        {
            return linePoints[index];
        }

        public void createLinePointReferencesFromIndex()
        {
        }

        /// <summary>
        /// Removes the point, clears links to it and prunes any points left standing alone.
        /// </summary>
        public void removeLinePoint(ref LinePointPreviewComponent linePoint)
        {
            unlinkAndRemove(linePoint);
            cleanLinePointEnds();
        }

        /// <summary>
        /// Before a point is removed, every point that linked to it has its link cleared. This keeps
        /// chains from holding a reference to a point that is gone.
        /// </summary>
        private void unlinkAndRemove(LinePointPreviewComponent linePoint)
        {
            foreach (LinePointPreviewComponent l in linePoints)
            {
                if (l.getLastPoint() == linePoint)
                {
                    // setLastPoint takes its argument by ref, and a null literal cannot be passed
                    // by ref, hence the local.
                    LinePointPreviewComponent noPoint = null;
                    l.setLastPoint(ref noPoint);
                }
            }
            linePoints.Remove(linePoint);
        }

        public float viewScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public float viewXOffset
        {
            get { return xOffset; }
            set { xOffset = value; }
        }

        public float viewyOffset
        {
            get { return yOffset; }
            set { yOffset = value; }
        }

        public string title
        {
            get { return m_title; }
            set { m_title = value; }
        }

        public string author
        {
            get { return m_author; }
            set { m_author = value; }
        }

        public string description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public string company
        {
            get { return m_company; }
            set { m_company = value; }
        }

        public DateTime planDate
        {
            get { return m_date; }
            set { m_date = value; }
        }

        /// <summary>
        /// The getter hands out the view's own Vec3, so changing its fields moves this view.
        /// </summary>
        public Vec3 translation
        {
            get { return m_translation; }
            set { m_translation = value; }
        }

        public double lineSize
        {
            get { return m_lineSize; }
            set { m_lineSize = value; }
        }

        public float rotation
        {
            get { return m_rotation; }
            set { m_rotation = value; }
        }

        public bool sideView
        {
            get { return m_sideview; }
            set { m_sideview = value; }
        }




    }

    /// <summary>
    /// A Line that also carries an orientation value.
    /// </summary>
    public class SliceLine : Line
    {
        private float m_orientation;
        public SliceLine()
        {
        }

        /// <summary>
        /// The base constructor stores the given Vec3 instances as they are, so later changes to
        /// the caller's vectors move this line too.
        /// </summary>
        public SliceLine(ref Vec3 startPoint, ref Vec3 endPoint, float orientation)
            : base(ref startPoint, ref endPoint)
        {
            m_orientation = orientation;
        }

        /// <summary>
        /// Deep copy: new Vec3 instances, so changing the copy's points leaves the source line
        /// alone.
        /// </summary>
        public SliceLine(ref SliceLine line)
        {
            startPoint = new Vec3(line.startPoint);
            endPoint = new Vec3(line.endPoint);
            m_orientation = line.m_orientation;
        }

        public float orientation
        {
            get { return m_orientation; }
            set { m_orientation = value; }
        }
    }

    /// <summary>
    /// A segment between two Vec3 points.
    /// </summary>
    public class Line
    {
        private Vec3 m_startPoint;
        private Vec3 m_endPoint;

        public Line()
        {
        }

        public Line(ref Line line)
        {
            this.startPoint = new Vec3(line.startPoint);
            this.endPoint = new Vec3(line.endPoint);
        }

        /// <summary>
        /// Keeps references to the caller's vectors, unlike the copy constructor, which makes new
        /// ones.
        /// </summary>
        public Line(ref Vec3 startPoint, ref Vec3 endPoint)
        {
            this.startPoint = startPoint;
            this.endPoint = endPoint;
        }

        /// <summary>
        /// t = 0 gives the start and t = 1 the end. For start (0,0,0), end (10,0,20) and t = 0.5
        /// the result is (5,0,10). Values outside 0..1 extend the line past its ends.
        /// </summary>
        public Vec3 getPointOnLine(float t)
        {
            Vec3 point = new Vec3();

            point = startPoint + (V * t);

            return point;
        }


        /// <summary>
        /// A new vector from start to end, computed on every read.
        /// </summary>
        public Vec3 V
        {
            get { return endPoint - startPoint; }
        }

        public Vec3 startPoint
        {
            get { return m_startPoint; }
            set { m_startPoint = value; }
        }

        public Vec3 endPoint
        {
            get { return m_endPoint; }
            set { m_endPoint = value; }
        }

        /// <summary>
        /// The segment's length in all three axes, Y included.
        /// </summary>
        public float magnitude()
        {
            Vec3 dif = new Vec3();
            dif = startPoint - endPoint;
            return dif.magnitude();
        }

        /// <summary>
        /// Intersects the two segments projected onto X-Z, using cross products to find where each
        /// line meets the other. For this line (0,0)-&gt;(10,10) and the other (0,10)-&gt;(10,0) in
        /// X-Z, the denominator is 10*-10 - 10*10 = -200, betweenStarts is (0,10), and both
        /// parameters are -100 / -200 = 0.5, so they cross at X 5, Z 5. Touching at an endpoint
        /// counts as a hit.
        /// </summary>
        public Boolean lineIntersect(ref Line line, [Optional, DefaultParameterValue(null)] ref Vec3 intersection)
        {
            // uses xz only as we find collisions from a top view
            Vec3 thisVector = new Vec3();
            thisVector = this.endPoint - this.startPoint;
            Vec3 otherVector = new Vec3();
            otherVector = line.endPoint - line.startPoint;
            float denominator = thisVector.X * otherVector.Z - thisVector.Z * otherVector.X;

            // Parallel or collinear segments give a zero cross product and count as no hit, even
            // when collinear segments overlap.
            if (denominator == 0)
            {
                return false;
            }

            Vec3 betweenStarts = new Vec3();
            betweenStarts = line.startPoint - this.startPoint;

            float intersectionOnThisLine = (betweenStarts.X * otherVector.Z - betweenStarts.Z * otherVector.X) / denominator;


            if (intersectionOnThisLine < 0 | intersectionOnThisLine > 1)
            {
                return false;
            }

            float intersectionOnLine = (betweenStarts.X * thisVector.Z - betweenStarts.Z * thisVector.X) / denominator;

            if (intersectionOnLine < 0 | intersectionOnLine > 1)
            {
                return false;
            }

            // A new Vec3 is written only when the caller passed a non-null intersection. Its Y
            // comes from this line at the same parameter.
            if (intersection != null)
            {
                intersection = this.startPoint + thisVector * intersectionOnThisLine;
            }

            return true;
        }

        /// <summary>
        /// Rotates both endpoints about the segment's midpoint in the X-Z plane, keeping the length
        /// and centre. The endpoints change in place, so any other line sharing those Vec3
        /// instances moves too.
        /// </summary>
        public void lineRotateY(float theta)
        {
            Vec3 center = new Vec3((this.startPoint.X + this.endPoint.X) / 2, (this.startPoint.Y + this.endPoint.Y) / 2, (this.startPoint.Z + this.endPoint.Z) / 2);

            this.startPoint.rotateY(theta, center);
            this.endPoint.rotateY(theta, center);
        }
    }

    public class Vec2
    {
        public float X;
        public float Y;

        public Vec2()
        {
        }

        public Vec2(float x, float y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Turns the vector in place by theta radians, from +X towards +Y.
        /// </summary>
        public void rotate(float theta)
        {
            // X is saved first because it is overwritten before Y's formula needs it. Rotating
            // (1,0) by pi/2 gives (0,1).
            float x = X;
            X = (float)(x * Math.Cos(theta) - Y * Math.Sin(theta));
            Y = (float)(x * Math.Sin(theta) + Y * Math.Cos(theta));
        }

        /// <summary>
        /// Both operators return new vectors and leave their operands unchanged.
        /// </summary>
        public static Vec2 operator *(Vec2 v, float s)
        {
            return new Vec2(v.X * s, v.Y * s);
        }

        public static Vec2 operator +(Vec2 a, Vec2 b)
        {
            return new Vec2(a.X + b.X, a.Y + b.Y);
        }
    }

    public class Vec3
    {
        public float X;
        public float Y;
        public float Z;

        public Vec3()
        {
        }

        public Vec3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vec3(Vec3 v)
        {
            X = v.X;
            Y = v.Y;
            Z = v.Z;
        }

        public float dot(ref Vec3 v)
        {
            return X * v.X + Y * v.Y + Z * v.Z;
        }

        public float magnitude()
        {
            return (float)Math.Sqrt(X * X + Y * Y + Z * Z);
        }

        /// <summary>
        /// A zero vector is left as it is.
        /// </summary>
        public void normalise()
        {
            // For example, (3,0,4) has magnitude 5 and becomes (0.6,0,0.8).
            float m = magnitude();
            if (m == 0)
                return;
            X /= m;
            Y /= m;
            Z /= m;
        }

        /// <summary>
        /// Turns the vector in place by theta radians about the vertical axis through centre (the
        /// origin when centre is null), in the X-Z plane as modFunctions.Rotate3D does.
        /// </summary>
        public void rotateY(float theta, Vec3 centre)
        {
            float cx = 0, cz = 0;
            if (centre != null)
            {
                cx = centre.X;
                cz = centre.Z;
            }
            // Works in double and then casts back, with Y untouched. Rotating (1,0,0) by pi/2
            // about the origin gives (0,0,1).
            double x = X - cx;
            double z = Z - cz;
            X = (float)(x * Math.Cos(theta) - z * Math.Sin(theta) + cx);
            Z = (float)(x * Math.Sin(theta) + z * Math.Cos(theta) + cz);
        }

        /// <summary>
        /// The plan point: X across and Z down the plan.
        /// </summary>
        public PointF toPoint()
        {
            return new PointF(X, Z);
        }

        /// <summary>
        /// The arithmetic operators return new vectors and never change their operands.
        /// </summary>
        public static Vec3 operator -(Vec3 a, Vec3 b)
        {
            return new Vec3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vec3 operator +(Vec3 a, Vec3 b)
        {
            return new Vec3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vec3 operator *(Vec3 v, float s)
        {
            return new Vec3(v.X * s, v.Y * s, v.Z * s);
        }
    }

    /// <summary>
    /// A closed outline in the X-Z plane, built from its edges.
    /// </summary>
    public class Polygon
    {
        private List<Line> lines;

        public Polygon()
        {
            lines = new List<Line>();
        }

        public void addLine(ref Line line)
        {
            lines.Add(line);
        }

        /// <summary>
        /// True when the point lies inside the outline, counting the edges crossed by a ray from
        /// the point along +X.
        /// </summary>
        public bool internalTest(Vec3 point)
        {
            bool inside = false;
            foreach (Line line in lines)
            {
                Vec3 a = line.startPoint;
                Vec3 b = line.endPoint;
                // The test is true only for edges that straddle the horizontal line through the
                // point. That also means a.Z differs from b.Z, so the division below cannot be by
                // zero, and horizontal edges are skipped.
                if ((a.Z > point.Z) != (b.Z > point.Z))
                {
                    // x is where the edge crosses the point's Z. Each crossing to the point's
                    // right flips the result, so an odd count means inside. For a 0..10 square and
                    // the point (5,5), only the right edge (x = 10) counts, so the point is
                    // inside. Edges are checked one at a time, so their order in the list does not
                    // matter.
                    float x = a.X + (point.Z - a.Z) * (b.X - a.X) / (b.Z - a.Z);
                    if (point.X < x)
                        inside = !inside;
                }
            }
            return inside;
        }
    }

    public class Plane
    {
        private Vec3 m_point;
        private Vec3 m_normal;

        /// <summary>
        /// Stores a copy of a as the plane's point and the cross product (b - a) x (c - a) as its
        /// normal, not normalised. Three collinear points give a zero normal, and lineIntersect
        /// then always returns false.
        /// </summary>
        public Plane(ref Vec3 a, ref Vec3 b, ref Vec3 c)
        {
            Vec3 u = b - a;
            Vec3 v = c - a;
            m_point = new Vec3(a);
            m_normal = new Vec3(u.Y * v.Z - u.Z * v.Y, u.Z * v.X - u.X * v.Z, u.X * v.Y - u.Y * v.X);
        }

        /// <summary>
        /// t is where the line's infinite extension meets the plane (0 at its start, 1 at its end)
        /// and point is that place; the result is true when it falls on the segment. A line parallel
        /// to the plane leaves point and t unchanged and gives false.
        /// </summary>
        public bool lineIntersect(ref Line line, ref Vec3 point, ref float t)
        {
            // t = normal . (planePoint - start) / (normal . V). For the plane through (0,0,0),
            // (1,0,0) and (0,0,1), the normal is (0,-1,0). A line from (0,-1,0) to (0,1,0) gives a
            // denominator of -2 and a numerator of -1, so t = 0.5 and the point is the origin.
            Vec3 v = line.V;
            float denominator = m_normal.dot(ref v);
            if (denominator == 0)
                return false;
            Vec3 toPlane = m_point - line.startPoint;
            t = m_normal.dot(ref toPlane) / denominator;
            point = line.getPointOnLine(t);
            // Both ends are inclusive, so a line that starts or ends on the plane counts as a hit.
            return t >= 0 & t <= 1;
        }
    }
}
