/*
 * Tests the GCJ-02 and BD-09 offsets both ways, their chaining from WGS-84, that GCJ-02 leaves a
 * point outside China unchanged, and Web Mercator round trips for all three systems.
 */
using CTS;
using Xunit;
using static CTS.Tests.Assertions;

namespace CTS.Tests
{
    public class OffsetTests
    {
        [Fact]
        public void OffsetSystemsRoundTripInChina()
        {
            // In Beijing GCJ-02 lies about 0.00624° east and 0.00140° north of WGS-84.
            var gcj = GCS2GCS.Wgs84toGcj02(116.404, 39.915);
            Assert.Equal(116.404 + 0.00624, gcj.L, 1e-5);
            Assert.Equal(39.915 + 0.00140, gcj.B, 1e-5);
            // The reverse offset brings the point back to within 1e-5 degrees, about a metre.
            AssertNear(116.404, 39.915, GCS2GCS.Gcj02toWgs84(gcj.L, gcj.B), 1e-5);

            var bd = GCS2GCS.Gcj02toBd09(gcj.L, gcj.B);
            AssertNear(gcj.L, gcj.B, GCS2GCS.Bd09toGcj02(bd.L, bd.B), 1e-5);
            var bdFromWgs = GCS2GCS.Wgs84toBd09(116.404, 39.915);
            // Wgs84toBd09 must equal Gcj02toBd09 applied to the GCJ-02 point, by Geodetic.equals.
            Assert.True(bdFromWgs.equals(bd));
            // Two chained reversals are allowed 2e-5 degrees.
            AssertNear(116.404, 39.915, GCS2GCS.Bd09toWgs84(bdFromWgs.L, bdFromWgs.B), 2e-5);
        }

        [Fact]
        public void Gcj02LeavesPointsOutsideChinaUnchanged()
        {
            // (2.35°E, 48.85°N) lies outside China, so both directions return the input as is.
            Assert.True(GCS2GCS.Wgs84toGcj02(2.35, 48.85).equals(new Geodetic(2.35, 48.85)));
            Assert.True(GCS2GCS.Gcj02toWgs84(2.35, 48.85).equals(new Geodetic(2.35, 48.85)));
        }

        [Fact]
        public void Bd09UsesItsOwnPerturbationConstant()
        {
            // Bd09toGcj02 of this point must give the listed value, and Gcj02toBd09 of that value
            // must return the point to 1e-6 degrees.
            AssertNear(116.39762729, 39.90865674, GCS2GCS.Bd09toGcj02(116.404, 39.915), 1e-7);
            AssertNear(116.404, 39.915, GCS2GCS.Gcj02toBd09(116.39762729, 39.90865674), 1e-6);
        }

        [Fact]
        public void WebMercatorRoundTripsEachSystem()
        {
            var m = GCS2PCS.Wgs84ToWebMercator(116.404, 39.915);
            Assert.Equal(12958034.0045, m.X, 1e-3);
            Assert.Equal(4853597.9876, m.Y, 1e-3);
            // WebMercatorToWgs84 returns a plain array ordered longitude, latitude.
            double[] wgs = PCS2GCS.WebMercatorToWgs84(m.X, m.Y);
            Assert.Equal(116.404, wgs[0], 1e-9);
            Assert.Equal(39.915, wgs[1], 1e-9);

            // Each WebMercatorTo method must invert its matching ToWebMercator method to 1e-9
            // degrees.
            m = GCS2PCS.Gcj02ToWebMercator(116.41, 39.92);
            AssertNear(116.41, 39.92, PCS2GCS.WebMercatorToGcj02(m.X, m.Y), 1e-9);
            m = GCS2PCS.Bd09ToWebMercator(116.404, 39.915);
            AssertNear(116.404, 39.915, PCS2GCS.WebMercatorToBd09(m.X, m.Y), 1e-9);
        }
    }
}
