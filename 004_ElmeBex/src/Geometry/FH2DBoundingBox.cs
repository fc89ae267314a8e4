/*
 * Axis-aligned 2D box that grows point by point through AddPoint, is tested with Contains (bounds
 * inclusive) and IsEmpty, and is enlarged about its centre with Scale. All comparisons go through
 * FHDouble's tolerance helpers.
 */
using ElmeBex.Maths;

namespace ElmeBex.Geometry
{
    public class FH2DBoundingBox
    {
        /// <summary>
        /// The box starts inverted, with Min at the largest double and Max at the smallest, so the
        /// first AddPoint sets both corners to that point.
        /// </summary>
        public FH2DBoundingBox()
        {
            Min = new FH2DPoint(double.MaxValue, double.MaxValue);
            Max = new FH2DPoint(double.MinValue, double.MinValue);
        }

        public FH2DBoundingBox(FH2DBoundingBox other)
        {
            Min = new FH2DPoint(other.Min);
            Max = new FH2DPoint(other.Max);
        }

        public bool IsEmpty()
        {
            double x = Max.X - Min.X;
            double y = Max.Y - Min.Y;
            return FHDouble.IsZero(x) || FHDouble.IsZero(y);
        }

        public bool Contains(FH2DPoint inPoint)
        {
            return FHDouble.IsHigherOrEqual(inPoint.X, Min.X) && FHDouble.IsHigherOrEqual(inPoint.Y, Min.Y)
                    && FHDouble.IsLowerOrEqual(inPoint.X, Max.X) && FHDouble.IsLowerOrEqual(inPoint.Y, Max.Y);
        }

        /// <summary>
        /// Changes the existing Min and Max point objects in place, so a reference to Min or Max
        /// taken earlier sees the update.
        /// </summary>
        public void AddPoint(FH2DPoint inPoint)
        {
            if (FHDouble.IsHigher(Min.X, inPoint.X)) Min.X = inPoint.X;
            if (FHDouble.IsHigher(Min.Y, inPoint.Y)) Min.Y = inPoint.Y;

            if (FHDouble.IsLower(Max.X, inPoint.X)) Max.X = inPoint.X;
            if (FHDouble.IsLower(Max.Y, inPoint.Y)) Max.Y = inPoint.Y;
        }

        /// <summary>
        /// percents is a factor applied to a copy's width and height, and the centre stays fixed. X
        /// from 0 to 10 with 1.5 gives a width of 15, so 2.5 is added on each side, giving -2.5 to
        /// 12.5.
        /// </summary>
        public FH2DBoundingBox Scale(double percents)
        {
            FH2DBoundingBox box = new FH2DBoundingBox(this);

            //calcul des dimensions
            double dimX = Max.X - Min.X;
            double scaledDimX = dimX * percents;
            double dimY = Max.Y - Min.Y;
            double scaledDimY = dimY * percents;

            box.Min.X -= (scaledDimX - dimX) / 2.0; box.Max.X += (scaledDimX - dimX) / 2.0;
            box.Min.Y -= (scaledDimY - dimY) / 2.0; box.Max.Y += (scaledDimY - dimY) / 2.0;

            return box;
        }

        public FH2DPoint Min { get; internal set; }
        public FH2DPoint Max { get; internal set; }

        public double Width { get => Max.X - Min.X; }
        public double Height { get => Max.Y - Min.Y; }
        public double Area { get => Width * Height; }
    }
}
