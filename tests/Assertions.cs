/*
 * Shared xUnit helpers that compare a geodetic point's longitude and latitude, or all three
 * Geocentric ordinates, within one absolute tolerance.
 */
using CTS;
using Xunit;

namespace CTS.Tests
{
    /// <summary>
    /// Point comparisons shared by the test classes.
    /// </summary>
    static class Assertions
    {
        /// <summary>
        /// Height H is not compared, so points that differ only in height pass.
        /// </summary>
        internal static void AssertNear(double lon, double lat, Geodetic actual, double tolerance)
        {
            Assert.Equal(lon, actual.L, tolerance);
            Assert.Equal(lat, actual.B, tolerance);
        }

        internal static void AssertSame(Geocentric expected, Geocentric actual, double tolerance)
        {
            Assert.Equal(expected.X, actual.X, tolerance);
            Assert.Equal(expected.Y, actual.Y, tolerance);
            Assert.Equal(expected.Z, actual.Z, tolerance);
        }
    }
}
