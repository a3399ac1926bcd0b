/*
 * Tests the geodetic-geocentric conversions on each of the four datums and the datum shift
 * CeodeticTrans makes through geocentric space. The first test checks each ellipsoid's polar Z and
 * round-trips a point with height, on and off the equator. The second applies a pure translation,
 * reads it back as the geocentric difference, reverses it, and checks that each named GCS2GCS
 * wrapper matches CeodeticTrans with its datum pair.
 */
using CTS;
using Xunit;

namespace CTS.Tests
{
    public class DatumTests
    {
        [Fact]
        public void GeodeticAndGeocentricRoundTripOnEachDatum()
        {
            Datum[] datums = { Datum.Wgs84Datum, Datum.CGCS2000Datum, Datum.Xian80Datum, Datum.Beijing54Datum };
            // At the pole Z is the semi-minor axis of the datum's ellipsoid.
            double[] semiMinor = { 6356752.3142, 6356752.3141, 6356755.2882, 6356863.0188 };
            for (int i = 0; i < datums.Length; i++)
            {
                Assert.Equal(semiMinor[i], GeocentricConverter.Geodetic2Geocentric(new Geodetic(0, 90), datums[i]).Z, 1e-3);
                var xyz = GeocentricConverter.Geodetic2Geocentric(new Geodetic(116.4, 39.9, 50), datums[i]);
                var back = GeocentricConverter.Geocentric2Geodetic(xyz, datums[i]);
                Assert.Equal(116.4, back.L, 1e-9);
                Assert.Equal(39.9, back.B, 1e-9);
                Assert.Equal(50, back.H, 1e-3);
                // On the equator Z is 0 and the height still comes back.
                Assert.Equal(50, GeocentricConverter.Geocentric2Geodetic(GeocentricConverter.Geodetic2Geocentric(new Geodetic(100, 0, 50), datums[i]), datums[i]).H, 1e-3);
            }
        }

        [Fact]
        public void CeodeticTransAppliesTheShiftBetweenDatums()
        {
            // Zero rotations and zero scale leave a pure translation, so the geocentric difference
            // must equal (−100, 50, 80).
            var shift = new SevenPara(-100, 50, 80, 0, 0, 0, 0);
            var p = new Geodetic(116.4, 39.9, 50);

            // q is p moved onto the Beijing 54 ellipsoid; converting both back to geocentric on
            // their own datums exposes the applied shift.
            var q = GCS2GCS.CeodeticTrans(p, shift, Datum.Wgs84Datum, Datum.Beijing54Datum);
            var from = GeocentricConverter.Geodetic2Geocentric(p, Datum.Wgs84Datum);
            var to = GeocentricConverter.Geodetic2Geocentric(q, Datum.Beijing54Datum);
            Assert.Equal(-100, to.X - from.X, 1e-3);
            Assert.Equal(50, to.Y - from.Y, 1e-3);
            Assert.Equal(80, to.Z - from.Z, 1e-3);

            // The negated shift is applied from Beijing 54 to WGS-84 and longitude and latitude
            // must return to p; height is not checked here.
            var back = GCS2GCS.CeodeticTrans(q, new SevenPara(100, -50, -80, 0, 0, 0, 0), Datum.Beijing54Datum, Datum.Wgs84Datum, 0, 0);
            Assert.Equal(p.L, back.L, 1e-9);
            Assert.Equal(p.B, back.B, 1e-9);

            // Each wrapper must give the same point as CeodeticTrans with its source and target
            // datums in that order.
            AssertSame(GCS2GCS.CeodeticTrans(p, shift, Datum.Wgs84Datum, Datum.Xian80Datum), GCS2GCS.Wgs84toXian80(p, shift));
            AssertSame(GCS2GCS.CeodeticTrans(p, shift, Datum.Xian80Datum, Datum.Wgs84Datum), GCS2GCS.Xian80toWgs84(p, shift));
            AssertSame(GCS2GCS.CeodeticTrans(p, shift, Datum.Wgs84Datum, Datum.CGCS2000Datum), GCS2GCS.Wgs84toCGCS2000(p, shift));
            AssertSame(GCS2GCS.CeodeticTrans(p, shift, Datum.CGCS2000Datum, Datum.Wgs84Datum), GCS2GCS.CGCS2000toWgs84(p, shift));
            AssertSame(GCS2GCS.CeodeticTrans(p, shift, Datum.CGCS2000Datum, Datum.Xian80Datum), GCS2GCS.CGCS2000toXian80(p, shift));
            AssertSame(GCS2GCS.CeodeticTrans(p, shift, Datum.Xian80Datum, Datum.CGCS2000Datum), GCS2GCS.Xian80toCGCS2000(p, shift));
        }

        /// <summary>
        /// Checks height too, unlike Assertions.AssertNear, to 1e-6 m against 1e-12 degrees for L
        /// and B.
        /// </summary>
        static void AssertSame(Geodetic expected, Geodetic actual)
        {
            Assert.Equal(expected.L, actual.L, 1e-12);
            Assert.Equal(expected.B, actual.B, 1e-12);
            Assert.Equal(expected.H, actual.H, 1e-6);
        }
    }
}
