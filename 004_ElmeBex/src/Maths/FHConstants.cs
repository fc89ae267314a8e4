/*
 * Holds the shared default tolerance used by FHDouble's comparisons.
 */
namespace ElmeBex.Maths
{
    public class FHConstants
    {
        public const double Epsilon = 1e-6;
    }
}
