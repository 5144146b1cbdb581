/*
 * Builds a numbered parts list and prints it onto page images. addPart numbers parts from 1 for
 * each identifier and stores them in a two-level dictionary. Each Part looks up its category from
 * its user code when it is constructed. getOrderedParts regroups the stored parts in the order
 * that modMain.UnitList lists the categories. render then writes those groups as text rows, adding
 * pages when it runs out of room and putting a footer on every page. Part.render separately draws
 * a part's label as a circled tag at a point on a drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace LORDETRA
{
    public class Part
    {
        private string description;
        private string identifier;
        private int number;
        private string category;
        private string userCode;

        private float width;
        private float height;
        private float depth;

        public Part(string description, string identifier, int number, string userCode, float width, float height, float depth)
        {
            this.description = description;
            this.identifier = identifier;
            this.number = number;
            this.userCode = userCode;
            this.width = width;
            this.height = height;
            this.depth = depth;

            findCategory();
        }

        private void findCategory()
        {
            // The category is looked up only here, and getCategory returns this stored value from
            // then on.
            category = modMain.UnitList.getCategory(userCode, false);
        }

        public string getCategory()
        {
            return category;
        }

        public string getDescription()
        {
            return description;
        }

        public string getIdentifier()
        {
            return identifier;
        }

        public int getNumber()
        {
            return number;
        }

        public float getWidth()
        {
            return width;
        }

        public float getHeight()
        {
            return height;
        }

        public float getDepth()
        {
            return depth;
        }

        public void render(Graphics g, PointF centre, bool flipY)
        {
            // A centre of exactly (0, 0) means the tag is not drawn.
            if (centre.X == 0 && centre.Y == 0)
                return;

            // The scale and the translation are undone in reverse order at the end, so the
            // caller's transform comes back as it was.
            g.TranslateTransform(centre.X, centre.Y);

            if (flipY)
            {
                g.ScaleTransform(1, -1);
            }

            Font font = new Font("Ariel", 100);
            string idNum = identifier + number.ToString();
            SizeF size = g.MeasureString(idNum, font);

            // The oval is the text's measured box centred on the origin, so the white fill sits
            // behind the label and fits it.
            g.FillEllipse(Brushes.White, -(int)Math.Round(size.Width / 2), -(int)Math.Round(size.Height / 2), size.Width, size.Height);
            g.DrawEllipse(Pens.Black, -(int)Math.Round(size.Width / 2), -(int)Math.Round(size.Height / 2), size.Width, size.Height);
            g.DrawString(idNum, font, System.Drawing.Brushes.Black, new Point(-(int)Math.Round(size.Width / 2), -(int)Math.Round(size.Height / 2)));

            
            if (flipY)
            {
                g.ScaleTransform(1, -1);
            }

            g.TranslateTransform(-centre.X, -centre.Y);
        }
    };

    public class PartsList
    {
        private Dictionary<string, Dictionary<int, Part>> parts;

        private Font partFont, subTitleFont, titleFont;
        private Point PAGE_DIMENSIONS;

        public Part addPart(string description, string identifier, string userCode, float width, float height, float depth)
        {
            // if first part of given type.
            if (!parts.ContainsKey(identifier))
            {
                parts[identifier] = new Dictionary<int, Part>();
            }

            // Numbers count up from 1 per identifier: with A1 and A2 already stored, the next A
            // part gets 3.
            int partNumber = parts[identifier].Count + 1;

            Part part = new Part(description, identifier, partNumber, userCode, width, height, depth);

            parts[identifier][partNumber] = part;

            return part;
        }

        public void clear()
        {
            parts.Clear();
        }

        public Dictionary<string, Dictionary<int, Part>> getParts()
        {
            return parts;
        }

        /// <summary>
        /// Parts whose category is not in the unit list's category list are left out. Categories
        /// with no parts add no group, so every returned list holds at least one part. Within a
        /// group, parts follow dictionary enumeration order.
        /// </summary>
        public List<List<Part>> getOrderedParts()
        {
            List<List<Part>> orderedParts = new List<List<Part>>();

            // fill list
            foreach (string category in modMain.UnitList.getCategoryList(false))
            {
                List<Part> categoryParts = new List<Part>();

                // find all parts in this category.
                foreach (KeyValuePair<string, Dictionary<int, Part>> partTypes in parts)
                {
                    Dictionary<int, Part> partsOfType = partTypes.Value;
                    foreach (KeyValuePair<int, Part> x in partsOfType)
                    {
                        Part part = x.Value;
                        if (part.getCategory() == category)
                        {
                            categoryParts.Add(part);
                        }
                    }
                }

                if (categoryParts.Count > 0)
                {
                    orderedParts.Add(categoryParts);
                }
            }

            return orderedParts;
        }

        private void checkPageEnd(ref Graphics g, ref int y, ref List<Image> pages)
        {
            // Once y passes 900, a fresh white page the size of PAGE_DIMENSIONS is started and
            // writing continues at y 100. g, y and pages are passed by ref so the caller keeps
            // drawing on the new page.
            if (y > 900)
            {
                y = 100;
                pages.Add(new Bitmap(PAGE_DIMENSIONS.X, PAGE_DIMENSIONS.Y));
                g = Graphics.FromImage(pages[pages.Count-1]);
                g.FillRectangle(Brushes.White, 0, 0, PAGE_DIMENSIONS.X, PAGE_DIMENSIONS.Y);
            }
        }

        public void render(ref List<Image> pages)
        {
            PartsList partsList = this;

            // pages must already hold at least one image. The first page is cleared and written on
            // here, and checkPageEnd creates any later pages.
            Graphics g = Graphics.FromImage(pages[0]);
            g.FillRectangle(Brushes.White, 0, 0, PAGE_DIMENSIONS.X, PAGE_DIMENSIONS.Y);

            g.DrawString("Parts List", titleFont, System.Drawing.Brushes.Black, new PointF(300, 40));

            List<List<Part>> plist = partsList.getOrderedParts();

            // start position of parts list
            int y = 200;
            
            foreach (List<Part> categoryParts in plist)
            {
                // skip accessories.
                if (categoryParts[0].getCategory() == "Accessories")
                {
                    continue;
                }

                // categoryParts[0] always exists because getOrderedParts never returns an empty
                // group.
                g.DrawString(categoryParts[0].getCategory(), subTitleFont, System.Drawing.Brushes.Black, new PointF(50, y));
                // A heading takes 25 units, each part row 20, and a 20-unit gap follows each
                // category. The page check runs after every step, so no row starts below 900.
                y += 25;
                checkPageEnd(ref g, ref y, ref pages);

                foreach (Part part in categoryParts)
                {
                    g.DrawString(part.getIdentifier() + part.getNumber().ToString() + "      " + part.getDescription(), partFont, System.Drawing.Brushes.Black, new PointF(100, y));
                    // Dimensions use default float formatting and sit in a second column at x 490.
                    g.DrawString("w" + part.getWidth().ToString() + " x h" + part.getHeight().ToString() + " x d" + part.getDepth().ToString(), partFont, System.Drawing.Brushes.Black, new PointF(490, y));

                    // move down 20 pixels.
                    y += 20;
                    checkPageEnd(ref g, ref y, ref pages);
                }

                y += 20;
                checkPageEnd(ref g, ref y, ref pages);
            }

            // Footers are written after all rows so that pages.Count is final; with three pages,
            // each footer reads "Page n of 3". The date is day/month/year without zero padding,
            // placed at y 1000.
            int pageNum = 1;
            foreach (Image img in pages)
            {
                g = Graphics.FromImage(img);
                g.DrawString("Printed on " + DateAndTime.Now.Date.Day + "/" + DateAndTime.Now.Date.Month + "/" + DateAndTime.Now.Date.Year, partFont, System.Drawing.Brushes.Black, new PointF(50, 1000));
                g.DrawString("Page " + pageNum.ToString() + " of " + pages.Count.ToString(), partFont, System.Drawing.Brushes.Black, new PointF(570, 1000));
                pageNum++;
            }
        }
    };
}
