/*
 * Captures one planner view: camera placement, rotation, side-view flag, line size, title block
 * text, page scale and offsets, three fixed preview panels, and lists of line points, labels and
 * images. SaveEntry writes a "PlannerView" element. Its attributes come first, then its children
 * in a fixed order: line points, labels, images, and finally the three "PreviewEntry" panels. The
 * XML constructor walks the reader forward through that same sequence, and each helper starts on
 * the node where the previous one stopped. Save and load must therefore keep the same order of
 * children.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace LORDETRA.IO
{
    public class PlannerViewEntry : BaseEntry
    {
        private Vec3 m_translation;
        private float m_rotation;
        private bool m_sideview;
        private double m_lineSize;

        private String m_title;
        private String m_description;
        private String m_company;
        private String m_author;
        private DateTime m_date;

        private PlannerPreviewComponentEntry renderViewImage;
        private PlannerPreviewComponentEntry renderCrossSectionImage;
        private PlannerPreviewComponentEntry renderDrawingDetails;

        private List<LinePointPreviewComponentEntry> linePoints;
        private List<LabelPreviewComponentEntry> labels;
        private List<ImagePreviewComponentEntry> images;

        private float scale;
        private float xOffset;
        private float yOffset;

        public PlannerViewEntry(PlannerView view)
        {
            // These defaults are all replaced from the view below. Only the freshly created lists
            // survive as they are.
            this.m_translation = new Vec3(2500,0,2500);
            this.m_rotation = 0;
            this.linePoints = new List<LinePointPreviewComponentEntry>();
            this.labels = new List<LabelPreviewComponentEntry>();
            this.images = new List<ImagePreviewComponentEntry>();
            this.scale = 1;
            this.xOffset = 0;
            this.yOffset = 0;


            this.m_translation = view.translation;
            this.m_rotation = view.rotation;
            this.m_lineSize = view.lineSize;
            this.m_sideview = view.sideView;

            this.m_title = view.title;
            this.m_description = view.description;
            this.m_company = view.company;
            this.m_author = view.author;
            this.m_date = view.planDate;

            this.scale = view.viewScale;
            this.xOffset = view.viewXOffset;
            this.yOffset = view.viewyOffset;

            this.renderViewImage = new PlannerPreviewComponentEntry(view.getRenderViewImage());
            this.renderCrossSectionImage = new PlannerPreviewComponentEntry(view.getCrossSectionImage());
            this.renderDrawingDetails = new PlannerPreviewComponentEntry(view.getDrawingDetails());

            foreach (LinePointPreviewComponent linePoint in view.getLinePoints())
            {
                // The whole list is passed so each entry can store its predecessor as a position
                // in this list. That position stays valid because entries are added and later
                // saved in the list's order.
                this.linePoints.Add(new LinePointPreviewComponentEntry(linePoint, view.getLinePoints()));
            }
            foreach (LabelPreviewComponent label in view.getLabels())
            {
                this.labels.Add(new LabelPreviewComponentEntry(label));
            }
            foreach (ImagePreviewComponent image in view.getImages())
            {
                this.images.Add(new ImagePreviewComponentEntry(image));
            }
            
        }

        public PlannerViewEntry(ref XmlReader reader)
        {
            // getPlannerViewVariables assigns the translation one component at a time, so a Vec3
            // must already be in place. The empty lists receive the children read below.
            this.m_translation = new Vec3(2500, 0, 2500);
            this.m_rotation = 0;
            this.linePoints = new List<LinePointPreviewComponentEntry>();
            this.labels = new List<LabelPreviewComponentEntry>();
            this.images = new List<ImagePreviewComponentEntry>();
            this.scale = 1;
            this.xOffset = 0;
            this.yOffset = 0;

            // The reader must be on the "PlannerView" element here. Its attributes are read before
            // any Read call moves the reader off it.
            getPlannerViewVariables(ref reader);

            // The three helpers share one reader position. Example: with no line points and one
            // label, readLinePoints stops on the "LabelEntry", readLabels adds it and stops on the
            // first "ImageEntry" or "PreviewEntry", and readImages continues from there.
            readLinePoints(ref reader);
            readLabels(ref reader);
            readImages(ref reader);

            getPlannerViewPreviewEntries(ref reader);
        }

        private void readImages(ref XmlReader reader)
        {
            // Unlike readLinePoints, this loop tests the current node before reading. The previous
            // helper already left the reader on the first node of this group, and reading first
            // would skip it. Being on "PreviewEntry" means there are no images.
            if (!(reader.Name=="PreviewEntry"))
            {
                while (true)
                {
                    if(reader.NodeType == XmlNodeType.Element)
                    {
                        if (!(reader.Name == "ImageEntry"))
                        {
                            break;
                        }
                        else
                        {
                            images.Add(new ImagePreviewComponentEntry(ref reader));
                        }
                    }
                    reader.Read();
                }
            }
        }

        private void readLinePoints(ref XmlReader reader)
        {
            // Read comes first here because the reader starts on the parent "PlannerView" element.
            // Nodes that are not elements, such as end tags, are passed over. The loop stops on
            // the first other element and leaves the reader there for readLabels.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (!(reader.Name == "LinePointEntry"))
                    {
                        break;
                    }
                    else
                    {
                        linePoints.Add(new LinePointPreviewComponentEntry(ref reader));
                    }
                }
            }
        }

        private void readLabels(ref XmlReader reader)
        {
            if (!(reader.Name == "PreviewEntry"))
            {
                while (true)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (!(reader.Name == "LabelEntry"))
                        {
                            break;
                        }
                        else
                        {
                            labels.Add(new LabelPreviewComponentEntry(ref reader));
                        }
                    }
                    reader.Read();
                }
            }
        }

        /// <summary>
        /// The reader must be on the first "PreviewEntry". Each later panel is expected exactly one
        /// Read further on, so the three panels must be adjacent nodes in the order SaveEntry
        /// writes them.
        /// </summary>
        private void getPlannerViewPreviewEntries(ref XmlReader reader)
        {
            renderViewImage = new PlannerPreviewComponentEntry(ref reader);
            reader.Read();
            renderCrossSectionImage = new PlannerPreviewComponentEntry(ref reader);
            reader.Read();
            renderDrawingDetails = new PlannerPreviewComponentEntry(ref reader);
        }

        private void getPlannerViewVariables(ref XmlReader reader)
        {
            // SaveEntry writes the numbers with ToString in the saving machine's culture, so a
            // comma or a dot is read as the decimal separator. A missing attribute throws.
            m_translation.X = ParseStoredFloat(reader.GetAttribute("TranslationX"));
            m_translation.Y = ParseStoredFloat(reader.GetAttribute("TranslationY"));
            m_translation.Z = ParseStoredFloat(reader.GetAttribute("TranslationZ"));
            m_rotation = ParseStoredFloat(reader.GetAttribute("Rotation"));
            m_lineSize = ParseStoredDouble(reader.GetAttribute("lineSize"));
            m_sideview = bool.Parse(reader.GetAttribute("SideView"));


            scale = ParseStoredFloat(reader.GetAttribute("Scale"));
            xOffset = ParseStoredFloat(reader.GetAttribute("xOffset"));
            yOffset = ParseStoredFloat(reader.GetAttribute("yOffset"));

            m_title = reader.GetAttribute("Title");
            m_description = reader.GetAttribute("Description");
            m_company = reader.GetAttribute("Company");
            m_author = reader.GetAttribute("Author");
            try
            {
                // Both writing and parsing use the current culture's date format. A missing or
                // unparseable Date leaves m_date at default(DateTime) instead of failing the load.
                // A missing attribute above this point throws.
                m_date = DateTime.Parse(reader.GetAttribute("Date"));
            }
            catch (Exception ex)
            {

            }
            
        }

        protected override void SaveEntry(ref XmlWriter writer)
        {
            writer.WriteStartElement("PlannerView");
            writer.WriteAttributeString("TranslationX", m_translation.X.ToString());
            writer.WriteAttributeString("TranslationY", m_translation.Y.ToString());
            writer.WriteAttributeString("TranslationZ", m_translation.Z.ToString());
            writer.WriteAttributeString("Rotation", m_rotation.ToString());
            writer.WriteAttributeString("lineSize", m_lineSize.ToString());
            writer.WriteAttributeString("SideView", m_sideview.ToString());

            writer.WriteAttributeString("Scale", scale.ToString());
            writer.WriteAttributeString("xOffset", xOffset.ToString());
            writer.WriteAttributeString("yOffset", yOffset.ToString());

            writer.WriteAttributeString("Title", m_title);
            writer.WriteAttributeString("Description", m_description);
            writer.WriteAttributeString("Company", m_company);
            writer.WriteAttributeString("Author", m_author);
            writer.WriteAttributeString("Date", m_date.ToString());


            // The line points are written in list order, which keeps the stored LastPointIndex
            // values pointing at the right entries on reload.
            foreach (var linepointEntry in linePoints)
            {
                linepointEntry.Save(ref writer);
            }
            foreach(var labelEntry in labels)
            {
                labelEntry.Save(ref writer);
            }
            foreach(var imageEntry in images)
            {
                imageEntry.Save(ref writer);
            }

            // The panels go last because readLabels and readImages treat "PreviewEntry" as the end
            // of their groups.
            renderViewImage.Save(ref writer);
            renderCrossSectionImage.Save(ref writer);
            renderDrawingDetails.Save(ref writer);
            writer.WriteEndElement();

        }
        public double getLineSize()
        {
            return m_lineSize;
        }
        public Vec3 getTranslation()
        {
            return m_translation;
        }
        public float getRotation()
        {
            return m_rotation;
        }

        public bool getSideView()
        {
            return m_sideview;
        }
        public String getTitle()
        {
            return m_title;
        }
        public String getDescription()
        {
            return m_description;
        }
        public String getCompany()
        {
            return m_company;
        }
        public String getAuthor()
        {
            return m_author;
        }
        public DateTime getDate()
        {
            return m_date;
        }
        public float getScale()
        {
            return scale;
        }
        public float getXOffset()
        {
            return xOffset;
        }
        public float getYOffset()
        {
            return yOffset;
        }
        public PlannerPreviewComponentEntry getRenderViewImage()
        {
            return renderViewImage;
        }
        public PlannerPreviewComponentEntry getRenderCrossSectionImage()
        {
            return renderCrossSectionImage;
        }
        public PlannerPreviewComponentEntry getRenderDrawingDetails()
        {
            return renderDrawingDetails;
        }
        /// <summary>
        /// These getters return the live lists, so changes made by a caller are included in a later
        /// save.
        /// </summary>
        public List<LinePointPreviewComponentEntry> getLinePoints()
        {
            return linePoints;
        }
        public List<LabelPreviewComponentEntry> getLabels()
        {
            return labels;
        }
        public List<ImagePreviewComponentEntry> getImages()
        {
            return images;
        }
    }
}
