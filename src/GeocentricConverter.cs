/*
 * Converts between longitude, latitude and height in degrees and earth-centred X, Y, Z on a
 * Datum's ellipsoid. The forward direction is closed form. The inverse iterates latitude to a
 * fixed point and then derives the height.
 */
using System;

namespace CTS
{
    public class GeocentricConverter
    {
        public static CTS.Geocentric Geodetic2Geocentric(Geodetic BLH, Datum datum)
        {
            // Here e² comes from the two semi-axes, whereas Geocentric2Geodetic derives it from
            // the flattening f. The two must agree for a round trip to return the starting point.
            double e_2 = (datum.r_major * datum.r_major - datum.r_minor * datum.r_minor) /
                (datum.r_major * datum.r_major);
            double lon = BLH.L * Math.PI / 180;
            double lat = BLH.B * Math.PI / 180;
            // A NaN height marks a missing height and is treated as 0, which places the point on
            // the ellipsoid surface.
            double height = BLH.hasValidH() ? BLH.H : 0.0;
            double N = datum.r_major / Math.Sqrt(1 - e_2 * Math.Sin(lat) * Math.Sin(lat));

            double X = (N + height) * Math.Cos(lat) * Math.Cos(lon);
            double Y = (N + height) * Math.Cos(lat) * Math.Sin(lon);
            double Z = (N * (1 - e_2) + height) * Math.Sin(lat);
            return new Geocentric(X, Y, Z);
        }

        public static Geodetic Geocentric2Geodetic(Geocentric XYZ, Datum datum)
        {
            double X = XYZ.X;
            double Y = XYZ.Y;
            double Z = XYZ.Z;

            double ee = 2 * datum.f - datum.f * datum.f;
            double lon = Math.Atan2(Y, X) * 180 / Math.PI;
            double latTemp = Math.Atan(Z / Math.Sqrt(X * X + Y * Y));
            double lat, N;
            while (true)
            {
                // Each pass recomputes the prime-vertical radius N from the previous latitude and
                // solves tan B = (Z + N·e²·sin B) / p. It stops once successive latitudes differ
                // by less than 1e-10 radians.
                N = datum.r_major / Math.Sqrt(1 - datum.f * (2 - datum.f) * Math.Sin(latTemp) * Math.Sin(latTemp));
                lat = Math.Atan((Z + N * datum.f * (2 - datum.f) * Math.Sin(latTemp)) / Math.Sqrt(X * X + Y * Y));
                if (Math.Abs(lat - latTemp) < 0.0000000001) break;
                latTemp = lat;
            }
            // Uses latTemp, which agrees with lat within the loop tolerance. This form of H also
            // holds on the equator, where Z / sin(B) is 0 / 0.
            double H = Math.Sqrt(X * X + Y * Y) * Math.Cos(latTemp) + Z * Math.Sin(latTemp) - N * (1 - ee * Math.Sin(latTemp) * Math.Sin(latTemp));
            double B = (latTemp * 180) / Math.PI;

            return new Geodetic(lon, B, H);
        }

    }
}
