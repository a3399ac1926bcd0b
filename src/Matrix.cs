/*
 * Declares exception types for matrix errors and an immutable dense matrix with transpose, product
 * and inverse. Every operation builds its result from a fresh array, and the constructor clones
 * what it receives, so no Matrix shares storage with another or with the caller. Inverse scales
 * the matrix before running Gauss-Jordan elimination with partial pivoting.
 */
using System;

namespace CTS
{
    #region 矩阵相关异常类
    internal class MatrixLibraryExceptions : ApplicationException
    {
        public MatrixLibraryExceptions(string message)
            : base(message)
        {
        }
    }
    internal class MatrixNullException : System.ApplicationException
    {
        public MatrixNullException()
            : base("To do this operation, matrix can not be null")
        {
        }
    }
    internal class MatrixDimensionException : System.ApplicationException
    {
        public MatrixDimensionException()
            : base("Dimension of the two matrices not suitable for this operation !")
        {
        }
    }
    internal class MatrixNotSquare : System.ApplicationException
    {
        public MatrixNotSquare()
            : base("To do this operation, matrix must be a square matrix !")
        {
        }
    }
    internal class MatrixDeterminentZero : System.ApplicationException
    {
        public MatrixDeterminentZero()
            : base("Determinent of matrix equals zero, inverse can't be found !")
        {
        }
    }
    internal class VectorDimensionException : System.ApplicationException
    {
        public VectorDimensionException()
            : base("Dimension of matrix must be [3 , 1] to do this operation !")
        {
        }
    }
    internal class MatrixSingularException : System.ApplicationException
    {
        public MatrixSingularException()
            : base("Matrix is singular this operation cannot continue !")
        {
        }
    }
    #endregion

    /// <summary>
    /// 稠密矩阵，供四参数、七参数最小二乘求解使用
    /// </summary>
    public class Matrix
    {
        private double[,] _in_Mat;

        public Matrix(double[,] Mat)
        {
            // Because of the clone, the caller can keep editing its array without changing this
            // matrix. With no setter, values never change after construction.
            _in_Mat = (double[,])Mat.Clone();
        }

        public double this[int Row, int Col]
        {
            get { return _in_Mat[Row, Col]; }
        }

        /// <summary>
        /// 矩阵转置
        /// </summary>
        public static Matrix Transpose(Matrix Mat)
        {
            int rows = Mat._in_Mat.GetLength(0), cols = Mat._in_Mat.GetLength(1);
            double[,] sol = new double[cols, rows];
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    sol[j, i] = Mat._in_Mat[i, j];
            return new Matrix(sol);
        }

        /// <summary>
        /// 矩阵相乘，左矩阵的列数须等于右矩阵的行数
        /// </summary>
        public static Matrix Multiply(Matrix Mat1, Matrix Mat2)
        {
            // sol starts all zero, so += sums the products directly. For example, a 3×2 times a
            // 2×4 gives a 3×4, while a 3×2 times a 3×2 throws MatrixDimensionException.
            double[,] a = Mat1._in_Mat, b = Mat2._in_Mat;
            if (a.GetLength(1) != b.GetLength(0))
                throw new MatrixDimensionException();
            double[,] sol = new double[a.GetLength(0), b.GetLength(1)];
            for (int i = 0; i < a.GetLength(0); i++)
                for (int j = 0; j < b.GetLength(1); j++)
                    for (int k = 0; k < a.GetLength(1); k++)
                        sol[i, j] += a[i, k] * b[k, j];
            return new Matrix(sol);
        }

        /// <summary>
        /// 矩阵求逆（列主元高斯-约当消元）
        /// 法方程矩阵各元素量级相差很大（七参数中平移与尺度、旋转），故先按行、列缩放到 1 的量级，
        /// 再判断主元是否为零：A⁻¹ = C (R A C)⁻¹ R
        /// </summary>
        public static Matrix Inverse(Matrix Mat)
        {
            int n = Mat._in_Mat.GetLength(0);
            if (n != Mat._in_Mat.GetLength(1))
                throw new MatrixNotSquare();
            double[,] a = (double[,])Mat._in_Mat.Clone();
            double[,] inv = new double[n, n];
            double[] rowScale = new double[n], colScale = new double[n];
            // rowScale[i] becomes 1 over the largest absolute entry in row i. An all-zero row
            // throws at once.
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                    rowScale[i] = Math.Max(rowScale[i], Math.Abs(a[i, j]));
                if (rowScale[i] == 0)
                    throw new MatrixDeterminentZero();
                rowScale[i] = 1 / rowScale[i];
            }
            // Column scales are taken from the row-scaled values. After both passes every entry is
            // at most 1 in absolute value, and each column reaches 1.
            for (int j = 0; j < n; j++)
            {
                for (int i = 0; i < n; i++)
                    colScale[j] = Math.Max(colScale[j], Math.Abs(a[i, j] * rowScale[i]));
                if (colScale[j] == 0)
                    throw new MatrixDeterminentZero();
                colScale[j] = 1 / colScale[j];
            }
            for (int i = 0; i < n; i++)
            {
                inv[i, i] = 1;
                for (int j = 0; j < n; j++)
                    a[i, j] *= rowScale[i] * colScale[j];
            }
            for (int c = 0; c < n; c++)
            {
                int p = c;
                for (int r = c + 1; r < n; r++)
                    if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
                // The 1e-12 test runs on the scaled matrix, so it is relative to entries of size
                // 1. For example, diag(1e-14, 1) would fail this test unscaled, but scaling turns
                // it into the identity and it inverts.
                if (Math.Abs(a[p, c]) < 1e-12)
                    throw new MatrixDeterminentZero();
                // Whole rows are swapped in both arrays. Entries to the left of column c are
                // already zero in rows c and below, so swapping them changes nothing.
                for (int j = 0; j < n; j++)
                {
                    double t = a[c, j]; a[c, j] = a[p, j]; a[p, j] = t;
                    t = inv[c, j]; inv[c, j] = inv[p, j]; inv[p, j] = t;
                }
                double pivot = a[c, c];
                for (int j = 0; j < n; j++)
                {
                    a[c, j] /= pivot;
                    inv[c, j] /= pivot;
                }
                // Column c is cleared in every other row, above as well as below. a ends as the
                // identity and inv as the inverse of the scaled matrix, with no back substitution
                // needed.
                for (int r = 0; r < n; r++)
                {
                    if (r == c) continue;
                    double factor = a[r, c];
                    for (int j = 0; j < n; j++)
                    {
                        a[r, j] -= factor * a[c, j];
                        inv[r, j] -= factor * inv[c, j];
                    }
                }
            }
            // This undoes the scaling. The scaled matrix was R·A·C, so entry (i, j) of its inverse
            // is multiplied by the column scale of i and the row scale of j.
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++)
                    inv[i, j] *= colScale[i] * rowScale[j];
            return new Matrix(inv);
        }
    }
}
