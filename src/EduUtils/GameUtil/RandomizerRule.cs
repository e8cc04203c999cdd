namespace EduUtils.GameUtil
{
    /// <summary>
    /// Decides which value a Randomizer draws and remembers the last one drawn.
    /// </summary>
    public abstract class RandomizerRule
    {
        protected int lastBlock;

        /// <summary>
        /// Forgets the values drawn so far.
        /// </summary>
        public abstract void Reset();

        /// <summary>
        /// The value drawn last.
        /// </summary>
        public int getLastBlock()
        {
            return lastBlock;
        }

        /// <summary>
        /// Draws a value from min to max, both included.
        /// </summary>
        internal abstract int next(int min, int max, bool allowRepeat);
    }
}
