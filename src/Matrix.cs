using System;

namespace CTS
{
    #region 矩阵相关异常类
    /// <summary>
    /// Matrix exceptions. This one carries a caller-supplied message, and the others have fixed
    /// messages.
    /// </summary>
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
    /// <summary>
    /// Thrown when an operation needs a 3×1 column vector.
    /// </summary>
    internal class VectorDimensionException : System.ApplicationException
    {
        public VectorDimensionException()
            : base("Dimension of matrix must be [3 , 1] to do this operation !")
        {
        }
    }
    /// <summary>
    /// A singular matrix cannot be inverted or solved.
    /// </summary>
    internal class MatrixSingularException : System.ApplicationException
    {
        public MatrixSingularException()
            : base("Matrix is singular this operation cannot continue !")
        {
        }
    }
    #endregion
}
