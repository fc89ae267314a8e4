/*
 * Compares doubles within a tolerance that defaults to FHConstants.Epsilon, and parses text to a
 * double. IsZero is the base test, and IsEqual applies it to the difference of the two values.
 * IsLower and IsHigher need the gap to be larger than the tolerance. The or-equal tests combine
 * one of these with IsEqual.
 */
using System;

namespace ElmeBex.Maths
{
    public class FHDouble
    {
        public static bool IsZero(double a, double tolerance = FHConstants.Epsilon)
        {
            // The test is strict, so a value exactly equal to the tolerance is not zero.
            return (tolerance > Math.Abs(a));
        }

        public static bool IsEqual(double a, double b, double tolerance = FHConstants.Epsilon)
        {
            return IsZero(b - a, tolerance);
        }

        // True when a < b
        public static bool IsLower(double a, double b, double tolerance = FHConstants.Epsilon)
        {
            // With the default tolerance, IsLower(1.0, 1.0000005) is false because the gap of 5e-7
            // is within 1e-6.
            return (b - a) > tolerance;
        }

        // True when a > b
        public static bool IsHigher(double a, double b, double tolerance = FHConstants.Epsilon)
        {
            return (a - b) > tolerance;
        }

        public static bool IsLowerOrEqual(double a, double b, double tolerance = FHConstants.Epsilon)
        {
            return IsLower(a, b, tolerance) || IsEqual(a, b, tolerance);
        }

        public static bool IsHigherOrEqual(double a, double b, double tolerance = FHConstants.Epsilon)
        {
            return IsHigher(a, b, tolerance) || IsEqual(a, b, tolerance);
        }

        public static bool FromString(String str, out double ret)
        {
            // Commas become dots, so "3,5" is read as 3.5, but "1,234.5" becomes "1.234.5" and
            // fails to parse.
            str = str.Replace(",", ".");
            // The parse runs inside an FHCultureScope created with the empty culture name.
            using (Globalisation.FHCultureScope scope = new Globalisation.FHCultureScope(""))
            {
                return double.TryParse(str, out ret);
            }
        }
    }
}
