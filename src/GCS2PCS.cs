/*
 * Projects longitude and latitude in degrees onto plane coordinates, returned as Geocentric
 * objects with only X and Y set. The three Web Mercator methods apply one spherical formula to
 * whatever coordinates they receive, with no datum or offset change first. Each Gauss wrapper
 * fixes a datum and an integer and hands the point to GaussProjection.project. projection chooses
 * among the same calls by EPSG code and computes 3857 inline.
 */
using System;

namespace CTS
{
    public class GCS2PCS
    {
        /// <summary>
        /// wgs84ZMercator
        /// </summary>
        public static CTS.Geocentric Wgs84ToWebMercator(double lon,double lat)
        {
            double y = 0;
            double x = 0;
            // 20037508.34 is π times 6378137 metres, so lon 180 maps to x = 20037508.34 and lon 0
            // to x = 0.
            x = lon * 20037508.34 / 180;
            // ln(tan(45° + lat/2)) is the Mercator ordinate in radians, turned into degrees and
            // then scaled like x. For lat 45: ln 2.41421 = 0.88137 rad = 50.4987°, so y ≈ 5621521.
            // Lat 0 gives 0. At −90 the tangent is 0 and y becomes negative infinity, while +90
            // yields a large finite value from Tan(π/2) in double.
            y = Math.Log(Math.Tan((90 + lat) * Math.PI / 360)) / (Math.PI / 180);
            y = y * 20037508.34 / 180;
            return new Geocentric(x, y);
        }

        /// <summary>
        /// 百度地图坐标转墨卡托投影
        /// </summary>
        public static CTS.Geocentric Bd09ToWebMercator(double lon, double lat)
        {
            double y = 0;
            double x = 0;
            // This is the same formula as Wgs84ToWebMercator. The BD-09 input is projected as is,
            // so its offset from WGS-84 carries straight into X and Y.
            x = lon * 20037508.34 / 180;
            y = Math.Log(Math.Tan((90 + lat) * Math.PI / 360)) / (Math.PI / 180);
            y = y * 20037508.34 / 180;
            return new Geocentric(x, y);
        }

        /// <summary>
        /// 高德地图坐标转墨卡托投影
        /// </summary>
        public static CTS.Geocentric Gcj02ToWebMercator(double lon, double lat)
        {
            double y = 0;
            double x = 0;
            // The same formula again; the GCJ-02 offset is kept in the projected result.
            x = lon * 20037508.34 / 180;
            y = Math.Log(Math.Tan((90 + lat) * Math.PI / 360)) / (Math.PI / 180);
            y = y * 20037508.34 / 180;
            return new Geocentric(x, y);
        }
        #region  常用高斯坐标系
        public static Geocentric Beijing54_Gauss_102(Geodetic blh)
        {
            // Each wrapper in this region passes blh with a fixed datum and a fixed integer to
            // GaussProjection.project and returns the result untouched. The integer matches the
            // number in the method name; in this group it runs from 102 to 126 in steps of 3.
            Geocentric XY = GaussProjection.project(blh, Datum.Beijing54Datum, 102);
            return XY;
        }

        public static Geocentric Beijing54_Gauss_105(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.Beijing54Datum,  105);
            return XY;
        }

        public static Geocentric Beijing54_Gauss_108(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.Beijing54Datum,108);
            return XY;
        }

        public static Geocentric Beijing54_Gauss_111(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.Beijing54Datum,111);
            return XY;
        }

        public static Geocentric Beijing54_Gauss_114(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.Beijing54Datum,114);
            return XY;
        }

        public static Geocentric Beijing54_Gauss_117(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.Beijing54Datum,117);
            return XY;
        }

        public static Geocentric Beijing54_Gauss_120(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.Beijing54Datum, 120);
            return XY;
        }

        public static Geocentric Beijing54_Gauss_123(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.Beijing54Datum, 123);
            return XY;
        }

        public static Geocentric Beijing54_Gauss_126(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.Beijing54Datum, 126);
            return XY;
        }

        public static Geocentric Xian80_3_Gauss_102(Geodetic blh)
        {
            // The Xian80 group follows the same pattern with the same integers, 102 to 126.
            Geocentric XY = GaussProjection.project(blh, Datum.Xian80Datum, 102);
            return XY;
        }

        public static Geocentric Xian80_3_Gauss_105(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.Xian80Datum, 105);
            return XY;
        }

        public static Geocentric Xian80_3_Gauss_108(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.Xian80Datum, 108);
            return XY;
        }

        public static Geocentric Xian80_3_Gauss_111(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.Xian80Datum, 111);
            return XY;
        }

        public static Geocentric Xian80_3_Gauss_114(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.Xian80Datum, 114);
            return XY;
        }

        public static Geocentric Xian80_3_Gauss_117(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.Xian80Datum, 117);
            return XY;
        }

        public static Geocentric Xian80_3_Gauss_120(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.Xian80Datum, 120);
            return XY;
        }

        public static Geocentric Xian80_3_Gauss_123(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.Xian80Datum, 123);
            return XY;
        }

        public static Geocentric Xian80_3_Gauss_126(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.Xian80Datum, 126);
            return XY;
        }

        public static Geocentric CGCS2000_3_Gauss_87(Geodetic blh)
        {
            // The CGCS2000 group adds 87 ahead of the same 102 to 126 run.
            Geocentric XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 87);
            return XY;
        }

        public static Geocentric CGCS2000_3_Gauss_102(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 102);
            return XY;
        }

        public static Geocentric CGCS2000_3_Gauss_105(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 105);
            return XY;
        }

        public static Geocentric CGCS2000_3_Gauss_108(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 108);
            return XY;
        }

        public static Geocentric CGCS2000_3_Gauss_111(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 111);
            return XY;
        }

        public static Geocentric CGCS2000_3_Gauss_114(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 114);
            return XY;
        }

        public static Geocentric CGCS2000_3_Gauss_117(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 117);
            return XY;
        }

        public static Geocentric CGCS2000_3_Gauss_120(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 120);
            return XY;
        }

        public static Geocentric CGCS2000_3_Gauss_123(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 123);
            return XY;
        }

        public static Geocentric CGCS2000_3_Gauss_126(Geodetic blh)
        {
            Geocentric XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 126);
            return XY;
        }
        #endregion 
        /// <summary>
        /// 常用投影代码
        /// </summary>
        public static CTS.Geocentric projection(Geodetic blh, int epsg)
        {
            // XY stays null for any code without a case, so callers must check for null before
            // reading X or Y.
            Geocentric XY = null;
            switch (epsg)
            {
                // Codes 4537 to 4550 raise the integer by 3 per code, from 84 to 123. For example,
                // 4547 gives 114, the same call CGCS2000_3_Gauss_114 makes.
                case 4537: XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 84);
                    break;
                case 4538: XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 87);
                    break;
                case 4539: XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 90);
                    break;
                case 4540: XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 93);
                    break;
                case 4541: XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 96);
                    break;
                case 4542: XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 99);
                    break;
                case 4543: XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 102);
                    break;
                case 4544: XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 105);
                    break;
                case 4545: XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 108);
                    break;
                case 4546: XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 111);
                    break;
                case 4547: XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 114);
                    break;
                case 4548: XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 117);
                    break;
                case 4549: XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 120);
                    break;
                case 4550: XY = GaussProjection.project(blh, Datum.CGCS2000Datum, 123);
                    break;
                // This is the Wgs84ToWebMercator formula written inline. blh.H is ignored and Z of
                // the result is 0.
                case 3857:
                    //XY中，WGS-84转为Web wercator
                    double x = blh.L * 20037508.34 / 180;
                    double y = Math.Log(Math.Tan((90 + blh.B) * Math.PI / 360)) / (Math.PI / 180);
                    y = y * 20037508.34 / 180;
                    XY = new Geocentric(x, y);
                    break;
                default: break;
            }
            return XY;
        }
    }
}
