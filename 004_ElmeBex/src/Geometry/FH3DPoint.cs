/*
 * Mutable 3D point with public fields, the operators that combine points with FH3DVector values,
 * and implicit conversions to WPF's Point3D and to FH3DVector.
 */
using System.Windows.Media.Media3D;

namespace ElmeBex.Geometry
{
    public class FH3DPoint
    {
        public double mX = 0.0;
        public double mY = 0.0;
        public double mZ = 0.0;

        public FH3DPoint()
        {
        }

        public FH3DPoint(FH3DPoint other)
        {
            mX = other.mX;
            mY = other.mY;
            mZ = other.mZ;
        }

        public FH3DPoint(double x, double y, double z)
        {
            mX = x; mY = y; mZ = z;
        }

        /// <summary>
        /// A point plus or minus a vector gives a new point; point minus point, defined below,
        /// gives the vector from pt2 to pt1.
        /// </summary>
        public static FH3DPoint operator +(FH3DPoint pt, FH3DVector v)
        {
            return new FH3DPoint(pt.mX + v.mX, pt.mY + v.mY, pt.mZ + v.mZ);
        }

        public static FH3DPoint operator -(FH3DPoint pt, FH3DVector v)
        {
            return new FH3DPoint(pt.mX - v.mX, pt.mY - v.mY, pt.mZ - v.mZ);
        }

        public static FH3DVector operator -(FH3DPoint pt1, FH3DPoint pt2)
        {
            return new FH3DVector(pt1.mX - pt2.mX, pt1.mY - pt2.mY, pt1.mZ - pt2.mZ);
        }

        /// <summary>
        /// Conversion to and from Point3D goes through FHGeometryUtils, which swaps Y and Z, so
        /// FH3DPoint(1, 2, 3) becomes Point3D(1, 3, 2).
        /// </summary>
        public static implicit operator Point3D(FH3DPoint pt)
        {
            return FHGeometryUtils.MakePoint3D(pt);
        }

        public static implicit operator FH3DPoint(Point3D pt)
        {
            return FHGeometryUtils.MakePoint3D(pt);
        }

        /// <summary>
        /// Conversions between point and vector copy the components unchanged, with no axis swap.
        /// </summary>
        public static implicit operator FH3DVector(FH3DPoint pt)
        {
            return new FH3DVector(pt.mX, pt.mY, pt.mZ);
        }

        public static implicit operator FH3DPoint(FH3DVector pt)
        {
            return new FH3DPoint(pt.mX, pt.mY, pt.mZ);
        }
    }
}
