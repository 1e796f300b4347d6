using System;
using System.Windows.Forms;
using System.Drawing;

namespace GoldenEye
{
    /// <summary>
    /// Provides an object that designates a rectangle that forms a selection in the imageoverview.
    /// </summary>
    public class Selection
    {
        private double aa;
        private double bb;
        private double cX;
        private double cY;
        private Rectangle _R;
        /// <summary>
        /// Creates a new object Selection.
        /// </summary>
        /// <param name="R">The rectangle that defines the selection in the imageoverview.</param>
        public Selection(Rectangle R)
        {
            _R = R;         // its a readonly property
            // Squared semi-axis of the inscribed ellipse along X; for a rectangle from Left 10 to
            // Right 30 this is ((10-30)/2)^2 = 100. The sign of the difference drops out when
            // squared.
            aa = Math.Pow(((double)_R.Left - _R.Right) / 2, 2);
            bb = Math.Pow(((double)_R.Top - _R.Bottom) / 2, 2);
            // The centre is rounded to whole pixels; for Left 10 and Right 31 it becomes 20
            // (banker's rounding of 20.5), so the ellipse test is done around a slightly shifted
            // centre for odd sizes.
            cX = Math.Round(((double)_R.Left + _R.Right) / 2);
            cY = Math.Round(((double)_R.Top + _R.Bottom) / 2);
        }
        /// <summary>
        /// Returns the rectangle defines this selection.
        /// </summary>
        /// <returns>A rectangle.</returns>
        public Rectangle R
        {
            get
            {
                return _R;
            }
        }
        /// <summary>
        /// Returns the width of this selection.
        /// </summary>
        /// <returns>Width in pixels.</returns>
        public double Width
        {
            get
            {
                return _R.Width;
            }
        }
        /// <summary>
        /// Returns the height of this selection.
        /// </summary>
        /// <returns>Height in pixels.</returns>
        public double Height
        {
            get
            {
                return _R.Height;
            }
        }
        /// <summary>
        /// Returns the Y-coordinate of the top of the selection-rectangle.
        /// </summary>
        /// <returns>Y-coordinate of top.</returns>
        public int y1
        {
            get
            {
                return _R.Top;
            }
        }
        /// <summary>
        /// Returns the Y-coordinate of the bottom of the selection-rectangle.
        /// </summary>
        /// <returns>Y-coordinate of bottom.</returns>
        public int y2
        {
            get
            {
                return _R.Bottom;
            }
        }
        /// <summary>
        /// Returns the X-coordinate of the left of the selection-rectangle.
        /// </summary>
        /// <returns>X-coordinate of left.</returns>
        public int x1
        {
            get
            {
                return _R.Left;
            }
        }
        /// <summary>
        /// Returns the X-coordinate of the right of the selection-rectangle.
        /// </summary>
        /// <returns>X-coordinate of right.</returns>
        public int x2
        {
            get
            {
                return _R.Right;
            }
        }
        /// <summary>
        /// X and Y coordinates of the center of the selection-rectangle.
        /// </summary>
        /// <value>A Point</value>
        public Point Center
        {
            get
            {
                // cX and cY are already whole numbers, so this cast does not truncate.
                return new Point((int)this.cX, (int)this.cY);
            }
        }
        /// <summary>
        /// True when p lies on or inside the ellipse inscribed in the rectangle, using (dx^2/a^2) +
        /// (dy^2/b^2) &lt;= 1. With a rectangle of zero width or height the division gives infinity
        /// or NaN, so only points with a finite, non-NaN sum up to 1 count as inside.
        /// </summary>
        public bool IsInEllipse(Point p)
        {
            double xpart, ypart, total;
            xpart = Math.Pow(p.X - cX, 2) / aa;
            ypart = Math.Pow(p.Y - cY, 2) / bb;
            total = xpart + ypart;
            if (total <= 1)
                return true;
            else
                return false;
        }
    }
}
