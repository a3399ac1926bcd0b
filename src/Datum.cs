/*
 * Holds the ellipsoid constants of a datum. The semi-minor axis, flattening and eccentricity
 * squared are derived from the semi-major axis and inverse flattening, and four fixed instances
 * are shared for the datums used elsewhere.
 */
namespace CTS
{
    /// <summary>
    /// 椭球参数：基准面的参考椭球。r_major、r_minor 为长短半轴（米），f 为扁率，E2 为第一偏心率的平方。
    /// </summary>
    public class Datum
    {
        public double r_major;
        public double r_minor;
        public double f;
        public double E2;

        /// <summary>
        /// a: 长半轴（米）；inverseFlattening: 扁率的倒数 1/f
        /// </summary>
        public Datum(double a, double inverseFlattening)
        {
            r_major = a;
            f = 1 / inverseFlattening;
            r_minor = a * (1 - f);
            // E2 = 2f − f², equal to (a² − b²)/a²; for WGS-84 f ≈ 0.0033528 gives E2 ≈ 0.0066944.
            E2 = 2 * f - f * f;
        }

        public static readonly Datum Wgs84Datum = new Datum(6378137, 298.257223563);
        public static readonly Datum CGCS2000Datum = new Datum(6378137, 298.257222101);
        //IAG 1975 椭球
        public static readonly Datum Xian80Datum = new Datum(6378140, 298.257);
        //克拉索夫斯基椭球
        public static readonly Datum Beijing54Datum = new Datum(6378245, 298.3);
    }
}
