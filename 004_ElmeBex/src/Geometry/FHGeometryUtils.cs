/*
 * Converts between this library's 3D types and WPF's Vector3D and Point3D by swapping the second
 * and third components in both directions. A round trip therefore restores the original: (1, 2, 3)
 * becomes (1, 3, 2) and then (1, 2, 3) again.
 */
using System.Windows.Media.Media3D;

namespace ElmeBex.Geometry
{
    public class FHGeometryUtils
    {
        public static Vector3D MakeVector3D(FH3DVector inV)
        {
            return new Vector3D(inV.mX, inV.mZ, inV.mY);
        }

        public static FH3DVector MakeVector3D(Vector3D inV)
        {
            return new FH3DVector(inV.X, inV.Z, inV.Y);
        }

        public static Point3D MakePoint3D(FH3DPoint inPt)
        {
            return new Point3D(inPt.mX, inPt.mZ, inPt.mY);
        }

        public static FH3DPoint MakePoint3D(Point3D inPt)
        {
            return new FH3DPoint(inPt.X, inPt.Z, inPt.Y);
        }
    }
}
