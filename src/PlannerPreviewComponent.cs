/*
 * Wraps a caller-supplied drawing routine in a movable, zoomable preview box on a shared Graphics
 * surface. bounds holds the on-screen top-left with the unscaled size, and the drawn box is that
 * size times scale. render sets a translate-then-scale transform, lets the delegate draw in local
 * units, then endRender outlines the box and draws zoom and visible controls while the mouse is
 * over it. hitTest, hitTestControls, setMouseClickPosition and drag all work in the same surface
 * coordinates, and zoom clicks change both scale and bounds so the box resizes about its centre.
 */
using System;
using System.Drawing;

namespace LORDETRA
{
    public class PlannerPreviewComponent
    {
        public Rectangle bounds;
        public delegate void renderDelegate(Graphics g);
        private renderDelegate renderDelegateFunc;

        private int mouseClickX;
        private int mouseClickY;

        protected bool over;
        protected Vec2 scale;

        protected const int CONTROLS_SIZE = 30;
        private const float ZOOM_STEP = 0.1f;

        public PlannerPreviewComponent(Rectangle bounds, Vec2 scale, renderDelegate renderDelegateFunc)
        {
            this.over = false;
            this.bounds = bounds;
            this.renderDelegateFunc = renderDelegateFunc;
            this.scale = scale;
        }

        public bool hitTest(int x, int y)
        {
            // Only the size is scaled; the origin stays at bounds.X, bounds.Y. Strict comparisons
            // make a point exactly on an edge a miss.
            RectangleF b = new RectangleF(bounds.X, bounds.Y, bounds.Width * scale.X, bounds.Height * scale.Y);

            if (x > b.X && x < (b.X + b.Width) && y > b.Y && y < (b.Y + b.Height))
            {
                return true;
            }

            return false;
        }

        public bool hitTestDeleteControl(int x, int y)
        {
            Point p = new Point();
            // The delete area starts CONTROLS_SIZE left of the scaled right edge, is twice that
            // wide and sits along the top of the box.
            p.X = (int)Math.Round(bounds.Width * scale.X - CONTROLS_SIZE);
            p.Y = bounds.Y;

            p.X += bounds.X;

            if (x > p.X && x < (p.X + CONTROLS_SIZE * 2) && y > p.Y && y < (p.Y + CONTROLS_SIZE))
            {
                return true;
            }

            return false;
        }

        private void hitTestZoomOutControl(int x, int y)
        {
            Point p = new Point();
            p.X = (int)Math.Round(bounds.Width / 2.0 * scale.X);
            // CONTROLS_SIZE / 2 is integer division (15), which centres the 30-high area
            // vertically.
            p.Y = (int)Math.Round(bounds.Height / 2.0 * scale.Y - CONTROLS_SIZE / 2 + bounds.Y);

            p.X += bounds.X;

            if (x > p.X && x < (p.X + CONTROLS_SIZE * 2) && y > p.Y && y < (p.Y + CONTROLS_SIZE))
            {
                // Refuses a step that would take scale.X to 0.1 or below; only X is checked
                // because both axes change together.
                if ((scale.X - ZOOM_STEP) <= 0.1)
                    return;

                // Re-centres after the step: a width of 200 is 200 wide at scale 1.0 and 180 at
                // 0.9, so w = -10 and bounds.X moves right by 10, shrinking the box equally on
                // both sides.
                float originalWidth = bounds.Width * scale.X;
                float originalHeight = bounds.Height * scale.Y;

                scale.X -= ZOOM_STEP;
                scale.Y -= ZOOM_STEP;

                float newWidth = bounds.Width * scale.X;
                float newHeight = bounds.Height * scale.Y;

                float w = (newWidth - originalWidth) / 2.0f;
                float h = (newHeight - originalHeight) / 2.0f;

                bounds.X = (int)Math.Round(bounds.X - w);
                bounds.Y = (int)Math.Round(bounds.Y - h);
            }
        }

        private void hitTestZoomInControl(int x, int y)
        {
            Point p = new Point();
            // Mirrors the zoom-out area, ending at the horizontal centre. No upper limit on scale
            // is applied.
            p.X = (int)Math.Round(bounds.Width / 2.0 * scale.X - CONTROLS_SIZE);
            p.Y = (int)Math.Round(bounds.Height / 2.0 * scale.Y - CONTROLS_SIZE / 2 + bounds.Y);

            p.X += bounds.X;

            if (x > p.X && x < (p.X + CONTROLS_SIZE) && y > p.Y && y < (p.Y + CONTROLS_SIZE))
            {
                float originalWidth = bounds.Width * scale.X;
                float originalHeight = bounds.Height * scale.Y;

                scale.X += ZOOM_STEP;
                scale.Y += ZOOM_STEP;

                float newWidth = bounds.Width * scale.X;
                float newHeight = bounds.Height * scale.Y;

                float w = (newWidth - originalWidth) / 2.0f;
                float h = (newHeight - originalHeight) / 2.0f;

                bounds.X = (int)Math.Round(bounds.X - w);
                bounds.Y = (int)Math.Round(bounds.Y - h);
            }
        }

        public bool hitTestControls(int x, int y)
        {
            // Both zoom tests act only as side effects; the return value reports just whether the
            // delete control was hit.
            hitTestZoomInControl(x, y);
            hitTestZoomOutControl(x, y);
            return hitTestDeleteControl(x, y);
        }

        private void renderControls(Graphics g, Image zoomInImage, Image zoomOutImage, Image visibleImage)
        {
            Point zoomInPos = new Point();
            // Positions are relative to the box's top-left because endRender translates there
            // first. Both zoom images are centred vertically using the zoom-in image's height.
            zoomInPos.X = (int)Math.Round(bounds.Width / 2.0 * scale.X - zoomInImage.Width);
            zoomInPos.Y = (int)Math.Round(bounds.Height / 2.0 * scale.Y - zoomInImage.Height / 2.0);
            g.DrawImage(zoomInImage, zoomInPos);

            Point zoomOutPos = new Point();
            zoomOutPos.X = (int)Math.Round(bounds.Width / 2.0 * scale.X);
            zoomOutPos.Y = (int)Math.Round(bounds.Height / 2.0 * scale.Y - zoomInImage.Height / 2.0);
            g.DrawImage(zoomOutImage, zoomOutPos);

            Point p = new Point();

            if (visibleImage != null)
            {
                p.X = (int)Math.Round((double)(bounds.Width * scale.X - visibleImage.Width));
                p.Y = 0;

                g.DrawImage(visibleImage, p);
            }
        }

        protected void startRender(Graphics g)
        {
            // Translating before scaling keeps bounds.X and bounds.Y in surface units while the
            // delegate's local units are multiplied by scale.
            g.TranslateTransform(bounds.X, bounds.Y);
            g.ScaleTransform(scale.X, scale.Y);
        }

        public void endRender(Graphics g, Image zoomInImage, Image zoomOutImage, Image visibleImage)
        {
            // TranslateTransform prepends, so a point p now maps to (p - bounds.Location) * scale
            // + bounds.Location. Drawing the rectangle bounds therefore outlines the scaled box
            // exactly where hitTest looks.
            g.TranslateTransform(-bounds.X, -bounds.Y);

            if (over)
            {
                // draw bounds.
                g.DrawRectangle(Pens.Blue, bounds);
            }

            // zoom in control.
            if (zoomInImage != null && over)
            {
                // Controls are drawn unscaled, with only the translation to the box origin.
                // Without a zoom-in image, no controls appear even while the mouse is over the
                // box.
                g.ResetTransform();
                g.TranslateTransform(bounds.X, bounds.Y);
                renderControls(g, zoomInImage, zoomOutImage, visibleImage);
            }

            g.ResetTransform();
        }

        public void render(Graphics g, Image zoomInImage, Image zoomOutImage, Image visibleImage)
        {
            // This order is required because endRender undoes the transform set up by startRender.
            startRender(g);
            renderSpecific(g);
            endRender(g, zoomInImage, zoomOutImage, visibleImage);
        }

        protected void renderSpecific(Graphics g)
        {
            renderDelegateFunc(g);
        }

        public void setBounds(Rectangle bounds)
        {
            this.bounds.X = bounds.X;
            this.bounds.Y = bounds.Y;
            this.bounds.Width = bounds.Width;
            this.bounds.Height = bounds.Height;
        }

        public void setX(int x)
        {
            this.bounds.X = x;
        }

        public void setY(int y)
        {
            this.bounds.Y = y;
        }

        public void setWidth(int width)
        {
            this.bounds.Width = width;
        }

        public void setHeight(int height)
        {
            this.bounds.Height = height;
        }

        public void setMouseClickPosition(int x, int y)
        {
            // Clicking at x = 130 on a box at X = 100 stores -30, so drag(200, ...) puts X at 170
            // and the grabbed point stays under the cursor.
            mouseClickX = bounds.X - x;
            mouseClickY = bounds.Y - y;
        }

        public void drag(int x, int y)
        {
            this.bounds.X = x + mouseClickX;
            this.bounds.Y = y + mouseClickY;
        }

        public bool mouse_over
        {
            get { return over; }
            set { over = value; }
        }

        public Vec2 component_scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Rectangle componentBounds
        {
            get { return bounds; }
        }
    };
}
