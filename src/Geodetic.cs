/*
 * Holds longitude L, latitude B and height H, with constructors taking longitude first. A NaN
 * height marks it as absent. Exports to WKT and GeoJSON write only the horizontal position.
 */
using System;
using System.Globalization;

namespace CTS
{
    public class Geodetic
    {
        private double _b;  //B 纬度
        private double _l;  //L 经度
        private double _h;  //H  高度

        public Geodetic() //构造
        {
            _b = 0.0;
            _l = 0.0;
            _h = 0.0;
        }

        public double B
        {
            get { return _b; }
            set { _b = value; }
        }

        public double L 
        {
            get { return _l; }
            set { _l = value; }
        }

        public double H
        {
            get { return _h; }
            set { _h = value; }
        }

        /// <summary>
        /// The argument order is (l, b, h), longitude before latitude, the reverse of the order in
        /// which the fields are declared.
        /// </summary>
        public Geodetic(double l, double b, double h) //构造
        {
            _b = b;_l = l;_h = h;
        }

        public Geodetic(double l, double b) //构造
        {
            _b = b; _l = l;_h = 0.0;
        }

        /// <summary>
        /// 导出为WKT POINT
        /// </summary>
        public string ExportToWkt()
        {
            // Order is longitude then latitude, as WKT and GeoJSON require. ToString uses the
            // invariant culture, so the decimal separator is always a point.
            return "POINT(" + this.L.ToString(CultureInfo.InvariantCulture) + " " + _b.ToString(CultureInfo.InvariantCulture) + ")";
        }

         /// <summary>
        /// 导出为Geojson
        /// </summary>
        public string ExportToJson()
        {
            // Builds a single GeoJSON Feature with empty properties and the coordinates in
            // longitude, latitude order; height is omitted.
            string json = "{\"type\":\"Feature\",\"properties\":{ },\"geometry\":{ \"type\":\"Point\",\"coordinates\":[" +
                this.L.ToString(CultureInfo.InvariantCulture) + "," +
                this._b.ToString(CultureInfo.InvariantCulture)
                + "] }}";
            return json;
        }

        /// <summary>
        /// Only NaN counts as missing. clearH sets 0, not NaN, so this still returns true
        /// afterwards.
        /// </summary>
        public bool hasValidH()
        { return !double.IsNaN(_h); }


        public bool hasValidBandLOrdinates()
        {
            if (double.IsNaN(_b)) return false;
            if (double.IsInfinity(_b)) return false;
            if (double.IsNaN(_l)) return false;
            if (double.IsInfinity(_l)) return false;

            return true;
        }

        /// <summary>
        /// Compares B and L by exact double equality and ignores height. A null argument throws
        /// when other.B is read.
        /// </summary>
        public bool equals(Geodetic other)
        { return (_b == other.B && _l == other.L); }


        /// <summary>
        /// Uses only its two arguments, not this instance. The result is the first point minus the
        /// second, in degrees.
        /// </summary>
        public double differceOnLon( Geodetic Point,Geodetic cpmparePoint)
        { return (Point.L - cpmparePoint.L);}

        public double differceOnLat(Geodetic Point, Geodetic cpmparePoint)
        { return (Point.B - cpmparePoint.B); }

        public void clearH()
        { _h = 0.0; }

    }
}
