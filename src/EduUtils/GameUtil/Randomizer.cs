using EduUtils.GameUtil.RandomizerRules;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Draws integers from Min to Max, both included, through its randomRule. The constructor's
    /// allowRepeat is what getRandom() uses; without it no value comes twice until all have come.
    /// </summary>
    public class Randomizer
    {
        public RandomizerRule randomRule;

        private int min;
        private int max;
        private bool allowRepeat;

        public Randomizer(int min, int max) : this(min, max, false)
        {
        }

        public Randomizer(int min, int max, bool allowRepeat)
        {
            this.min = min;
            this.max = max;
            this.allowRepeat = allowRepeat;
            randomRule = new SemiRandom();
        }

        public Randomizer(NumberRange range) : this(range.min, range.max)
        {
        }

        public static Randomizer CreateRandomizer<TRule>(int min, int max) where TRule : RandomizerRule, new()
        {
            return CreateRandomizer<TRule>(min, max, false);
        }

        public static Randomizer CreateRandomizer<TRule>(int min, int max, bool allowRepeat) where TRule : RandomizerRule, new()
        {
            Randomizer randomizer = new Randomizer(min, max, allowRepeat);
            randomizer.randomRule = new TRule();
            return randomizer;
        }

        public int Min
        {
            get { return min; }
        }

        public int Max
        {
            get { return max; }
        }

        public int getRandom()
        {
            return getRandom(allowRepeat);
        }

        /// <summary>
        /// true may give a value again; false gives none twice until the range is used up.
        /// </summary>
        public int getRandom(bool allowRepeat)
        {
            return randomRule.next(min, max, allowRepeat);
        }
    }
}
