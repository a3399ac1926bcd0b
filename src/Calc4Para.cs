/*
 * Fits a four-parameter plane similarity transform (two shifts, one rotation, one scale) to
 * matched point lists by least squares, and applies such a transform to a point. CalcFourPara
 * builds a design matrix from the pairs, solves the normal equations through Matrix, and turns the
 * solved coefficients into a FourPara. It then runs every source point through Para4Convert to
 * measure the residuals it returns in rms. Z takes no part in the fit and is copied through
 * unchanged.
 */
using System;

namespace CTS
{
    /**
     * 四参数转换点的集合类
     */
    public class Calc4Para
    {
        /**
         * 计算4参数
         */
        public static FourPara CalcFourPara(System.Collections.Generic.List<Geocentric> aPtSource, System.Collections.Generic.List<Geocentric> aPtTo, out double rms)
        {
            // Each point gives two rows, so n points give 2n equations in the four unknowns a, b,
            // deltaX, deltaY. At least two distinct points are needed for A^T A to be invertible.
            double[,] A = new double[aPtSource.Count * 2, 4];
            for (int i = 0; i <= A.GetLength(0) - 1; i++)
            {
                // Even row 2k models target X = a·X + b·Y + deltaX for point k. Odd row 2k+1
                // models target Y = a·Y − b·X + deltaY, the same model Para4Convert applies.
                if (i % 2 == 0) //偶数行
                {
                    A[i, 0] = aPtSource[i / 2].X;
                    A[i, 1] = aPtSource[i / 2].Y;
                    A[i, 2] = 1;
                    A[i, 3] = 0;
                }
                else if (i % 2 == 1)
                {
                    A[i, 0] = aPtSource[i / 2].Y;
                    A[i, 1] = -aPtSource[i / 2].X;
                    A[i, 2] = 0;
                    A[i, 3] = 1;
                }
            }
            // L interleaves the target X and Y in the same row order as A, indexing aPtTo by the
            // source count.
            double[,] L = new double[aPtSource.Count * 2, 1];
            for (int i = 0; i <= L.GetLength(0) - 1; i++)
            {
                if (i % 2 == 0)
                {
                    L[i, 0] = aPtTo[i / 2].X;
                }
                else if (i % 2 == 1)
                {
                    L[i, 0] = aPtTo[i / 2].Y;
                }
            }
            Matrix matA = new Matrix(A);
            Matrix matATranspose = Matrix.Transpose(matA);

            Matrix matL = new Matrix(L);

            // Solves the normal equations x = (A^T A)^-1 A^T L; with exactly two points the system
            // is determined and the residuals come out zero.
            Matrix matN1 = Matrix.Multiply(matATranspose, matA);
            matN1 = Matrix.Inverse(matN1);
            Matrix matW = Matrix.Multiply(matATranspose, matL);

            Matrix matX = Matrix.Multiply(matN1, matW);

            FourPara forPara = new FourPara();

            // Rows of matX follow the columns of A: row 0 is a, row 1 is b, and rows 2 and 3 are
            // the shifts.
            forPara.deltaX = matX[2, 0];
            forPara.deltaY = matX[3, 0];
            // With a = s cos(Ax) and b = s sin(Ax), the rotation is atan(b / a) and the scale is a
            // / cos(Ax), which also holds when there is no rotation.
            forPara.Ax = Math.Atan(matX[1, 0] / matX[0, 0]);
            forPara.scale = matX[0, 0] / Math.Cos(forPara.Ax);

            System.Collections.Generic.List<Geocentric> tempPointOut = new System.Collections.Generic.List<Geocentric>();

            for (int i = 0; i < aPtSource.Count; i++)
            {
                tempPointOut.Add(Para4Convert(aPtSource[i], forPara));
            }
            // Each point adds sqrt((vx² + vy²) / 2); residuals vx = 3 and vy = 4 add sqrt(12.5) ≈
            // 3.54. The sum is then averaged over the point count.
            rms = 0;
            for (int i = 0; i < aPtTo.Count; i++)
            {
                double fvx = aPtTo[i].X - tempPointOut[i].X;
                double fvy = aPtTo[i].Y - tempPointOut[i].Y;
                double tempRMS = Math.Sqrt((Math.Pow(fvx, 2) + Math.Pow(fvy, 2)) / 2);
                rms = rms + tempRMS;
            }
            rms = rms / aPtTo.Count;
            return forPara;
        }

        /**
         * 4参数坐标转换
         */
        public static Geocentric Para4Convert(Geocentric aPtSource, FourPara forPara)
        {
            // Rebuilds a and b from scale and angle so that the two lines below use the same
            // linear model the fit solved.
            double s = forPara.scale;
            double a = s * Math.Cos(forPara.Ax);
            double b = s * Math.Sin(forPara.Ax);
            Geocentric tempPt = new Geocentric();
            tempPt.X = forPara.deltaX + a * aPtSource.X + b * aPtSource.Y;
            tempPt.Y = forPara.deltaY + a * aPtSource.Y - b * aPtSource.X;
            tempPt.Z = aPtSource.Z;
            return tempPt;
        }

    }


    /**
     * 四参数模型参数
     */
    public class FourPara
    {

        /// <summary>
        /// With all fields at zero, scale 0 makes Para4Convert send every point to (deltaX,
        /// deltaY).
        /// </summary>
        public FourPara()
        {
            deltaX = 0;
            deltaY = 0;
            scale = 0;
            Ax = 0;
        }

        /// <summary>
        /// The arguments are two shifts, then the rotation Ex stored in Ax, then the scale m.
        /// </summary>
        public FourPara(double dx, double dy, double Ex, double m)
        {
            deltaX = dx;
            deltaY = dy;
            scale = m;
            Ax = Ex;
        }

        public double deltaX;
        public double deltaY;
        public double Ax;
        public double scale;
    }

    /**
    * 七参数模型参数
    */
    public class SevenPara
    {

        public SevenPara()
        {
            deltaX = 0;
            deltaY = 0;
            deltaZ = 0;
            Ax = 0;
            Ay = 0;
            Az = 0;
            scale = 0;
        }

        /// <summary>
        /// The arguments are three shifts, then three rotations, with the scale m last.
        /// </summary>
        public SevenPara(double dx, double dy, double dz, double Ex, double Ey, double Ez, double m)
        {
            deltaX = dx;
            deltaY = dy;
            deltaZ = dz;
            scale = m;
            Ax = Ex;
            Ay = Ey;
            Az = Ez;
        }


        public double deltaX;
        public double deltaY;
        public double deltaZ;
        public double Ax;
        public double Ay;
        public double Az;
        public double scale;
    }
}
