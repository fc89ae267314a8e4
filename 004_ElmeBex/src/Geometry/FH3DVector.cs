/*
 * Mutable 3D vector with a length, in-place normalisation, cross product, sum, scaling, and
 * implicit conversions to and from WPF's Vector3D that swap Y and Z.
 */
using ElmeBex.Maths;
using System.Windows.Media.Media3D;

namespace ElmeBex.Geometry
{
    public class FH3DVector
    {
        public double mX = 0.0;
        public double mY = 0.0;
        public double mZ = 0.0;

        public double Lenght
        {
            get { return System.Math.Sqrt(mX * mX + mY * mY + mZ * mZ); }
        }

        public FH3DVector()
        {
        }

        public FH3DVector(FH3DVector other)
        {
            mX = other.mX;
            mY = other.mY;
            mZ = other.mZ;
        }

        public FH3DVector(double x, double y, double z)
        {
            mX = x;
            mY = y;
            mZ = z;
        }

        /// <summary>
        /// Divides each component by the length in place, so (3, 0, 4), whose length is 5, becomes
        /// (0.6, 0, 0.8).
        /// </summary>
        public void Normalize()
        {
            double lenght = this.Lenght;
            // Normalize - if our Normal isn't Zero
            if (FHDouble.IsHigher(lenght, 0.0))
            {
                double denominator = 1.0 / lenght;
                mX *= denominator;
                mY *= denominator;
                mZ *= denominator;
            }
        }

        /// <summary>
        /// The ^ operator is the cross product: (1, 0, 0) ^ (0, 1, 0) gives (0, 0, 1). It keeps
        /// C#'s ^ precedence, which is below + and *, so a ^ b * 2 means a ^ (b * 2).
        /// </summary>
        public static FH3DVector operator ^(FH3DVector v0, FH3DVector v1)
        {
            return new FH3DVector(
                v0.mY * v1.mZ - v0.mZ * v1.mY,
                v0.mZ * v1.mX - v0.mX * v1.mZ,
                v0.mX * v1.mY - v0.mY * v1.mX);
        }

        public static FH3DVector operator +(FH3DVector v0, FH3DVector v1)
        {
            return new FH3DVector(v0.mX + v1.mX, v0.mY + v1.mY, v0.mZ + v1.mZ);
        }

        /// <summary>
        /// Only vector * scalar is defined here; there is no scalar * vector operator.
        /// </summary>
        public static FH3DVector operator *(FH3DVector v, double val)
        {
            return new FH3DVector(v.mX * val, v.mY * val, v.mZ * val);
        }

        public static implicit operator Vector3D(FH3DVector v)
        {
            return FHGeometryUtils.MakeVector3D(v);
        }

        public static implicit operator FH3DVector(Vector3D v)
        {
            return FHGeometryUtils.MakeVector3D(v);
        }
    }
}
