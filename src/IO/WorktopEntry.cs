/*
 * Holds a worktop's corner points, fillet radii, flags, thickness, finish and datum for XML
 * storage. The CWorkTop constructor maps the defaults switch to Flags and passes the rest on to
 * the main constructor. That constructor indexes points and radii from 0 and wraps the finish.
 * SaveEntry writes a Worktop element: attributes, the finish, then Points and FilletRadii
 * children.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace LORDETRA.IO
{
    public class WorktopEntry : BaseEntry
    {
        public short Flags;
        public short Thickness;
        public FinishEntry Finish;
        public short Datum;

        /// <summary>
        /// The corner points of the unit worktop
        /// </summary>
        public List<StandardPoint> points = new List<StandardPoint>();
        
        /// <summary>
        /// Worktop corners fillet radii.
        /// </summary>
        public List<FilletRadius> filletRadii = new List<FilletRadius>();
        /// <summary>
        /// Only Datum, Flags and Thickness are read. Finish stays null and both lists stay empty,
        /// so Finish must be assigned before SaveEntry calls Finish.Save.
        /// </summary>
        public WorktopEntry(ref XmlReader reader) {
            Datum = short.Parse(reader.GetAttribute("Datum"));
            Flags = short.Parse(reader.GetAttribute("Flags"));
            Thickness = short.Parse(reader.GetAttribute("Thickness"));
        }

        public WorktopEntry(PointF[] points, 
                            float[] FilletRadii,
                            short Flags,
                            short Thickness,
                            TFinish Finish,
                            short Datum) {
            // Points and fillet radii each number from 0 independently.
            int index = 0;
            foreach (PointF point in points) {
                this.points.Add(new StandardPoint(index, point.X, point.Y, "Point"));
                index++;
            }

            index = 0;
            foreach (float fillet in FilletRadii) {
                filletRadii.Add(new FilletRadius(index, fillet));
                index++;
            }
            this.Flags = Flags;
            this.Thickness = Thickness;
            this.Finish = new FinishEntry(Finish, (string)null);
            this.Datum = Datum;
        }
        /// <summary>
        /// Flags is 0 when the worktop uses defaults and 1 otherwise.
        /// </summary>
        public WorktopEntry(CWorkTop w) 
            : this(
                w.Points,
                w.FilletRadii,
                Convert.ToInt16(w.mUseDefaults ? 0 : 1), 
                w.Thickness, 
                w.Finish,
                w.Datum) {
        }

        protected override void SaveEntry(ref XmlWriter writer) {
            writer.WriteStartElement("Worktop");
            writer.WriteAttributeString("Datum", Datum.ToString());
            writer.WriteAttributeString("Flags", Flags.ToString());
            writer.WriteAttributeString("Thickness", Thickness.ToString());
            Finish.Save(ref writer);
            writer.WriteStartElement("Points");
            foreach (StandardPoint point in points) {
                point.Save(ref writer);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("FilletRadii");
            foreach (FilletRadius fillet in filletRadii) {
                fillet.Save(ref writer);
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
