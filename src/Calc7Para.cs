/*
 * Fits the seven Bursa-Wolf datum parameters (three shifts, a scale and three rotations) from
 * points known in both a source and a target system, and applies such parameters to single points.
 * GeodeticCalc7Para converts latitude/longitude/height lists into Earth-centred XYZ under each
 * datum. It then passes them to GeocentricCalc7Para, which solves a linear least-squares system
 * and reports a mean point error. The datum-named helpers only choose the two datums. The
 * two-argument BursaWolf uses the fitted units (scale as a plain fraction, rotations in radians).
 * The four-argument overload also handles parts per million, arcseconds and the opposite rotation
 * sign, and SevenParaAdaptProj4 rewrites fitted values into that form.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CTS
{
    /// <summary>
    /// 七参数转换
    /// </summary>
    public class Calc7Para
    {
        /// <summary>
        /// 七参数 
        /// </summary>
        /// <param name="sourceXYZ">原地心坐标</param>
        /// <param name="targetXYZ">目标地心坐标</param>
        /// <param name="rms">点位中误差</param>
        /// <returns>七参数：dx,dy,dz,k,ax,ay,az</returns>
        public static SevenPara GeocentricCalc7Para(List<Geocentric> sourceXYZ, List<Geocentric> targetXYZ, out double rms)
        {
            //A系数矩阵
            double[,] Am = new double[sourceXYZ.Count * 3, 7];
            // Each source point i fills three consecutive rows 3i, 3i+1 and 3i+2 (its X, Y and Z
            // equations), so itemp / 3 picks the point and itemp % 3 picks the axis. The lists
            // must be paired by index, and at least three points are needed, because with fewer
            // than seven equations AᵀA cannot be invertible.
            for (int itemp = 0; itemp < Am.GetLength(0); itemp++)
            {
                // Columns hold the unknowns in the order dx, dy, dz, scale, Ax, Ay, Az, with the
                // same signs BursaWolf uses; for a point (1, 2, 3) this X row becomes [1, 0, 0, 1,
                // 0, -3, 2].
                if (itemp % 3 == 0)
                {
                    Am[itemp, 0] = 1;
                    Am[itemp, 1] = 0;
                    Am[itemp, 2] = 0;
                    Am[itemp, 3] = sourceXYZ[itemp / 3].X;
                    Am[itemp, 4] = 0;
                    Am[itemp, 5] = -sourceXYZ[itemp / 3].Z;
                    Am[itemp, 6] = sourceXYZ[itemp / 3].Y;
                }
                else if (itemp % 3 == 1)
                {
                    // For the same point (1, 2, 3) the Y row is [0, 1, 0, 2, 3, 0, -1].
                    Am[itemp, 0] = 0;
                    Am[itemp, 1] = 1;
                    Am[itemp, 2] = 0;
                    Am[itemp, 3] = sourceXYZ[itemp / 3].Y;
                    Am[itemp, 4] = sourceXYZ[itemp / 3].Z;
                    Am[itemp, 5] = 0;
                    Am[itemp, 6] = -sourceXYZ[itemp / 3].X;
                }
                else if (itemp % 3 == 2)
                {
                    // For the same point (1, 2, 3) the Z row is [0, 0, 1, 3, -2, 1, 0].
                    Am[itemp, 0] = 0;
                    Am[itemp, 1] = 0;
                    Am[itemp, 2] = 1;
                    Am[itemp, 3] = sourceXYZ[itemp / 3].Z;
                    Am[itemp, 4] = -sourceXYZ[itemp / 3].Y;
                    Am[itemp, 5] = sourceXYZ[itemp / 3].X;
                    Am[itemp, 6] = 0;
                }
            }
            //L系数矩阵
            double[,] Lm = new double[sourceXYZ.Count * 3, 1];
            // Observations are target-minus-source differences in the same row order, so the model
            // is target − source = shift + scale·source + small rotations of source; the fitted
            // scale therefore comes out as a plain fraction (for example 2e-6) and the rotations
            // in radians.
            for (int itemp = 0; itemp <= Lm.GetLength(0) - 1; itemp++)
            {
                if (itemp % 3 == 0)
                {
                    Lm[itemp, 0] = targetXYZ[itemp / 3].X - sourceXYZ[itemp / 3].X;
                }
                else if (itemp % 3 == 1)
                {
                    Lm[itemp, 0] = targetXYZ[itemp / 3].Y - sourceXYZ[itemp / 3].Y;
                }
                else if (itemp % 3 == 2)
                {
                    Lm[itemp, 0] = targetXYZ[itemp / 3].Z - sourceXYZ[itemp / 3].Z;
                }
            }
            //定义Amatrix
            Matrix Amatrix = new Matrix(Am);
            //Amatrix的转置
            Matrix Amatrix_T = Matrix.Transpose(Amatrix);
            //定义Lmatrix
            Matrix Lmatrix = new Matrix(Lm);
            //MTM
            Matrix MTM = Matrix.Multiply(Amatrix_T, Amatrix);
            //MTM的逆
            Matrix MTM_inv = Matrix.Inverse(MTM);
            //MTL
            Matrix MTL = Matrix.Multiply(Amatrix_T, Lmatrix);
            //MM
            Matrix MM = Matrix.Multiply(MTM_inv, MTL);

            // MM is the 7×1 least-squares solution, and its rows are read in the column order of
            // A, so any change to that column order must be mirrored here.
            SevenPara sevenPara = new SevenPara();
            sevenPara.deltaX = MM[0, 0];
            sevenPara.deltaY = MM[1, 0];
            sevenPara.deltaZ = MM[2, 0];
            sevenPara.scale = MM[3, 0];
            sevenPara.Ax = MM[4, 0];
            sevenPara.Ay = MM[5, 0];
            sevenPara.Az = MM[6, 0];

            //坐标转换
            List<Geocentric> BW_GeocentricXYZ = new List<Geocentric>();
            // Residuals use the two-argument BursaWolf, which multiplies rotations by 1 + scale,
            // so they also carry that small product term the linear fit does not contain.
            for (int itemp = 0; itemp < sourceXYZ.Count; itemp++)
            {
                BW_GeocentricXYZ.Add(BursaWolf(sourceXYZ[itemp], sevenPara));
            }
            //待定基线的点之中误差
            rms = 0;
            // All three residual components X, Y and Z enter this error.
            for (int itemp = 0; itemp < targetXYZ.Count; itemp++)
            {
                // For each target point, dP is the root mean square of its three residual
                // components, e.g. residuals (0.03, 0.03, 0.03) give sqrt(0.0027 / 3) = 0.03. The
                // loop runs over targetXYZ while BW_GeocentricXYZ has one entry per source point,
                // so both lists need the same length.
                double dX, dY, dZ;
                dX = targetXYZ[itemp].X - BW_GeocentricXYZ[itemp].X;
                dY = targetXYZ[itemp].Y - BW_GeocentricXYZ[itemp].Y;
                dZ = targetXYZ[itemp].Z - BW_GeocentricXYZ[itemp].Z;
                //单点位置差
                double dP = Math.Sqrt((Math.Pow(dX, 2) + Math.Pow(dY, 2) + Math.Pow(dZ, 2)) / 3);
                //所有点位置差和
                rms = rms + dP;
            }
            //计算点位中误差
            rms = rms / (targetXYZ.Count);
            // rms is the plain average of the per-point dP values, in the input length unit, e.g.
            // dP values 0.02 and 0.04 give rms 0.03.
            return sevenPara;
        }

        /// <summary>
        /// 七参数
        /// </summary>
        /// <param name="sourceBLH"></param>
        /// <param name="sourceDatum"></param>
        /// <param name="targetBLH"></param>
        /// <param name="targetDatum"></param>
        /// <returns></returns>
        public static SevenPara GeodeticCalc7Para(List<Geodetic> sourceBLH, Datum sourceDatum, List<Geodetic> targetBLH, Datum targetDatum)
        {
            // Each list is converted with its own datum, giving two Earth-centred XYZ lists still
            // paired by index as GeocentricCalc7Para requires.
            List<Geocentric> sourceXYZ = new List<Geocentric>();
            List<Geocentric> targetXYZ = new List<Geocentric>();

            //大地坐标系转地心坐标系:已知坐标
            for (int itemp = 0; itemp < sourceBLH.Count; itemp++)
            {
                Geocentric geocentricPoint = GeocentricConverter.Geodetic2Geocentric(sourceBLH[itemp], sourceDatum);
                sourceXYZ.Add(geocentricPoint);
            }
            //大地坐标系转地心坐标系:待定坐标
            for (int itemp = 0; itemp < targetBLH.Count; itemp++)
            {
                Geocentric geocentricPoint = GeocentricConverter.Geodetic2Geocentric(targetBLH[itemp], targetDatum);
                targetXYZ.Add(geocentricPoint);
            }

            double rms;
            // The mean point error from the fit is dropped here; callers that need it must call
            // GeocentricCalc7Para directly.
            SevenPara sevenPara = GeocentricCalc7Para(sourceXYZ, targetXYZ, out rms);
            return sevenPara;
        }

        /// <summary>
        /// 布尔莎七参数转换
        /// 
        /// 参考：RTKLIB中：rtkcmn.c
        /// </summary>
        /// <param name="sourceXYZ"></param>
        /// <param name="para7"></param>
        /// <returns></returns>
        public static Geocentric BursaWolf(Geocentric sourceXYZ, SevenPara para7)
        {
            // Rotations are multiplied by 1 + scale before use, so with scale 2e-6 each is
            // enlarged by 1.000002; scale is a plain fraction and rotations are radians, the units
            // GeocentricCalc7Para produces.
            double M_temp = para7.scale + 1;
            double Rx_rad = M_temp * para7.Ax;
            double Ry_rad = M_temp * para7.Ay;
            double Rz_rad = M_temp * para7.Az;

            Geocentric geocentryPoint = new Geocentric();

            // Signs match the rows of A: in X, Ay multiplies −Z and Az multiplies Y.
            geocentryPoint.X = para7.deltaX + M_temp * (sourceXYZ.X) - Ry_rad * (sourceXYZ.Z) + Rz_rad * (sourceXYZ.Y);
            geocentryPoint.Y = para7.deltaY + M_temp * (sourceXYZ.Y) + Rx_rad * (sourceXYZ.Z) - Rz_rad * (sourceXYZ.X);
            geocentryPoint.Z = para7.deltaZ + M_temp * (sourceXYZ.Z) - Rx_rad * (sourceXYZ.Y) + Ry_rad * (sourceXYZ.X);
            return geocentryPoint;
        }
        /// <summary>
        /// 布尔莎七参数转换
        /// 
        /// 参考：RTKLIB中：rtkcmn.c
        /// </summary>
        /// <param name="sourceXYZ"></param>
        /// <param name="para7"></param>
        /// <param name="conversionMeathod">0:坐标转换法；1：坐标矢量法</param>
        /// <param name="roateUnit">旋转单位。0：弧度；1：角秒</param>
        /// <returns></returns>
        public static Geocentric BursaWolf(Geocentric sourceXYZ, SevenPara para7, int conversionMeathod, int roateUnit)
        {
            Geocentric geocentryPoint = new Geocentric();
            if (conversionMeathod == (int)ConversionMeathod.CoordinateFrame && roateUnit == (int)RoateUnit.seconds)
            {
                // Here scale is in parts per million and rotations in arcseconds: scale 3 gives
                // M_temp 1.000003, and 1 arcsecond becomes 1/3600 degree, about 4.848e-6 radians,
                // before the 1 + scale factor.
                double M_temp = para7.scale / (1e6) + 1;
                //旋转参数转化为弧度
                double Rx_rad = M_temp * para7.Ax / 3600 * Math.PI / 180;
                double Ry_rad = M_temp * para7.Ay / 3600 * Math.PI / 180;
                double Rz_rad = M_temp * para7.Az / 3600 * Math.PI / 180;

                geocentryPoint.X = para7.deltaX + M_temp * sourceXYZ.X - Ry_rad * sourceXYZ.Z + Rz_rad * sourceXYZ.Y;
                geocentryPoint.Y = para7.deltaY + M_temp * sourceXYZ.Y + Rx_rad * sourceXYZ.Z - Rz_rad * sourceXYZ.X;
                geocentryPoint.Z = para7.deltaZ + M_temp * sourceXYZ.Z - Rx_rad * sourceXYZ.Y + Ry_rad * sourceXYZ.X;
            }
            else if (conversionMeathod == (int)ConversionMeathod.CoordinateFrame && roateUnit == (int)RoateUnit.radius)
            {
                // Identical to the two-argument BursaWolf: scale a plain fraction, rotations
                // already radians.
                double M_temp = para7.scale + 1;
                double Rx_rad = M_temp * para7.Ax;
                double Ry_rad = M_temp * para7.Ay;
                double Rz_rad = M_temp * para7.Az;

                geocentryPoint.X = para7.deltaX + M_temp * sourceXYZ.X - Ry_rad * sourceXYZ.Z + Rz_rad * sourceXYZ.Y;
                geocentryPoint.Y = para7.deltaY + M_temp * sourceXYZ.Y + Rx_rad * sourceXYZ.Z - Rz_rad * sourceXYZ.X;
                geocentryPoint.Z = para7.deltaZ + M_temp * sourceXYZ.Z - Rx_rad * sourceXYZ.Y + Ry_rad * sourceXYZ.X;
            }
            else if (conversionMeathod == (int)ConversionMeathod.PositionVector && roateUnit == (int)RoateUnit.seconds)
            {
                // Position-vector branches only negate the rotations and then share the
                // coordinate-frame equations, so the two conventions differ just in rotation sign.
                double M_temp = para7.scale / (1e6) + 1;
                //旋转参数转化为弧度
                double Rx_rad = -M_temp * para7.Ax / 3600 * Math.PI / 180;
                double Ry_rad = -M_temp * para7.Ay / 3600 * Math.PI / 180;
                double Rz_rad = -M_temp * para7.Az / 3600 * Math.PI / 180;

                geocentryPoint.X = para7.deltaX + M_temp * sourceXYZ.X - Ry_rad * sourceXYZ.Z + Rz_rad * sourceXYZ.Y;
                geocentryPoint.Y = para7.deltaY + M_temp * sourceXYZ.Y + Rx_rad * sourceXYZ.Z - Rz_rad * sourceXYZ.X;
                geocentryPoint.Z = para7.deltaZ + M_temp * sourceXYZ.Z - Rx_rad * sourceXYZ.Y + Ry_rad * sourceXYZ.X;
            }
            else
            {
                // Every pair not matched above ends here, including PositionVector with radius and
                // any integers other than 0 and 1, and is treated as position-vector with
                // unconverted rotations and scale.
                double M_temp = para7.scale + 1;
                double Rx_rad = -M_temp * para7.Ax;
                double Ry_rad = -M_temp * para7.Ay;
                double Rz_rad = -M_temp * para7.Az;
                geocentryPoint.X = para7.deltaX + M_temp * sourceXYZ.X - Ry_rad * sourceXYZ.Z + Rz_rad * sourceXYZ.Y;
                geocentryPoint.Y = para7.deltaY + M_temp * sourceXYZ.Y + Rx_rad * sourceXYZ.Z - Rz_rad * sourceXYZ.X;
                geocentryPoint.Z = para7.deltaZ + M_temp * sourceXYZ.Z - Rx_rad * sourceXYZ.Y + Ry_rad * sourceXYZ.X;
            }
            return geocentryPoint;
        }

        /// <summary>
        /// 布尔莎七参数转换:WGS84->Xian80
        /// </summary>
        /// <param name="sourceBLH"></param>
        /// <param name="targetBLH"></param>
        /// <returns></returns>
        public static SevenPara Wgs84toXian80(List<Geodetic> sourceBLH, List<Geodetic> targetBLH)
        {
            // sourceBLH must be WGS84 points and targetBLH the same points, in the same order, in
            // Xian80.
            return GeodeticCalc7Para(sourceBLH, Datum.Wgs84Datum, targetBLH, Datum.Xian80Datum);
        }
        /// <summary>
        /// 布尔莎七参数转换:Xian80->WGS84
        /// </summary>
        /// <param name="sourceBLH"></param>
        /// <param name="targetBLH"></param>
        /// <returns></returns>
        public static SevenPara Xian80toWgs84(List<Geodetic> sourceBLH, List<Geodetic> targetBLH)
        {
            // Reverse of Wgs84toXian80: sourceBLH in Xian80, targetBLH in WGS84.
            return GeodeticCalc7Para(sourceBLH, Datum.Xian80Datum, targetBLH, Datum.Wgs84Datum);
        }
        /// <summary>
        /// 布尔莎七参数转换:CGCS2000->WGS84
        /// </summary>
        /// <param name="sourceBLH"></param>
        /// <param name="targetBLH"></param>
        /// <returns></returns>
        public static SevenPara CGCS2000toWgs84(List<Geodetic> sourceBLH, List<Geodetic> targetBLH)
        {
            // sourceBLH in CGCS2000, targetBLH in WGS84, paired by index.
            return GeodeticCalc7Para(sourceBLH, Datum.CGCS2000Datum, targetBLH, Datum.Wgs84Datum);
        }
        /// <summary>
        /// 布尔莎七参数转换:WGS84->CGCS2000
        /// </summary>
        /// <param name="sourceBLH"></param>
        /// <param name="targetBLH"></param>
        /// <returns></returns>
        public static SevenPara Wgs84toCGCS2000(List<Geodetic> sourceBLH, List<Geodetic> targetBLH)
        {
            // sourceBLH in WGS84, targetBLH in CGCS2000, paired by index.
            return GeodeticCalc7Para(sourceBLH, Datum.Wgs84Datum, targetBLH, Datum.CGCS2000Datum);
        }
        /// <summary>
        /// 布尔莎七参数转换:Xian80->CGCS2000
        /// </summary>
        /// <param name="sourceBLH"></param>
        /// <param name="targetBLH"></param>
        /// <returns></returns>
        public static SevenPara Xian80toCGCS2000(List<Geodetic> sourceBLH, List<Geodetic> targetBLH)
        {
            // sourceBLH in Xian80, targetBLH in CGCS2000, paired by index.
            return GeodeticCalc7Para(sourceBLH, Datum.Xian80Datum, targetBLH, Datum.CGCS2000Datum);
        }
        /// <summary>
        /// 布尔莎七参数转换:CGCS2000->Xian80
        /// </summary>
        /// <param name="sourceBLH"></param>
        /// <param name="targetBLH"></param>
        /// <returns></returns>
        public static SevenPara CGCS2000toXian80(List<Geodetic> sourceBLH, List<Geodetic> targetBLH)
        {
            // sourceBLH in CGCS2000, targetBLH in Xian80, paired by index.
            return GeodeticCalc7Para(sourceBLH, Datum.CGCS2000Datum, targetBLH, Datum.Xian80Datum);
        }

        #region 适配proj4坐标转换
        /// <summary>
        /// 参数处理
        /// 
        /// 做七参数转换到proj4坐标转换：平移不变，旋转取反并由弧度转为角秒，尺度乘以1e6
        /// </summary>
        /// <param name="sevenPara"></param>
        /// <returns></returns>
        public static SevenPara SevenParaAdaptProj4(SevenPara sevenPara)
        {
            // Translations pass through unchanged. Rotations become arcseconds with their sign
            // flipped, and scale becomes parts per million, e.g. Ax 4.848e-6 gives about −1.0 and
            // scale 2e-6 gives 2. Fed to the four-argument BursaWolf with PositionVector and
            // seconds, these values reproduce the two-argument result.
            return new SevenPara(sevenPara.deltaX, sevenPara.deltaY, sevenPara.deltaZ, -sevenPara.Ax * 180.0 / Math.PI * 3600.0, -sevenPara.Ay * 180.0 / Math.PI * 3600.0, -sevenPara.Az * 180.0 / Math.PI * 3600.0, sevenPara.scale * 1e6);
        }
        #endregion
    }

    /// <summary>
    /// Compared as integers against conversionMeathod in the four-argument BursaWolf:
    /// CoordinateFrame is 0 and PositionVector is 1.
    /// </summary>
    enum ConversionMeathod
    {
        CoordinateFrame,
        PositionVector

    }
    /// <summary>
    /// Compared as integers against roateUnit: radius (0) leaves scale and rotations unconverted,
    /// while seconds (1) makes BursaWolf convert arcseconds to radians and parts per million to a
    /// fraction.
    /// </summary>
    enum RoateUnit
    {
        radius,
        seconds

    }
}
