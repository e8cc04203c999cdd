/*
 * Plays the BoxSwap scene with a brute-force solver. Solve reads each box's group from its x
 * position, its value from its shown index and the target from two board digits. FewestSwaps then
 * finds a shortest list of cross-group swaps that brings every group to the target. One test
 * clicks those swaps through twelve deals over two levels; the other checks the picking rules and
 * a swap that misses the target.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class BoxSwapTests
    {
        static bool Level0 { get { return Find("level0").activeSelf; } }

        static string[] Boxes()
        {
            // Level 0 has boxes 00 to 07 and level 1 has boxes 10 to 111, named by the level digit
            // followed by the index.
            return Enumerable.Range(0, Level0 ? 8 : 12).Select(i => (Level0 ? "0" : "1") + i).ToArray();
        }

        /// <summary>The group a box stands in, read from where it is.</summary>
        static int Group(string box)
        {
            float x = Find(box).transform.position.x;
            // Level 0 splits at x = 0; level 1 has three groups, so x = -5.5 gives 0, x = 0 gives
            // 1 and x = 6 gives 2.
            return Level0 ? (x < 0 ? 0 : 1) : (x < -5 ? 0 : x > 5 ? 2 : 1);
        }

        internal static int Value(string box)
        {
            return (int)Index(box) + 1;
        }

        /// <summary>Whether the digit shown lights up as picked (BoxSwaper's tiles too).</summary>
        internal static bool Lit(string box)
        {
            return Get<EduUtils.Visual.ObjectSequence>(box).CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled;
        }

        static int Target()
        {
            // Two digits read as one number: indexes 1 and 7 give 17.
            return (int)(Index("board0") * 10 + Index("board1"));
        }

        static List<string[]> Solve()
        {
            string[] boxes = Boxes();
            return FewestSwaps(boxes, boxes.Select(Group).ToArray(), boxes.Select(Value).ToArray(), Target(), 3);
        }

        /// <summary>The fewest swaps (maxDepth at most) of items between groups that make every
        /// group add to target; BoxSwaper's tests use it too.</summary>
        internal static List<string[]> FewestSwaps(string[] items, int[] group, int[] value, int target, int maxDepth)
        {
            int[] sums = new int[group.Max() + 1];
            for (int i = 0; i < items.Length; i++) sums[group[i]] += value[i];
            // Iterative deepening: trying depth 1, then 2, up to maxDepth makes the first list
            // found a shortest one; null means none exists within maxDepth, and an empty list
            // means the groups already add up.
            for (int depth = 1; depth <= maxDepth; depth++)
            {
                List<string[]> swaps = Search(items, group, value, sums, target, depth);
                if (swaps != null) return swaps;
            }
            return null;
        }

        static List<string[]> Search(string[] items, int[] group, int[] value, int[] sums, int target, int depth)
        {
            if (sums.All(s => s == target)) return new List<string[]>();
            if (depth == 0) return null;
            for (int a = 0; a < items.Length; a++)
                for (int b = a + 1; b < items.Length; b++)
                {
                    int ga = group[a], gb = group[b], d = value[b] - value[a];
                    // Swapping within a group, or swapping equal values, leaves every sum as it
                    // was, so those pairs are skipped.
                    if (ga == gb || d == 0) continue;
                    // Item a takes b's group and b takes a's: with value 3 in group 0 and value 5
                    // in group 1, d = 2, so group 0 gains 2 and group 1 loses 2.
                    sums[ga] += d; sums[gb] -= d; group[a] = gb; group[b] = ga;
                    List<string[]> rest = Search(items, group, value, sums, target, depth - 1);
                    // Undoes the swap so the shared arrays are as before, both for the next pair
                    // and for the caller.
                    sums[ga] -= d; sums[gb] += d; group[a] = ga; group[b] = gb;
                    // The pair goes in front, so the list comes out in click order.
                    if (rest != null) return rest.Prepend(new[] { items[a], items[b] }).ToList();
                }
            return null;
        }

        [Fact]
        public void SolvingSixDealsOnEachOfTheTwoLevelsWins()
        {
            Start("BoxSwap");
            Do("wait 0.1");
            for (int round = 0; round < 12; round++)
            {
                Assert.Equal(round < 6, Level0);
                List<string[]> swaps = Solve();
                Assert.NotEmpty(swaps);
                foreach (string[] s in swaps) Do("click " + s[0], "click " + s[1], "wait 0.9");
                Assert.Equal(round + 1, Count("DONE"));
                Do("wait 2.6");
            }
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }
    
        [Fact]
        public void OnlyAPickOnEachSideSwapsAndAWrongSwapDoesNotWin()
        {
            Start("BoxSwap");
            Do("wait 0.1", "click 00", "click 01", "wait 0.9");
            // Two picks on one side: the second replaces the first and nothing moves.
            Assert.False(Lit("00"));
            Assert.True(Lit("01"));
            Assert.Equal(-7f, Find("00").transform.position.x);
            int left = Boxes().Where(b => Group(b) == 0).Sum(Value), target = Target();
            // A right-side box whose swap with 01 leaves the left side off target.
            string right = Boxes().First(b => Group(b) == 1 && left - Value("01") + Value(b) != target);
            int leftAfter = left - Value("01") + Value(right);
            Do("click " + right, "wait 0.4", "click 02", "wait 0.5");
            // A click while the boxes fly is not taken; the two boxes change sides.
            Assert.False(Lit("02"));
            Assert.Equal(-4f, Find("02").transform.position.x);
            Assert.Equal(-5.5f, Find(right).transform.position.x);
            Assert.True(Find("01").transform.position.x > 0);
            Assert.Equal(leftAfter, (int)(Index("sumLvl1-0") * 10 + Index("sumLvl1-1")));
            Do("wait 2");
            Assert.Equal(0, Count("DONE"));
            Assert.Equal(0u, Index("redLight0"));
            Assert.Equal(target, Target());
            NoErrors();
        }
    }
}
