/*
 * Tests the four-parameter plane fit and the seven-parameter Bursa-Wolf fit and transform. Targets
 * are made by applying known parameters to fixed points, and the fits must recover them: three
 * plane points for four parameters, four WGS-84 control points for seven, fitted directly in
 * geocentric space and through each datum-pair fitter paired with its GCS2GCS transform. Further
 * cases cover a single-point fit, the RMS definition, the rotation sign and the method and unit
 * branches of BursaWolf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CTS;
using Xunit;
using static CTS.Tests.Assertions;

namespace CTS.Tests
{
    public class ParaTests
    {
        /// <summary>
        /// Three points that are not on one line, each giving two equations for the four unknowns.
        /// </summary>
        static readonly List<Geocentric> Plane = new List<Geocentric>
        {
            new Geocentric(1000, 2000), new Geocentric(3000, 1000), new Geocentric(2500, 4000)
        };

        static readonly List<Geodetic> Control = new List<Geodetic>
        {
            new Geodetic(116, 39, 50), new Geodetic(117, 39, 80), new Geodetic(116, 40, 20), new Geodetic(117, 40, 100)
        };

        /// <summary>
        /// Shifts are in meters, rotations in radians and scale as a small fraction; the
        /// arcsecond-unit variant below multiplies these by about 206264.8 and by 1e6.
        /// </summary>
        static readonly SevenPara Para = new SevenPara(-100, 50, 80, 2e-6, -3e-6, 4e-6, 5e-6);

        [Fact]
        public void FourParaFitRecoversThePointsParameters()
        {
            // Rotation 0 and scale factor 1 leave a pure shift: 1000 + 10 = 1010 and 2000 + 20 =
            // 2020.
            var moved = Calc4Para.Para4Convert(new Geocentric(1000, 2000), new FourPara(10, 20, 0, 1));
            Assert.Equal(1010, moved.X, 1e-9);
            Assert.Equal(2020, moved.Y, 1e-9);

            var para = new FourPara(100, -50, 0.01, 1.0002);
            // The targets are exact Para4Convert images of the sources, so the residual rms must
            // be 0.
            var fit = Calc4Para.CalcFourPara(Plane, Plane.Select(p => Calc4Para.Para4Convert(p, para)).ToList(), out double rms);
            Assert.Equal(100, fit.deltaX, 1e-6);
            Assert.Equal(-50, fit.deltaY, 1e-6);
            Assert.Equal(0.01, fit.Ax, 1e-12);
            Assert.Equal(1.0002, fit.scale, 1e-12);
            Assert.Equal(0, rms, 1e-6);
        }

        [Fact]
        public void FourParaFitOfAPureShiftHasUnitScale()
        {
            var fit = Calc4Para.CalcFourPara(Plane, Plane.Select(p => new Geocentric(p.X + 10, p.Y + 20)).ToList(), out double rms);
            Assert.Equal(10, fit.deltaX, 1e-9);
            Assert.Equal(20, fit.deltaY, 1e-9);
            Assert.Equal(1, fit.scale, 1e-12);
            Assert.Equal(0, rms, 1e-9);
        }

        [Fact]
        public void FitsOnTooFewPointsAreSingular()
        {
            // One point pair gives only two equations for four unknowns, so the solve meets a zero
            // determinant.
            Assert.Throws<MatrixDeterminentZero>(() => Calc4Para.CalcFourPara(
                new List<Geocentric> { new Geocentric(1000, 2000) }, new List<Geocentric> { new Geocentric(1010, 2020) }, out _));
        }

        [Fact]
        public void SevenParaFitsRecoverTheParametersOfEachDatumPair()
        {
            // Targets are exact Bursa-Wolf images of the WGS-84 geocentric control points, so the
            // fit must recover Para with rms under a millimetre.
            var source = Control.Select(p => GeocentricConverter.Geodetic2Geocentric(p, Datum.Wgs84Datum)).ToList();
            var target = source.Select(p => Calc7Para.BursaWolf(p, Para)).ToList();
            var fit = Calc7Para.GeocentricCalc7Para(source, target, out double rms);
            AssertClose(Para, fit);
            Assert.True(rms < 1e-3);

            // The point error takes the Z residual too, here of a height error at one point.
            target[0].Z += 0.3;
            fit = Calc7Para.GeocentricCalc7Para(source, target, out rms);
            // rms is the mean over points of sqrt((dx² + dy² + dz²) / 3), taken with the refitted
            // parameters.
            double expected = source.Select(p => Calc7Para.BursaWolf(p, fit)).Select((r, i) => Math.Sqrt(
                (Math.Pow(target[i].X - r.X, 2) + Math.Pow(target[i].Y - r.Y, 2) + Math.Pow(target[i].Z - r.Z, 2)) / 3)).Average();
            Assert.Equal(expected, rms, 1e-9);

            // Each fitter takes geodetic lists and must recover the parameters that the GCS2GCS
            // transform of the same datum pair applied.
            var pairs = new (Func<List<Geodetic>, List<Geodetic>, SevenPara> fit, Func<Geodetic, SevenPara, Geodetic> trans)[]
            {
                (Calc7Para.Wgs84toXian80, GCS2GCS.Wgs84toXian80), (Calc7Para.Xian80toWgs84, GCS2GCS.Xian80toWgs84),
                (Calc7Para.CGCS2000toWgs84, GCS2GCS.CGCS2000toWgs84), (Calc7Para.Wgs84toCGCS2000, GCS2GCS.Wgs84toCGCS2000),
                (Calc7Para.Xian80toCGCS2000, GCS2GCS.Xian80toCGCS2000), (Calc7Para.CGCS2000toXian80, GCS2GCS.CGCS2000toXian80),
            };
            foreach (var pair in pairs)
                AssertClose(Para, pair.fit(Control, Control.Select(p => pair.trans(p, Para)).ToList()));
        }

        [Fact]
        public void BursaWolfRotatesTheCoordinateFrame()
        {
            // Only Az = 1e-5 rad: X becomes 6378137 + 1, and Y becomes 2 − 1e-5 × 6378137 = 2 −
            // 63.78137.
            var moved = Calc7Para.BursaWolf(new Geocentric(6378137, 0, 0), new SevenPara(1, 2, 3, 0, 0, 1e-5, 0));
            Assert.Equal(6378138, moved.X, 1e-6);
            Assert.Equal(2 - 63.78137, moved.Y, 1e-6);
            Assert.Equal(3, moved.Z, 1e-6);

            // 1e-5 rad × 206264.806 = 2.0626481 arcseconds with its sign flipped, and a scale of
            // 2e-6 becomes 2.
            var proj4 = Calc7Para.SevenParaAdaptProj4(new SevenPara(1, 2, 3, 1e-5, 0, 0, 2e-6));
            Assert.Equal(-2.0626481, proj4.Ax, 1e-6);
            Assert.Equal(2, proj4.scale, 1e-9);
        }

        [Fact]
        public void BursaWolfMethodAndUnitBranchesAgree()
        {
            var x = new Geocentric(-2178000, 4387000, 4069000);
            var expected = Calc7Para.BursaWolf(x, Para);
            // Arcseconds per radian, about 206264.806.
            double sec = 180 / Math.PI * 3600;
            var seconds = new SevenPara(Para.deltaX, Para.deltaY, Para.deltaZ, Para.Ax * sec, Para.Ay * sec, Para.Az * sec, Para.scale * 1e6);
            var negated = new SevenPara(Para.deltaX, Para.deltaY, Para.deltaZ, -Para.Ax, -Para.Ay, -Para.Az, Para.scale);

            // Branch (0, 0) matches the default call; unit 1 takes arcseconds and scale × 1e6,
            // method 1 takes negated rotations, and (1, 1) takes the SevenParaAdaptProj4
            // parameters.
            AssertSame(expected, Calc7Para.BursaWolf(x, Para, 0, 0), 1e-6);
            AssertSame(expected, Calc7Para.BursaWolf(x, seconds, 0, 1), 1e-6);
            AssertSame(expected, Calc7Para.BursaWolf(x, negated, 1, 0), 1e-6);
            AssertSame(expected, Calc7Para.BursaWolf(x, Calc7Para.SevenParaAdaptProj4(Para), 1, 1), 1e-6);
        }

        /// <summary>
        /// Shifts are allowed 5 cm, while rotations and scale are allowed 1e-8.
        /// </summary>
        static void AssertClose(SevenPara expected, SevenPara actual)
        {
            Assert.Equal(expected.deltaX, actual.deltaX, 0.05);
            Assert.Equal(expected.deltaY, actual.deltaY, 0.05);
            Assert.Equal(expected.deltaZ, actual.deltaZ, 0.05);
            Assert.Equal(expected.Ax, actual.Ax, 1e-8);
            Assert.Equal(expected.Ay, actual.Ay, 1e-8);
            Assert.Equal(expected.Az, actual.Az, 1e-8);
            Assert.Equal(expected.scale, actual.scale, 1e-8);
        }
    }
}
