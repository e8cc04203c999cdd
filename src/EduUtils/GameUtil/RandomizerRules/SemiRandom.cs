// Callers that only import EduUtils.GameUtil write RandomizerRules.SemiRandom.
global using RandomizerRules = EduUtils.GameUtil.RandomizerRules;

using System.Collections.Generic;

namespace EduUtils.GameUtil.RandomizerRules
{
    /// <summary>
    /// Without repeats, gives no value twice until every value of the range has come (or Reset is
    /// called); then the range starts over. With repeats, any value of the range.
    /// </summary>
    public class SemiRandom : RandomizerRule
    {
        private List<int> left = new List<int>();

        public override void Reset()
        {
            left.Clear();
        }

        internal override int next(int min, int max, bool allowRepeat)
        {
            if (allowRepeat)
            {
                lastBlock = UnityEngine.Random.Range(min, max + 1);
                return lastBlock;
            }

            if (left.Count == 0)
            {
                for (int i = min; i <= max; i++)
                {
                    left.Add(i);
                }
            }

            int index = UnityEngine.Random.Range(0, left.Count);
            lastBlock = left[index];
            left.RemoveAt(index);
            return lastBlock;
        }
    }
}
