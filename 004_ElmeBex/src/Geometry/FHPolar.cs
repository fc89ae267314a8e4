/*
 * Spherical coordinates: mR is the length, mTheta is the elevation from the XY plane within [-π/2,
 * π/2], and mPhi is the angle around Z from +X within [-π, π]. The vector constructor computes all
 * three and To3DVector turns them back into a vector.
 */
using ElmeBex.Maths;
using System;

namespace ElmeBex.Geometry
{
    public class FHPolar
    {
        public double mR = 0.0;
        public double mTheta = 0.0;
        public double mPhi = 0.0;

        public FHPolar()
        {
        }

        public FHPolar(double r, double theta, double phi)
        {
            mR = r;
            mTheta = theta;
            mPhi = phi;
        }

        /// <summary>
        /// A zero-length vector leaves all three values at 0. v itself is not changed, because v *
        /// epsr returns a new vector.
        /// </summary>
        public FHPolar(FH3DVector v)
        {
            mR = v.Lenght;
            mTheta = 0.0;
            mPhi = 0.0;

            if (FHDouble.IsHigher(mR, 0.0))
            {
                // pour évite de faire une division
                double epsr = 1.0 / mR;
                FH3DVector vr = v * epsr;

                // Clamping keeps Asin and Acos within their domain when rounding pushes a
                // normalised component slightly past ±1.
                if (FHDouble.IsHigherOrEqual(vr.mZ, 1.0)) mTheta = Math.PI / 2.0;
                else if (FHDouble.IsLowerOrEqual(vr.mZ, -1.0)) mTheta = -Math.PI / 2.0;
                else
                    mTheta = Math.Asin(vr.mZ);

                epsr = Math.Cos(mTheta);
                // When cos(theta) is not above zero according to FHDouble.IsHigher, phi stays 0.
                // Otherwise, dividing by cos(theta) leaves cos(phi) in vr.mX, and the sign of
                // vr.mY picks the half-turn: (0, -1, 0) gives theta 0 and phi -π/2.
                if (FHDouble.IsHigher(epsr, 0.0))
                {
                    epsr = 1.0 / epsr;
                    vr *= epsr;
                    if (FHDouble.IsHigherOrEqual(vr.mX, 1.0)) mPhi = 0.0;
                    else if (FHDouble.IsLowerOrEqual(vr.mX, -1.0)) mPhi = Math.PI;
                    else
                        mPhi = Math.Acos(vr.mX);

                    if (FHDouble.IsLower(vr.mY, 0.0))
                        mPhi = -mPhi;
                }
            }
        }

        public FH3DVector To3DVector()
        {
            /******************************************************************/
            /* with SZ = sin(THETA) * R                                       */
            /* with SC = cos(THETA) * R                                       */
            /*      SX = cos(PHI) * SC                                        */
            /*      SY = sin(PHI) * SC                                        */
            /******************************************************************/

            double sc = Math.Cos(mTheta);
            return new FH3DVector(
                sc * mR * Math.Cos(mPhi),
                sc * mR * Math.Sin(mPhi),
                Math.Sin(mTheta) * mR);
        }
    }
}
