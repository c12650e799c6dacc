/*
 * Extension methods that test doubles or floats for near equality within an absolute tolerance.
 */
using System;

namespace ClientsShared
{
    public static class Precision
    {
        public const double DOUBLE_EPSILON = 1.1102230246251565E-16;
        public const float FLOAT_EPSILON = 5.96046448E-8f;

        public static bool AlmostEquals(this double a, double b, double epsilon = DOUBLE_EPSILON)
        {
            // The exact match handles equal infinities, whose difference is NaN, and NaN input
            // returns false. Because the tolerance is absolute, distinct doubles of magnitude 1 or
            // more never pass.
            return a == b || Math.Abs(a - b) < epsilon;
        }

        public static bool AlmostEquals(this float a, float b, float epsilon = FLOAT_EPSILON)
        {
            return a == b || Math.Abs(a - b) < epsilon;
        }
    }
}
