/*
 * Holds a grid cell as a row and column pair. It adds and subtracts like a vector, and == and !=
 * compare the two numbers.
 */
using System;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// A cell of a grid: x is the row, y the column. Compares by value.
    /// </summary>
    [Serializable]
    public class GridPoint
    {
        public int x;
        public int y;

        public GridPoint(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Adding a step moves a point: (3, 6) + (0, -1) gives (3, 5).
        /// </summary>
        public static GridPoint operator +(GridPoint a, GridPoint b)
        {
            return new GridPoint(a.x + b.x, a.y + b.y);
        }

        /// <summary>
        /// The difference gives the step between cells: (3, 5) - (3, 6) is (0, -1).
        /// </summary>
        public static GridPoint operator -(GridPoint a, GridPoint b)
        {
            return new GridPoint(a.x - b.x, a.y - b.y);
        }

        public static bool operator ==(GridPoint a, GridPoint b)
        {
            // When either side is null, the two are equal only if both are null, so no field of a
            // null point is read.
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return ReferenceEquals(a, b);
            }
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(GridPoint a, GridPoint b)
        {
            return !(a == b);
        }
    }
}
