/*
 * Turns plane coordinates back into longitude and latitude in degrees. Web Mercator inputs go
 * through an inverse spherical Mercator formula. Gauss–Krüger inputs are passed to
 * GaussProjection.projectInverse with a datum and central meridian fixed by each wrapper.
 * projection picks one of these paths from the EPSG code carried on the point. Every method is
 * static and keeps no state between calls.
 */
using System;

namespace CTS

//投影器，输出的经纬度和墨卡托转出的经纬度保持一致
{


/**
 * 卫星地图投影类(平面转经纬度)
 */
    public class PCS2GCS
    {
        /*
        * 平面转经纬度
        * 将Web Mercator投影下的平面坐标(x, y)转换为WGS1984椭球系下的经纬度，返回{经度, 纬度}(度)
        */
        public static double[] WebMercatorToWgs84(double x, double y)
        {
            double L = 0;
            double B = 0;

            // 20037508.34 is the Web Mercator half-extent, π times the 6378137 m sphere radius. x
            // therefore maps linearly onto ±180 degrees, so x = 20037508.34 gives 180.
            L = x / 20037508.34 * 180;
            B = y / 20037508.34 * 180;
            // The scaled y is inverted as B = 2·atan(exp(y)) − π/2 in radians. y = 0 gives
            // 2·atan(1) − π/2 = 0, and large |y| approaches ±90.
            B = 180 / Math.PI * (2 * Math.Atan(Math.Exp(B * Math.PI / 180)) - Math.PI / 2);
            // The array holds longitude first, then latitude.
            double[] GCSpoint = { L, B };
            return GCSpoint;
        }

        /*
         * 将Web Mercator投影下的平面坐标(x, y)转换为GCJ-02下的经度B和纬度L
        */
        public static Geodetic WebMercatorToGcj02(double x, double y)
        {
            double L = 0;
            double B = 0;

            // Uses the same spherical inverse as WebMercatorToWgs84 with no further offset, so the
            // numbers match it and are returned as Geodetic(L, B).
            L = x / 20037508.34 * 180;
            B = y / 20037508.34 * 180;
            B = 180 / Math.PI * (2 * Math.Atan(Math.Exp(B * Math.PI / 180)) - Math.PI / 2);
            return new Geodetic(L, B);
        }


        public static Geodetic WebMercatorToBd09(double x, double y)
        {
            double L = 0;
            double B = 0;

            // Again the same computation as WebMercatorToWgs84, with longitude first in the
            // returned Geodetic.
            L = x / 20037508.34 * 180;
            B = y / 20037508.34 * 180;
            B = 180 / Math.PI * (2 * Math.Atan(Math.Exp(B * Math.PI / 180)) - Math.PI / 2);

            return new Geodetic(L, B);
        }

        public static Geodetic Beijing54_Gauss_102(Geocentric xy)
        {
            // Each Beijing54 wrapper fixes the datum and central meridian, covering 102 to 126 in
            // 3-degree steps. The false easting is still derived inside projectInverse from the
            // millions digits of X, so X may carry a zone prefix or not.
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Beijing54Datum, 102);
            return GLL;
        }
        public static Geodetic Beijing54_Gauss_105(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Beijing54Datum, 105);
            return GLL;
        }
        public static Geodetic Beijing54_Gauss_108(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Beijing54Datum, 108);
            return GLL;
        }
        public static Geodetic Beijing54_Gauss_111(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Beijing54Datum, 111);
            return GLL;
        }
        public static Geodetic Beijing54_Gauss_114(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Beijing54Datum, 114);
            return GLL;
        }
        public static Geodetic Beijing54_Gauss_117(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Beijing54Datum, 117);
            return GLL;
        }
        public static Geodetic Beijing54_Gauss_120(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Beijing54Datum, 120);
            return GLL;
        }
        public static Geodetic Beijing54_Gauss_123(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Beijing54Datum, 123);
            return GLL;
        }
        public static Geodetic Beijing54_Gauss_126(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Beijing54Datum, 126);
            return GLL;
        }

        
        public static Geodetic Xian80_3_Gauss_102(Geocentric xy)
        {
            // The Xian80 wrappers follow the same pattern with Datum.Xian80Datum. Their meridians
            // run from 87 to 123 in 3-degree steps, with the 87 to 96 group declared last.
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Xian80Datum, 102);
            return GLL;
        }
        public static Geodetic Xian80_3_Gauss_105(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Xian80Datum, 105);
            return GLL;
        }
        public static Geodetic Xian80_3_Gauss_108(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Xian80Datum, 108);
            return GLL;
        }
        public static Geodetic Xian80_3_Gauss_111(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Xian80Datum, 111);
            return GLL;
        }
        public static Geodetic Xian80_3_Gauss_114(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Xian80Datum, 114);
            return GLL;
        }
        public static Geodetic Xian80_3_Gauss_117(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Xian80Datum, 117);
            return GLL;
        }
        public static Geodetic Xian80_3_Gauss_120(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Xian80Datum, 120);
            return GLL;
        }
        public static Geodetic Xian80_3_Gauss_123(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Xian80Datum, 123);
            return GLL;
        }
        public static Geodetic Xian80_3_Gauss_87(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Xian80Datum, 87);
            return GLL;
        }
        public static Geodetic Xian80_3_Gauss_90(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Xian80Datum, 90);
            return GLL;
        }
        public static Geodetic Xian80_3_Gauss_93(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Xian80Datum, 93);
            return GLL;
        }
        public static Geodetic Xian80_3_Gauss_96(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.Xian80Datum, 96);
            return GLL;
        }


        
        public static Geodetic CGCS2000_3_Gauss_87(Geocentric xy)
        {
            // The CGCS2000 wrappers cover meridians 87 to 126 in 3-degree steps, and otherwise
            // behave like the Beijing54 wrappers.
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 87);
            return GLL;
        }
        public static Geodetic CGCS2000_3_Gauss_90(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 90);
            return GLL;
        }
        public static Geodetic CGCS2000_3_Gauss_93(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 93);
            return GLL;
        }
        public static Geodetic CGCS2000_3_Gauss_96(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 96);
            return GLL;
        }
        public static Geodetic CGCS2000_3_Gauss_99(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 99);
            return GLL;
        }
        public static Geodetic CGCS2000_3_Gauss_102(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 102);
            return GLL;
        }
        public static Geodetic CGCS2000_3_Gauss_105(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 105);
            return GLL;
        }
        public static Geodetic CGCS2000_3_Gauss_108(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 108);
            return GLL;
        }
        public static Geodetic CGCS2000_3_Gauss_111(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 111);
            return GLL;
        }
        public static Geodetic CGCS2000_3_Gauss_114(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 114);
            return GLL;
        }
        public static Geodetic CGCS2000_3_Gauss_117(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 117);
            return GLL;
        }
        public static Geodetic CGCS2000_3_Gauss_120(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 120);
            return GLL;
        }
        public static Geodetic CGCS2000_3_Gauss_123(Geocentric xy)
        {
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 123);
            return GLL;
        }
        public static Geodetic CGCS2000_3_Gauss_126(Geocentric xy)
        {
            // 126 is the easternmost meridian offered among the fixed-meridian wrappers.
            Geodetic GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 126);
            return GLL;
        }


        public static Geodetic projection(Geocentric xy)
        {
            // GLL stays null for any EPSG code without a case, so callers must handle a null
            // result.
            Geodetic GLL = null;

            double L;
            double B;

            switch (xy.EPSG)
            {
                // Codes 4537 to 4550 map to CGCS2000 3-degree zones with central meridian 84 +
                // 3·(code − 4537). For example, 4547 gives 84 + 30 = 114.
                case 4537:
                    GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 84);
                    break;
                case 4538:
                    GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 87);
                    break;
                case 4539:
                    GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 90);
                    break;
                case 4540:
                    GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 93);
                    break;
                case 4541:
                    GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 96);
                    break;
                case 4542:
                    GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 99);
                    break;
                case 4543:
                    GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 102);
                    break;
                case 4544:
                    GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 105);
                    break;
                case 4545:
                    GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 108);
                    break;
                case 4546:
                    GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 111);
                    break;
                case 4547:
                    GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 114);
                    break;
                case 4548:
                    GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 117);
                    break;
                case 4549:
                    GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 120);
                    break;
                case 4550:
                    GLL = GaussProjection.projectInverse(xy, Datum.CGCS2000Datum, 123);
                    break;
                // For 4326, X and Y are taken as Web Mercator metres and run through the same
                // inverse as WebMercatorToWgs84, rather than being returned as they stand.
                case 4326:
                    L = xy.X / 20037508.34 * 180;
                    B = xy.Y / 20037508.34 * 180;
                    B = 180 / Math.PI * (2 * Math.Atan(Math.Exp(B * Math.PI / 180)) - Math.PI / 2);
                    GLL = new Geodetic(L, B);
                    break;
                // Unlisted codes fall through here and leave GLL null.
                default:
                    break;
            }
            return GLL;
        }
               
    }
}
