/*
 * Converts angles between decimal degrees and degree-minute-second forms. D2Dms formats a double
 * as a string, Dms2D and Dms2DNew parse two string layouts, and Dms2Dec unpacks a packed ddd.mmss
 * number.
 */
using System;

namespace CTS
{
    public class D2DmsConverter
    {
        public static string D2Dms(double du)
        {
            // Each part is truncated, not rounded. For example, 120.51 gives 120, then (int)30.6 =
            // 30, then (int)(0.01 × 3600) = 36, printed as 120°30′36″.
            int df = (int)du;
            int dm = (int)((du - df) * 60);
            int ds = (int)((du - df - dm / 60.0) * 3600);
            return df.ToString() + "°" + dm.ToString() + "′" + ds.ToString() + "″";
        }

        public static double Dms2D(String dms)
        {
            // If any one of the three symbols is absent the result is 0, which a caller cannot
            // tell apart from a real zero angle.
            if (!((dms.Contains("°") && dms.Contains("′")) && (dms.Contains("″"))))
                return 0.00;
            else
            {
                double df = Convert.ToDouble(dms.Split('°')[0]);
                double dm = Convert.ToDouble(dms.Split('°')[1].Split('′')[0]);
                double ds = Convert.ToDouble(dms.Split('′')[1].Split('″')[0]);

                return (df + dm / 60 + ds / 60 / 60);
            }
        }

        public static float Dms2DNew(String dms)
        {
            // The last character is dropped whatever it is, and then three colon-separated fields
            // must remain; fewer fields throw.
            String[] ss = dms.Substring(0, dms.Length - 1).Split(':');

            float ms = float.Parse(ss[0]) + float.Parse(ss[1]) / 60 + float.Parse(ss[2]) / 3600;
            return ms;
        }

        public static double Dms2Dec(double dms)
        {
            // Input is packed ddd.mmss: 120.3036 gives 120 + 30/60 + 36/3600 = 120.51. The minutes
            // are rounded to 1e-8 before truncating, as (120.30 - 120) * 100 is 29.9999... in double.
            int fs = (int)dms;
            int fm = (int)Math.Round((dms - fs) * 100, 8);
            double fmq = (((dms - fs) * 100) - fm) * 100;
            double dec = fs * 1.0 + fm * 1.0 / 60 + fmq / 3600;

            return dec;
        }
    }
}
