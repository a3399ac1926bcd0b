/*
 * Checks that D2DmsConverter writes and reads the same angle as a DMS string, a colon form with a
 * hemisphere letter and a packed DDD.MMSS number, and that a missing mark reads as zero.
 */
using CTS;
using Xunit;

namespace CTS.Tests
{
    public class AngleTests
    {
        [Fact]
        public void AngleFormatsReadAndWriteTheSameAngle()
        {
            Assert.Equal("120°30′36″", D2DmsConverter.D2Dms(120.51));
            Assert.Equal(120.51, D2DmsConverter.Dms2D("120°30′36″"), 1e-12);
            Assert.Equal(120.51, D2DmsConverter.Dms2DNew("120:30:36N"), 1e-4);
            // 120.3036 packs 120°30′36″, so 120 + 30/60 + 36/3600 = 120.51.
            Assert.Equal(120.51, D2DmsConverter.Dms2Dec(120.3036), 1e-9);
        }

        [Fact]
        public void Dms2DecReadsWholeMinutesAsWritten()
        {
            Assert.Equal(120.5, D2DmsConverter.Dms2Dec(120.30), 1e-9);
            Assert.Equal(30.25, D2DmsConverter.Dms2Dec(30.15), 1e-9);
        }

        [Fact]
        public void Dms2DGivesZeroWhenAMarkIsMissing()
        {
            Assert.Equal(0.0, D2DmsConverter.Dms2D("120°30′36"));
        }
    }
}
