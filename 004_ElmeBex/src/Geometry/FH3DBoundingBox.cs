/*
 * Axis-aligned 3D box built on FH3DPoint fields. AddPoint grows it, Contains tests inclusive
 * bounds on all three axes through FHDouble, IsEmpty reports a flat box, and Scale returns an
 * enlarged copy. Size, Width, Height, Depth and Volume are derived from the two corners.
 */
using ElmeBex.Maths;

namespace ElmeBex.Geometry
{
    public class FH3DBoundingBox
    {
        /// <summary>
        /// Min holds the largest double and Max the smallest, so the first AddPoint replaces every
        /// component of both.
        /// </summary>
        public FH3DBoundingBox()
        {
            Min = new FH3DPoint(double.MaxValue, double.MaxValue, double.MaxValue);
            Max = new FH3DPoint(double.MinValue, double.MinValue, double.MinValue);
        }

        public FH3DBoundingBox(FH3DBoundingBox other)
        {
            Min = new FH3DPoint(other.Min);
            Max = new FH3DPoint(other.Max);
        }

        /// <summary>
        /// True when any single extent is zero according to FHDouble.IsZero, so a flat box, such as
        /// one built from a single point, counts as empty.
        /// </summary>
        public bool IsEmpty()
        {
            double x = Max.mX - Min.mX;
            double y = Max.mY - Min.mY;
            double z = Max.mZ - Min.mZ;
            return FHDouble.IsZero(x) || FHDouble.IsZero(y) || FHDouble.IsZero(z);
        }

        public bool Contains(FH3DPoint inPoint)
        {
            return FHDouble.IsHigherOrEqual(inPoint.mX, Min.mX) && FHDouble.IsHigherOrEqual(inPoint.mY, Min.mY) && FHDouble.IsHigherOrEqual(inPoint.mZ, Min.mZ)
                    && FHDouble.IsLowerOrEqual(inPoint.mX, Max.mX) && FHDouble.IsLowerOrEqual(inPoint.mY, Max.mY) && FHDouble.IsLowerOrEqual(inPoint.mZ, Max.mZ);
        }

        public void AddPoint(FH3DPoint inPoint)
        {
            if (FHDouble.IsHigher(Min.mX, inPoint.mX)) Min.mX = inPoint.mX;
            if (FHDouble.IsHigher(Min.mY, inPoint.mY)) Min.mY = inPoint.mY;
            if (FHDouble.IsHigher(Min.mZ, inPoint.mZ)) Min.mZ = inPoint.mZ;

            if (FHDouble.IsLower(Max.mX, inPoint.mX)) Max.mX = inPoint.mX;
            if (FHDouble.IsLower(Max.mY, inPoint.mY)) Max.mY = inPoint.mY;
            if (FHDouble.IsLower(Max.mZ, inPoint.mZ)) Max.mZ = inPoint.mZ;
        }

        /// <summary>
        /// Scales a copy and leaves this box unchanged. Each extent is multiplied by percents and
        /// the difference is split evenly between the two sides, so Z from 2 to 6 with 0.5 becomes
        /// 3 to 5.
        /// </summary>
        public FH3DBoundingBox Scale(double percents)
        {
            FH3DBoundingBox box = new FH3DBoundingBox(this);

            //calcul des dimensions
            double dimX = Max.mX - Min.mX;
            double scaledDimX = dimX * percents;
            double dimY = Max.mY - Min.mY;
            double scaledDimY = dimY * percents;
            double dimZ = Max.mZ - Min.mZ;
            double scaledDimZ = dimZ * percents;

            box.Min.mX -= (scaledDimX - dimX) / 2.0; box.Max.mX += (scaledDimX - dimX) / 2.0;
            box.Min.mY -= (scaledDimY - dimY) / 2.0; box.Max.mY += (scaledDimY - dimY) / 2.0;
            box.Min.mZ -= (scaledDimZ - dimZ) / 2.0; box.Max.mZ += (scaledDimZ - dimZ) / 2.0;

            return box;
        }

        public FH3DPoint Min { get; internal set; }
        public FH3DPoint Max { get; internal set; }

        /// <summary>
        /// Uses FH3DPoint's point-minus-point operator, so each component is the box's extent along
        /// that axis.
        /// </summary>
        public FH3DVector Size { get => Max - Min; }

        public double Width { get => Max.mX - Min.mX; }
        public double Height { get => Max.mY - Min.mY; }
        public double Depth { get => Max.mZ - Min.mZ; }
        public double Volume { get => Width * Height * Depth; }
    }
}
