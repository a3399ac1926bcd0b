/*
 * Tests Geodetic's WKT and GeoJSON export under the default and a decimal-comma culture, along
 * with its validity checks, equality, coordinate differences and height clearing.
 */
using System.Globalization;
using CTS;
using Xunit;

namespace CTS.Tests
{
    public class GeodeticTests
    {
        [Fact]
        public void PointExportsComparesAndClearsItsHeight()
        {
            var p = new Geodetic(116.5, 39.25, double.NaN);
            Assert.Equal("POINT(116.5 39.25)", p.ExportToWkt());
            Assert.Contains("\"coordinates\":[116.5,39.25]", p.ExportToJson());
            // WKT and GeoJSON keep the decimal point under a culture that writes a comma.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("POINT(116.5 39.25)", p.ExportToWkt());
                Assert.Contains("\"coordinates\":[116.5,39.25]", p.ExportToJson());
            }
            finally { CultureInfo.CurrentCulture = culture; }
            Assert.True(p.hasValidBandLOrdinates());
            Assert.False(new Geodetic(116.5, double.NaN).hasValidBandLOrdinates());
            // equals matches on L and B, so heights NaN and 7 still compare equal, while swapped
            // ordinates do not.
            Assert.True(p.equals(new Geodetic(116.5, 39.25, 7)));
            Assert.False(p.equals(new Geodetic(39.25, 116.5)));
            // Here the first point minus the second: 117 − 116.5 = 0.5 and 40 − 39.25 = 0.75.
            Assert.Equal(0.5, p.differceOnLon(new Geodetic(117, 40), p));
            Assert.Equal(0.75, p.differceOnLat(new Geodetic(117, 40), p));
            Assert.False(p.hasValidH());
            // After clearH the NaN height counts as valid.
            p.clearH();
            Assert.True(p.hasValidH());
        }
    }
}
