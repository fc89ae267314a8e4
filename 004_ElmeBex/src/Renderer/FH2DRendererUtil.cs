/*
 * Maps points between 2D world coordinates and window pixels, based on a scene bounding box, a pan
 * offset and a zoom factor. Both conversions use the smaller of the horizontal and vertical
 * pixels-per-unit ratios, so the whole box fits in the window with its aspect kept. They also flip
 * Y, because screen Y grows downward. ScreenToWorld undoes WorldToScreen step by step, so both
 * need the same window size.
 */
using ElmeBex.Geometry;
using ElmeBex.Maths;
using ElmeBex.Quality;

namespace ElmeBex.Renderer
{
    public class FH2DRendererUtil
    {
        public FH2DRendererUtil()
        {
            ViewOffset = new FH2DPoint();
            SceneBoundingBox = new FH2DBoundingBox();
            Distance = 1;
        }

        public void SetSceneBoundingBox(FH2DBoundingBox inBoundingBox)
        {
            // An empty box is refused here because GetRatios divides by its width and height.
            FHException.ThrowIfFalse(!inBoundingBox.IsEmpty(), "FH2DRendererUtil.SetSceneBoundingBox : bounding box is empty",
                new Datas.FHParameter("Min", inBoundingBox.Min.ToString()), new Datas.FHParameter("Max", inBoundingBox.Max.ToString()));

            // The stored box is the result of Scale(1.1), not the box that was passed in.
            SceneBoundingBox = inBoundingBox.Scale(1.1);
        }

        public void SetViewOffset(FH2DPoint inPoint)
        {
            ViewOffset = inPoint;
        }

        public void SetViewDistance(double inDistance)
        {
            // Distance multiplies both ratios, so a value of 2 doubles the pixels per world unit.
            Distance = inDistance;
        }

        public FH2DPoint ScreenToWorld(FH2DPoint inScreenPoint, int inWndWidth, int inWndHeight)
        {
            double lPointX = inScreenPoint.X + ViewOffset.X;
            // This undoes the flip and offset in WorldToScreen, leaving the pixel distance up from
            // the box minimum.
            double lPointY = inWndHeight - (inScreenPoint.Y + ViewOffset.Y);
            
            double ratioX;
            double ratioY;

            GetRatios(out ratioX, out ratioY, inWndWidth, inWndHeight);

            double lRatio = ratioX;

            // ratioY replaces ratioX only when it is lower by more than the tolerance.
            if (FHDouble.IsLower(ratioY, ratioX))
            {
                lRatio = ratioY;
            }

            double lX = lPointX / lRatio;
            lPointY /= lRatio;

            lX += SceneBoundingBox.Min.X;
            lPointY += SceneBoundingBox.Min.Y;

            return new FH2DPoint(lX, lPointY);
        }

        public FH2DPoint WorldToScreen(FH2DPoint inWorldPoint, int inWndWidth, int inWndHeight)
        {
            double ratioX;
            double ratioY;

            GetRatios(out ratioX, out ratioY, inWndWidth, inWndHeight);

            double lRatio = ratioX;

            if (FHDouble.IsLower(ratioY, ratioX))
            {
                lRatio = ratioY;
            }

            FH2DPoint lPointWorld = new FH2DPoint(inWorldPoint.X, inWorldPoint.Y);

            double lX = lPointWorld.X - SceneBoundingBox.Min.X;
            lX *= lRatio;

            double lY = lPointWorld.Y - SceneBoundingBox.Min.Y;
            lY *= lRatio;

            // With an 800x600 window, a box from (0,0) to (100,50), Distance 1 and no offset, the
            // ratio is min(8,12) = 8. The point (50,25) then maps to (400, 600-200) = (400,400).
            return new FH2DPoint(lX - ViewOffset.X, inWndHeight - lY - ViewOffset.Y);
        }

        public int WndWidth
        {
            get;
            internal set;
        }

        public int WndHeight
        {
            get;
            internal set;
        }

        public FH2DBoundingBox SceneBoundingBox
        {
            get;
            internal set;
        }

        public FH2DPoint ViewOffset
        {
            get;
            internal set;
        }

        public double Distance
        {
            get;
            internal set;
        }

        private void GetRatios(out double ratioX, out double ratioY, int inWndWidth, int inWndHeight)
        {
            double lArgWidth = Distance * inWndWidth;
            double lArgHeight = Distance * inWndHeight;

            double size = SceneBoundingBox.Max.X - SceneBoundingBox.Min.X;
            // Pixels per world unit along X, for example 800 / 100 = 8.
            ratioX = lArgWidth / size;

            size = SceneBoundingBox.Max.Y - SceneBoundingBox.Min.Y;
            ratioY = lArgHeight / size;
        }
    }
}
