using System;
using EduUtils.Common;
using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// One row of a GridRep: the cell GameObjects from column 0.
    /// </summary>
    [Serializable]
    public class GridRow : MultiDimensionalArray<GameObject>
    {
        public GridRow(int size) : base(size)
        {
        }
    }
}
