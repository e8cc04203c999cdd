using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// A grid of cell GameObjects: grid[row][col]. Points have the row in x and the column in y.
    /// </summary>
    public class GridRep : MonoBehaviour
    {
        public GridRow[] rows;

        public GridRow this[int row]
        {
            get { return rows[row]; }
        }

        public GridPoint getRandomPoint()
        {
            int row = Random.Range(0, rows.Length);
            return new GridPoint(row, Random.Range(0, rows[row].Length));
        }

        /// <summary>
        /// True when b is inside the grid and one step up, down, left or right of a.
        /// </summary>
        public bool isNeighbor(GridPoint a, GridPoint b)
        {
            if (b.x < 0 || b.x >= rows.Length || b.y < 0 || b.y >= rows[b.x].Length)
            {
                return false;
            }
            return Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y) == 1;
        }
    }
}
