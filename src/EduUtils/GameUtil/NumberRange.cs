using System;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// An integer range, min and max included.
    /// </summary>
    [Serializable]
    public class NumberRange
    {
        public int min;
        public int max;
    }
}
