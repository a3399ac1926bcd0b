/*
 * Checks that Matrix.Inverse rejects a non-square matrix, Multiply rejects mismatched sizes, and
 * inversion still works with a zero pivot.
 */
using CTS;
using Xunit;

namespace CTS.Tests
{
    public class MatrixTests
    {
        [Fact]
        public void InverseNeedsASquareMatrixAndProductsMatchingSizes()
        {
            var wide = new Matrix(new double[,] { { 1, 2, 3 }, { 4, 5, 6 } });
            Assert.Throws<MatrixNotSquare>(() => Matrix.Inverse(wide));
            // A 2×3 times 2×3 product has 3 columns meeting 2 rows.
            Assert.Throws<MatrixDimensionException>(() => Matrix.Multiply(wide, wide));

            // The zero on the diagonal needs a row swap.
            var inverse = Matrix.Inverse(new Matrix(new double[,] { { 0, 1 }, { 2, 0 } }));
            // The inverse of [[0,1],[2,0]] is [[0,0.5],[1,0]].
            Assert.Equal(0.5, inverse[0, 1], 1e-15);
            Assert.Equal(1, inverse[1, 0], 1e-15);
            Assert.Equal(0, inverse[0, 0], 1e-15);
        }
    }
}
