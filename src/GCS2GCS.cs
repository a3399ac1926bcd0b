/*
 * Moves points between geodetic datums and between the WGS-84, GCJ-02 and BD-09 web-map forms.
 * Every datum change follows one chain: convert to earth-centred XYZ on the source ellipsoid, pass
 * that through Calc7Para.BursaWolf with the seven parameters, then convert back to longitude,
 * latitude and height on the target ellipsoid. The web-map conversions work on degrees only and
 * never carry a height. The BD-09 to WGS-84 pair chains through GCJ-02.
 */
using System;

namespace CTS
{
    public class GCS2GCS
    {

        /// <summary>
        /// 地理坐标系转换
        /// </summary>
        public static Geodetic CeodeticTrans(Geodetic sourceBLH, SevenPara para7, Datum sourceDatum, Datum targetDatum)
        {
            // Nothing here inverts para7; it is passed on as given. It must therefore be the
            // parameter set for the source-to-target direction, and each reverse method such as
            // Xian80toWgs84 needs its own set.
            Geodetic objGeodetic = GeocentricConverter.Geocentric2Geodetic(
                Calc7Para.BursaWolf(GeocentricConverter.Geodetic2Geocentric(sourceBLH, sourceDatum), para7), targetDatum);
            return objGeodetic;
        }

        public static Geodetic CeodeticTrans(Geodetic sourceBLH, SevenPara para7, Datum sourceDatum, Datum targetDatum, int conversionMeathod, int roateUnit)
        {
            // The two extra integers go unchanged to the matching BursaWolf overload, which
            // defines what they mean.
            Geodetic objGeodetic = GeocentricConverter.Geocentric2Geodetic(
                Calc7Para.BursaWolf(GeocentricConverter.Geodetic2Geocentric(sourceBLH, sourceDatum), para7, conversionMeathod, roateUnit), targetDatum);
            return objGeodetic;
        }

        public static Geodetic Wgs84toXian80(Geodetic sourceBLH, SevenPara para7)
        {
            Geodetic objGeodetic = GeocentricConverter.Geocentric2Geodetic(
                Calc7Para.BursaWolf(GeocentricConverter.Geodetic2Geocentric(sourceBLH, Datum.Wgs84Datum), para7), Datum.Xian80Datum);
            return objGeodetic;
        }

        public static Geodetic Xian80toWgs84(Geodetic sourceBLH, SevenPara para7)
        {
            Geodetic objGeodetic = GeocentricConverter.Geocentric2Geodetic(
                Calc7Para.BursaWolf(GeocentricConverter.Geodetic2Geocentric(sourceBLH, Datum.Xian80Datum), para7), Datum.Wgs84Datum);
            return objGeodetic;
        }

        public static Geodetic Wgs84toCGCS2000(Geodetic sourceBLH, SevenPara para7)
        {
            Geodetic objGeodetic = GeocentricConverter.Geocentric2Geodetic(
                Calc7Para.BursaWolf(GeocentricConverter.Geodetic2Geocentric(sourceBLH, Datum.Wgs84Datum), para7), Datum.CGCS2000Datum);
            return objGeodetic;
        }

        public static Geodetic CGCS2000toWgs84(Geodetic sourceBLH, SevenPara para7)
        {
            Geodetic objGeodetic = GeocentricConverter.Geocentric2Geodetic(
                Calc7Para.BursaWolf(GeocentricConverter.Geodetic2Geocentric(sourceBLH, Datum.CGCS2000Datum), para7), Datum.Wgs84Datum);
            return objGeodetic;
        }

        public static Geodetic CGCS2000toXian80(Geodetic sourceBLH, SevenPara para7)
        {
            Geodetic objGeodetic = GeocentricConverter.Geocentric2Geodetic(
                Calc7Para.BursaWolf(GeocentricConverter.Geodetic2Geocentric(sourceBLH, Datum.CGCS2000Datum), para7), Datum.Xian80Datum);
            return objGeodetic;
        }

        public static Geodetic Xian80toCGCS2000(Geodetic sourceBLH, SevenPara para7)
        {
            Geodetic objGeodetic = GeocentricConverter.Geocentric2Geodetic(
                Calc7Para.BursaWolf(GeocentricConverter.Geodetic2Geocentric(sourceBLH, Datum.Xian80Datum), para7), Datum.CGCS2000Datum);
            return objGeodetic;
        }

        //Bd09ToGcj02  从百度坐标系转高德坐标系 
        // 百度坐标系转火星坐 
        private const double x_PI = Math.PI * 3000.0 / 180.0;
        private const double PI = Math.PI;
        /// <summary>
        /// 百度坐标系(BD-09)转火星坐标系(GCJ-02)
        /// :百度——>谷歌、高德
        /// :百度——>搜狗、微信、腾讯
        /// </summary>
        public static Geodetic Bd09toGcj02(double lon, double lat)
        {
            // The fixed 0.0065/0.0060 degree shift is removed first. The point is then treated as
            // radius z and angle theta, and the small ripples that Gcj02toBd09 adds are
            // subtracted. x_PI is π·3000/180, so Sin(v * x_PI) is the sine of 3000 times v taken
            // as degrees.
            double lon_temp = lon - 0.0065;

            double lat_temp = lat - 0.0060;

            double z = Math.Sqrt(lon_temp * lon_temp + lat_temp * lat_temp) -
                 0.00002 * Math.Sin(lat_temp * x_PI);
            double theta = Math.Atan2(lat_temp, lon_temp) -
                0.000003 * Math.Cos(lon_temp * x_PI);
            double gg_lon = z * Math.Cos(theta);
            double gg_lat = z * Math.Sin(theta);

            return new Geodetic(gg_lon, gg_lat);
        }
        /// <summary>
        /// 火星坐标系 (GCJ-02) 转换为 百度坐标系 (BD-09)
        /// :谷歌、高德——>百度
        /// </summary> 
        public static Geodetic Gcj02toBd09(double lon, double lat)
        {
            // The ripples here are evaluated at the GCJ-02 input, while Bd09toGcj02 evaluates them
            // at the shifted BD-09 point. A round trip therefore matches only to within how much
            // those tiny terms change between the two points.
            double z = Math.Sqrt(lon * lon + lat * lat) + 0.00002 * Math.Sin(lat * x_PI);

            double theta = Math.Atan2(lat, lon) + 0.000003 * Math.Cos(lon * x_PI);

            double bd_lon = z * Math.Cos(theta) + 0.0065;

            double bd_lat = z * Math.Sin(theta) + 0.0060;

            return new Geodetic(bd_lon, bd_lat);
        }

        private const double a = 6378245.0; //克拉索夫斯基椭球体长半轴（米） 
        private const double ee = 0.00669342162296594323; //克拉索夫斯基椭球体第一偏心率的平方 
        /// <summary>
        /// WGS84 转 GCj02
        /// :WGS-84——>谷歌、高德、火星坐标系
        /// :WGS-84——>搜狗、微信、腾讯地图坐标系
        /// </summary>
        /// <param name="lon">WGS84 理论WGS-84</param>
        public static Geodetic Wgs84toGcj02(double lon, double lat)
        {
            // Points outside the box tested by Out_of_china come back unchanged. For example,
            // (139.7, 35.7) is returned as is, while (116.4, 39.9) is shifted.
            if (Out_of_china(lon, lat))
            { return new Geodetic(lon, lat); }
            // Both offsets are computed in metres from the point's distance to longitude 105,
            // latitude 35; the lines below turn them into degrees.
            double dLat = Transformlat(lon - 105.0, lat - 35.0);
            double dLon = Transformlng(lon - 105.0, lat - 35.0);
            double radLat = lat / 180.0 * PI;
            double magic = Math.Sin(radLat);
            // magic is 1 − e²sin²φ, written W². a(1−e²)/W³ is the meridian radius and a/W·cos φ
            // the radius of the parallel. Dividing a metre offset by either radius times π/180
            // gives degrees on the Krasovsky ellipsoid.
            magic = 1 - ee * magic * magic;
            double sqrtMagic = Math.Sqrt(magic);
            dLat = (dLat * 180.0) / ((a * (1 - ee)) / (magic * sqrtMagic) * PI);
            dLon = (dLon * 180.0) / (a / sqrtMagic * Math.Cos(radLat) * PI);

            double gg_lat = lat + dLat;
            double gg_lon = lon + dLon;
            return new Geodetic(gg_lon, gg_lat);
        }

        /// <summary>
        /// GCJ-02 火星坐标系 转 理论 84
        ///     :谷歌、高德、火星坐标系——>WGS-84
        ///     :谷歌高德——>理论wgs84
        /// </summary>
        public static Geodetic Gcj02toWgs84(double lon, double lat)
        {
            if (Out_of_china(lon, lat))
            { return new Geodetic(lon, lat); }
            // The shift is the same one Wgs84toGcj02 computes, but it is evaluated at this GCJ-02
            // point, because the WGS-84 point is not yet known.
            double dLat = Transformlat(lon - 105.0, lat - 35.0);
            double dLon = Transformlng(lon - 105.0, lat - 35.0);
            double radLat = lat / 180.0 * PI;
            double magic = Math.Sin(radLat);
            magic = 1 - ee * magic * magic;
            double sqrtMagic = Math.Sqrt(magic);
            dLat = (dLat * 180.0) / ((a * (1 - ee)) / (magic * sqrtMagic) * PI);
            dLon = (dLon * 180.0) / (a / sqrtMagic * Math.Cos(radLat) * PI);

            double gg_lat = lat + dLat;
            double gg_lon = lon + dLon;

            // lon·2 − gg_lon equals lon − dLon, so the shift is subtracted once. The result
            // differs from the true WGS-84 point by however much the shift changes between the two
            // points.
            return new Geodetic(lon * 2 - gg_lon, lat * 2 - gg_lat);
        }

        /// <summary>
        /// 纬度转换
        /// </summary>
        static double Transformlat(double lon, double lat)
        {
            // The arguments are already offsets from (105, 35). The value is a polynomial plus
            // sine terms with periods of 1/3 and 1 degree in longitude and 2, 6, 24 and 60 degrees
            // in latitude. Math.Abs keeps Sqrt defined west of 105.
            double ret = -100.0 + 2.0 * lon + 3.0 * lat + 0.2 * lat * lat + 0.1 * lon * lat + 0.2 * Math.Sqrt(Math.Abs(lon));
            ret += (20.0 * Math.Sin(6.0 * lon * PI) + 20.0 * Math.Sin(2.0 * lon * PI)) * 2.0 / 3.0;
            ret += (20.0 * Math.Sin(lat * PI) + 40.0 * Math.Sin(lat / 3.0 * PI)) * 2.0 / 3.0;
            ret += (160.0 * Math.Sin(lat / 12.0 * PI) + 320 * Math.Sin(lat * PI / 30.0)) * 2.0 / 3.0;
            return ret;
        }
        /// <summary>
        /// 经度转换
        /// </summary>
        static double Transformlng(double lon, double lat)
        {
            // Built like Transformlat with other coefficients, but every sine term uses the
            // longitude offset, with periods of 1/3, 1, 2, 6, 24 and 60 degrees.
            double ret = 300.0 + lon + 2.0 * lat + 0.1 * lon * lon + 0.1 * lon * lat + 0.1 * Math.Sqrt(Math.Abs(lon));
            ret += (20.0 * Math.Sin(6.0 * lon * PI) + 20.0 * Math.Sin(2.0 * lon * PI)) * 2.0 / 3.0;
            ret += (20.0 * Math.Sin(lon * PI) + 40.0 * Math.Sin(lon / 3.0 * PI)) * 2.0 / 3.0;
            ret += (150.0 * Math.Sin(lon / 12.0 * PI) + 300.0 * Math.Sin(lon / 30.0 * PI)) * 2.0 / 3.0;
            return ret;
        }
        /// <summary>
        /// 判断是否在国外
        /// </summary>
        static bool Out_of_china(double lon, double lat)
        {
            // All four bounds are strict, so a point lying exactly on an edge counts as outside
            // and is left unshifted.
            return ((lon > 73.66 & lon < 135.05 & lat > 3.86 & lat < 53.55) == false);
        }

        /// <summary>
        /// WGS-84 转 BD-09（百度坐标）
        /// :wgs84——>百度09地图坐标系
        /// </summary>
        public static Geodetic Wgs84toBd09(double lon, double lat)
        {
            // Geodetic keeps longitude in L and latitude in B, so passing obj.L then obj.B keeps
            // the (lon, lat) order. Outside the box the GCJ-02 step returns the input, but the
            // BD-09 shift is still applied.
            Geodetic obj = CTS.GCS2GCS.Wgs84toGcj02(lon, lat);
            return CTS.GCS2GCS.Gcj02toBd09(obj.L, obj.B);
        }

        /// <summary>
        /// BD-09（百度地图坐标系） 转 WGS-84标准坐标）
        /// :百度——>wgs84
        /// </summary>
        public static Geodetic Bd09toWgs84(double lon, double lat)
        {
            // The BD-09 layer is stripped first, then the GCJ-02 offset. Only the GCJ-02 step
            // tests the China box, so points outside it still have the BD-09 shift removed.
            Geodetic obj = CTS.GCS2GCS.Bd09toGcj02(lon, lat);
            return CTS.GCS2GCS.Gcj02toWgs84(obj.L, obj.B);
        }
    }
}
