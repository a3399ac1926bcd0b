/*
 * Converts between geodetic latitude, longitude and height and Gauss–Krüger plane coordinates in
 * 3-degree zones, using series expansions driven by the semi-major axis and E2 from Datum. The two
 * project overloads differ only in how they choose the central meridian and the false easting.
 * projectInverse reads a zone prefix back out of the easting, so points projected with a prefixed
 * easting round-trip. Plane results hold the easting in X and the northing in Y, and height passes
 * through as Z. Angles enter and leave in degrees, while the series work in radians.
 */
using System;


namespace CTS
{
/**
 * 高斯投影
 */
    public class GaussProjection
    {
        /*
         * 高斯投影,由大地坐标系坐标转成平面坐标
         * BLH 大地坐标，dtat:椭球参数，投影中央子午线经度
         */
        public static Geocentric project(Geodetic BLH, Datum datum, double lon)
        {
            double x, y, z;

            int FID;
            double N;

            double a, e2, m0;

            double B = BLH.B;
            double L = BLH.L;
            double H = BLH.H;


            // 3度带宽
            double strip = 3;
            a = datum.r_major;
            // Truncation picks the 3-degree zone. For example, L = 113.2 gives 111.7 / 3 + 1 =
            // 38.23, so FID is 38 and the zone meridian is 114.
            FID = (int)((L - 1.5) / strip + 1);//根据经度确定带号

            double lon0 = lon;
            double falseeast = 500000;
      
            //未给出中央经线时按带号计算------------------------------------
            if (Math.Abs(lon - 0.0) < 1e-6)
            {
                // For zone 38 this sets lon0 = 114 and falseeast = 38,500,000.
                lon0 = FID * strip;
                falseeast = FID * 1000000L + 500000L;
            }

            //利用带宽计算中央经线----------------------------------
            lon0 = lon0 * Math.PI / 180.0;
            L = L * (Math.PI / 180.0);
            B = B * (Math.PI / 180.0);




            e2 = datum.E2;
            // e12 is the second eccentricity squared, e²/(1−e²), which enters the series through
            // n2squa = e12·cos²B.
            double e12 = e2 / (1 - e2);

            // N is the prime-vertical radius of curvature at latitude B.
            N = a / Math.Sqrt(1 - e2 * Math.Sin(B) * Math.Sin(B));
           
            double t2squa = Math.Tan(B) * Math.Tan(B);
            double n2squa = e12 * Math.Cos(B) * Math.Cos(B);
            // lm0 is the longitude offset from the central meridian in radians, multiplied by cos
            // B; it is the expansion variable of both series.
            double lm0 = (L - lon0)*Math.Cos(B);
            // m0 is the meridian arc length from the equator to B, given as a series in e2 up to
            // its cube.
            m0 = a * ((1 - e2 / 4d - 3d * e2 * e2 / 64d - 5d * e2 * e2 * e2 / 256d) * B - (3d * e2 / 8d + 3 * e2 * e2 / 32d + 45d * e2 * e2 * e2 / 1024d) * Math.Sin(2 * B) +
              ((15d * e2 * e2 / 256d + 45d * e2 * e2 * e2 / 1024d) * Math.Sin(4 * B) - 35d * e2 * e2 * e2 / 3072d * Math.Sin(6 * B)));
         
            // Easting measured from the central meridian, before any false easting is added.
            y = N * (lm0 + (1 - t2squa + n2squa) * lm0 * lm0 * lm0 / 6
                + (5 - 18 * t2squa + t2squa * t2squa + 72 * n2squa - 58 * e12) * lm0 * lm0 * lm0 * lm0 * lm0 / 120);
            // The northing is the arc length m0 plus even powers of lm0, so points on the central
            // meridian get exactly m0.
            x = m0 + N * Math.Tan(B) * (lm0 * lm0 / 2 + (5 - t2squa + 9 * n2squa + 4 * n2squa * n2squa) * lm0 * lm0 * lm0 * lm0 / 24
                + (61 - 58 * t2squa + t2squa * t2squa + 600 * n2squa - 330 * e12) * lm0 * lm0 * lm0 * lm0 * lm0 * lm0 / 720);
           

            z = H;
           
            // The 500000 false easting is added after the series. It carries the zone prefix FID *
            // 1000000 only when the zone came from L (lon 0), so projectInverse can read it back.
            y = y + falseeast;//东偏500000

            // The easting goes in the first slot and the northing in the second.
            return new Geocentric(y, x, z);

        }

        /*
         * 高斯投影,由大地坐标系坐标转成平面坐标
         * BLH 大地坐标，dtat:椭球参数
         */
        public static Geocentric project(Geodetic BLH, Datum datum)
        {
            double x, y, z;

            // The central meridian is the multiple of 3 nearest L, so 113.2 gives 114. Math.Round
            // rounds halves to even, so L = 4.5 and L = 7.5 both give 6.
            double lon = 3 * Math.Round(BLH.L / 3);

            int FID;
            double N;

            double a, e2, m0;

            double B = BLH.B;
            double L = BLH.L;
            double H = BLH.H;


            // 3度带宽
            double strip = 3;
            a = datum.r_major;
            FID = (int)((L - 1.5) / strip + 1);//根据经度确定带号

            double lon0 = lon;


            //未给出中央经线时按带号计算------------------------------------
            if (Math.Abs(lon - 0.0) < 1e-6)
            {
                // Reached only when L lies within about 1.5 degrees of 0, where the rounded
                // meridian is 0.
                lon0 = FID * strip;
            }

            //利用带宽计算中央经线----------------------------------
            lon0 = lon0 * Math.PI / 180.0;
            L = L * (Math.PI / 180.0);
            B = B * (Math.PI / 180.0);




            e2 = datum.E2;
            double e12 = e2 / (1 - e2);

            N = a / Math.Sqrt(1 - e2 * Math.Sin(B) * Math.Sin(B));

            double t2squa = Math.Tan(B) * Math.Tan(B);
            double n2squa = e12 * Math.Cos(B) * Math.Cos(B);
            double lm0 = (L - lon0) * Math.Cos(B);
            m0 = a * ((1 - e2 / 4d - 3d * e2 * e2 / 64d - 5d * e2 * e2 * e2 / 256d) * B - (3d * e2 / 8d + 3 * e2 * e2 / 32d + 45d * e2 * e2 * e2 / 1024d) * Math.Sin(2 * B) +
              ((15d * e2 * e2 / 256d + 45d * e2 * e2 * e2 / 1024d) * Math.Sin(4 * B) - 35d * e2 * e2 * e2 / 3072d * Math.Sin(6 * B)));

            y = N * (lm0 + (1 - t2squa + n2squa) * lm0 * lm0 * lm0 / 6
                + (5 - 18 * t2squa + t2squa * t2squa + 72 * n2squa - 58 * e12) * lm0 * lm0 * lm0 * lm0 * lm0 / 120);
            x = m0 + N * Math.Tan(B) * (lm0 * lm0 / 2 + (5 - t2squa + 9 * n2squa + 4 * n2squa * n2squa) * lm0 * lm0 * lm0 * lm0 / 24
                + (61 - 58 * t2squa + t2squa * t2squa + 600 * n2squa - 330 * e12) * lm0 * lm0 * lm0 * lm0 * lm0 * lm0 / 720);


            z = H;

            // The false easting here is always a bare 500000 with no zone prefix. projectInverse
            // then reads FID 0 and subtracts 500000.
            y = y + 500000;

            return new Geocentric(y, x, z);

        }


        /*
        * 高斯反投影,由平面坐标转换成大地坐标系坐标
        * XYZ 大地坐标，dtat:椭球参数，投影中央子午线经度
        */
        public static Geodetic projectInverse(Geocentric XYZ, Datum datum, double lon)
        {
            int FID;
            double a;
            // 3度带宽
            double strip = 3;
            a = datum.r_major;


            double lon0 = lon;
            // The zone prefix comes back by integer truncation. X = 38,512,345 gives FID 38,
            // falseeast 38,500,000 and dx = 12,345, while an unprefixed 512,345 gives FID 0 and
            // the same dx. The false easting is taken from FID even when lon is given.
            FID = (int)(XYZ.X / 1e6);
            //未给出中央经线时按带号计算------------------------------------
            if (Math.Abs(lon - 0.0) < 1e-6)
            {
                lon0 = FID * strip;
            }

            //利用带宽计算中央经线----------------------------------
            lon0 = lon0 * Math.PI / 180.0;
            //设置假设东偏500000，FID自适应反算
            double falseeast = (FID * 1000000L + 500000L);
            double x, y;

            // dy, the northing, serves as the meridian arc length from which the footpoint
            // latitude is recovered.
            double dx = XYZ.X - falseeast, dy = XYZ.Y;

            double e1, e2;
            e2 = datum.E2;

            // e1 is the auxiliary eccentricity that drives the footpoint-latitude series below.
            e1 = (1 - Math.Sqrt(1 - e2)) / (1 + Math.Sqrt(1 - e2));

            double ee = e2 / (1 - e2);
            double M, N, t2squa, n2squa;

            double y0 = dy;

            // B0 divides the arc length by the leading coefficient of the arc series; Bf corrects
            // it to the footpoint latitude, where the meridian arc equals the northing.
            double B0 = y0 / (a * (1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256));
            double Bf = B0 + (3 * e1 / 2 - 27 * e1 * e1 * e1 / 32) * Math.Sin(2 * B0) + (21 * e1 * e1 / 16 - 55 * e1 * e1 * e1 * e1 / 32) * Math.Sin(4 * B0) + (151 * e1 * e1 * e1 / 96) * Math.Sin(6 * B0) + 1097 * e1 * e1 * e1 * e1 / 512 * Math.Sin(8 * B0);
            n2squa = ee * Math.Cos(Bf) * Math.Cos(Bf);
          

            t2squa = Math.Tan(Bf) * Math.Tan(Bf);
            // M is the prime-vertical radius at Bf and R is the meridian radius there, so N = dx /
            // M is the easting offset scaled for the series.
            M = a / Math.Sqrt(1 - e2 * Math.Sin(Bf) * Math.Sin(Bf));
            double R = a * (1 - e2) / Math.Sqrt((1 - e2 * Math.Sin(Bf) * Math.Sin(Bf)) 
                * (1 - e2 * Math.Sin(Bf) * Math.Sin(Bf)) * (1 - e2 * Math.Sin(Bf) * Math.Sin(Bf)));
            N = dx / M;

            // x is the longitude in radians around lon0 and y is the latitude reduced from Bf;
            // both are converted to degrees below.
            x = lon0 + (N - (1 + 2 * t2squa + n2squa) * N * N * N / 6 + (5 - 2 * n2squa + 28 * t2squa - 3 * n2squa * n2squa + 8 * ee + 24 * t2squa * t2squa) * N * N * N * N * N / 120) / Math.Cos(Bf);
            y = Bf - M * Math.Tan(Bf) / R * (N * N / 2 - (5 + 3 * t2squa + 10 * n2squa - 4 * n2squa * n2squa - 9 * ee) * N * N * N * N / 24 + (61 + 90 * t2squa + 298 * n2squa + 45 * t2squa * t2squa - 252 * ee - 3 * n2squa * n2squa) * N * N * N * N * N * N / 720);

            x = x * 180.0 / Math.PI;
            y = y * 180.0 / Math.PI;

            // The result takes longitude first, then latitude, with Z passed through as height.
            return new Geodetic(x, y, XYZ.Z);
        }
    }
}
