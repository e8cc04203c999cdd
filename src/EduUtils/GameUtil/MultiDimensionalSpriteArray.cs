using System;
using EduUtils.Common;
using EduUtils.Visual;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// One row of a SimpleSpriteGrid.
    /// </summary>
    [Serializable]
    public class MultiDimensionalSpriteArray : MultiDimensionalArray<ObjectSequence>
    {
        public MultiDimensionalSpriteArray(int size) : base(size)
        {
        }
    }
}
