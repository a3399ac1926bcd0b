/*
 * Tests the Gauss projection and its inverse against reference meters on central meridian 117, how
 * the zone is chosen when the meridian is omitted or zero, and the named and EPSG-keyed GCS2PCS
 * and PCS2GCS entry points for CGCS2000, Beijing 54, Xian 80 and Web Mercator. Codes those entry
 * points do not handle must give null.
 */
using CTS;
using Xunit;
using static CTS.Tests.Assertions;

namespace CTS.Tests
{
    public class GaussTests
    {
        // (118.5°E, 35°N) on central meridian 117 by the exact transverse Mercator (Krüger series).
        const double CgcsEast = 636937.6509, CgcsNorth = 3875621.1817;

        [Fact]
        public void GaussProjectionGivesTheTransverseMercatorPoint()
        {
            var p = new Geodetic(118.5, 35);
            var xy = GaussProjection.project(p, Datum.CGCS2000Datum, 117);
            Assert.Equal(CgcsEast, xy.X, 2e-4);
            Assert.Equal(CgcsNorth, xy.Y, 2e-4);
            var back = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 117);
            AssertNear(118.5, 35, back, 1e-9);

            // The named CGCS2000 3-degree wrapper and EPSG 4548 must give the direct call's result
            // to 1e-9 m.
            AssertSame(xy, GCS2PCS.CGCS2000_3_Gauss_117(p), 1e-9);
            AssertSame(xy, GCS2PCS.projection(p, 4548), 1e-9);
            // Without a central meridian the nearest multiple of 3 is taken: 118.4 -> 117.
            var q = new Geodetic(118.4, 35);
            var onMeridian = GaussProjection.project(q, Datum.CGCS2000Datum, 117);
            AssertSame(onMeridian, GaussProjection.project(q, Datum.CGCS2000Datum), 1e-9);
            // With central meridian 0 the zone is taken from L and written as the easting's prefix, which the inverse reads.
            var auto = GaussProjection.project(q, Datum.CGCS2000Datum, 0);
            // 118.4 falls in zone 39 (39 × 3 = 117), so the easting gains 39 × 1,000,000 and the
            // rest matches the meridian-117 result.
            Assert.Equal(39000000 + onMeridian.X, auto.X, 1e-6);
            AssertNear(118.4, 35, GaussProjection.projectInverse(auto, Datum.CGCS2000Datum, 0), 1e-8);

            // Beijing 54 and Xian 80 use other ellipsoids, so the same point lands elsewhere:
            // Beijing 54 is about 2.30 m east and 68.72 m north of the CGCS2000 result.
            xy = GCS2PCS.Beijing54_Gauss_117(p);
            Assert.Equal(636939.9480, xy.X, 2e-4);
            Assert.Equal(3875689.9009, xy.Y, 2e-4);
            xy = GCS2PCS.Xian80_3_Gauss_117(p);
            Assert.Equal(636937.7154, xy.X, 2e-4);
            Assert.Equal(3875622.9886, xy.Y, 2e-4);
        }

        [Fact]
        public void GaussInverseReturnsTheGeodeticPoint()
        {
            // The two-argument Geocentric carries no EPSG code; the meridian is passed explicitly.
            var p = GaussProjection.projectInverse(new Geocentric(CgcsEast, CgcsNorth), Datum.CGCS2000Datum, 117);
            AssertNear(118.5, 35, p, 1e-8);
            // Without a central meridian the zone is read from the easting's prefix, 39 -> 117.
            AssertNear(118.5, 35, GaussProjection.projectInverse(new Geocentric(39000000 + CgcsEast, CgcsNorth), Datum.CGCS2000Datum, 0), 1e-8);
            AssertNear(118.5, 35, PCS2GCS.CGCS2000_3_Gauss_117(new Geocentric(CgcsEast, CgcsNorth)), 1e-8);
            AssertNear(118.5, 35, PCS2GCS.projection(new Geocentric(CgcsEast, CgcsNorth, 4548)), 1e-8);
            AssertNear(118.5, 35, PCS2GCS.Beijing54_Gauss_117(new Geocentric(636939.9480, 3875689.9009)), 1e-8);
            AssertNear(118.5, 35, PCS2GCS.Xian80_3_Gauss_117(new Geocentric(636937.7154, 3875622.9886)), 1e-8);
            // Code 4326 on the inverse side reads these Web Mercator meters, the same values the
            // 3857 forward test below produces.
            AssertNear(116.404, 39.915, PCS2GCS.projection(new Geocentric(12958034.0045, 4853597.9876, 4326)), 1e-8);
        }

        [Fact]
        public void ProjectionTo3857PutsTheEastingInX()
        {
            var xy = GCS2PCS.projection(new Geodetic(116.404, 39.915), 3857);
            Assert.Equal(12958034.0045, xy.X, 1e-3);
            Assert.Equal(4853597.9876, xy.Y, 1e-3);
        }

        [Fact]
        public void ProjectionOfAnUnlistedEpsgIsNull()
        {
            // GCS2PCS.projection gives null for 4326 and PCS2GCS.projection gives null for 3857.
            Assert.Null(GCS2PCS.projection(new Geodetic(118.5, 35), 4326));
            Assert.Null(PCS2GCS.projection(new Geocentric(CgcsEast, CgcsNorth, 3857)));
        }
    }
}
