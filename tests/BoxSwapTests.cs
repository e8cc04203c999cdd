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
            return Enumerable.Range(0, Level0 ? 8 : 12).Select(i => (Level0 ? "0" : "1") + i).ToArray();
        }

        /// <summary>The group a box stands in, read from where it is.</summary>
        static int Group(string box)
        {
            float x = Find(box).transform.position.x;
            return Level0 ? (x < 0 ? 0 : 1) : (x < -5 ? 0 : x > 5 ? 2 : 1);
        }

        static int Value(string box)
        {
            return (int)Index(box) + 1;
        }

        static bool Lit(string box)
        {
            return Get<EduUtils.Visual.ObjectSequence>(box).CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled;
        }

        static int Target()
        {
            return (int)(Index("board0") * 10 + Index("board1"));
        }

        /// <summary>The fewest swaps (three at most) across groups that make every group add to
        /// the board's number, from the boxes' numbers and places.</summary>
        static List<string[]> Solve()
        {
            string[] boxes = Boxes();
            int[] group = boxes.Select(Group).ToArray(), value = boxes.Select(Value).ToArray();
            int[] sums = new int[Level0 ? 2 : 3];
            for (int i = 0; i < boxes.Length; i++) sums[group[i]] += value[i];
            for (int depth = 1; depth <= 3; depth++)
            {
                List<string[]> swaps = Search(boxes, group, value, sums, Target(), depth);
                if (swaps != null) return swaps;
            }
            return null;
        }

        static List<string[]> Search(string[] boxes, int[] group, int[] value, int[] sums, int target, int depth)
        {
            if (sums.All(s => s == target)) return new List<string[]>();
            if (depth == 0) return null;
            for (int a = 0; a < boxes.Length; a++)
                for (int b = a + 1; b < boxes.Length; b++)
                {
                    int ga = group[a], gb = group[b], d = value[b] - value[a];
                    if (ga == gb || d == 0) continue;
                    sums[ga] += d; sums[gb] -= d; group[a] = gb; group[b] = ga;
                    List<string[]> rest = Search(boxes, group, value, sums, target, depth - 1);
                    sums[ga] -= d; sums[gb] += d; group[a] = ga; group[b] = gb;
                    if (rest != null) return rest.Prepend(new[] { boxes[a], boxes[b] }).ToList();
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
