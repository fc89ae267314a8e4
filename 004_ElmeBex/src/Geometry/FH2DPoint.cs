/*
 * Mutable 2D point with a copy constructor, a text form, and implicit conversions to and from
 * System.Windows.Point; each conversion builds a new object.
 */
using ElmeBex.Globalisation;

namespace ElmeBex.Geometry
{
    public class FH2DPoint
    {
        public double X { get; set; }
        public double Y { get; set; }


        public FH2DPoint()
        {
            X = 0.0;
            Y = 0.0;
        }

        public FH2DPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public FH2DPoint(FH2DPoint other)
        {
            X = other.X;
            Y = other.Y;
        }

        public override string ToString()
        {
            // Formats X and Y under the culture that FHCultureScope sets. Disposing the scope
            // restores the thread's previous culture, even though return leaves the block first.
            using (new FHCultureScope(""))
            {
                return "(" + X.ToString() + ", " + Y.ToString() + ")";
            }
        }

        public static implicit operator System.Windows.Point(FH2DPoint pt)
        {
            return new System.Windows.Point(pt.X, pt.Y);
        }

        public static implicit operator FH2DPoint(System.Windows.Point pt)
        {
            return new FH2DPoint(pt.X, pt.Y);
        }
    }
}
