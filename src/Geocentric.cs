/*
 * Holds a mutable X, Y, Z triple plus an EPSG number. The code uses it both for earth-centred
 * coordinates and for projected plane X and Y.
 */
namespace CTS
{
    public class Geocentric
    {
        private double _X;
        private double _Y;
        private double _Z;
        private double _EPSG;

        public Geocentric()//构造  X Y Z =0;
        {
            _X = 0.0;
            _Y = 0.0;
            _Z = 0.0;
        }

         public Geocentric(double x, double y, double z)
        {
            _X = x;
            _Y = y;
            _Z = z;
        }

         public Geocentric(double x, double y)
         {
             _X = x;
             _Y = y;
             _Z = 0.0;
         }

         /// <summary>
         /// Z keeps its field default of 0 here. EPSG is stored as a double although an int is
         /// passed, and the other constructors leave it at 0.
         /// </summary>
         public Geocentric(double x, double y, int epsg)
         {
             _X = x;
             _Y = y;
             this.EPSG = epsg;
         }

        public double X
        {
            set { _X = value; }
            get { return _X; }
        }
        public double Y
        {
            set { _Y = value; }
            get { return _Y; }
        }
        public double Z
        {
            set { _Z = value; }
            get { return _Z; }
        }

        public double EPSG { get => _EPSG; set => _EPSG = value; }
    }
}
