using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class BoxSwaperTests
    {
        static string[] Tiles()
        {
            string boxes = Find("level1").activeSelf ? "AB" : "CDE";
            return boxes.SelectMany(b => Enumerable.Range(0, 4).Select(i => b.ToString() + i)).ToArray();
        }

        /// <summary>The box a tile stands in now: its parent.</summary>
        static string Box(string tile)
        {
            return Find(tile).transform.parent.name;
        }

        static int Value(string tile)
        {
            return (int)Index(tile) + 1;
        }

        static bool Lit(string tile)
        {
            return Get<EduUtils.Visual.ObjectSequence>(tile).CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled;
        }

        static int Asked()
        {
            return (int)(Index("asked0") * 10 + Index("asked1"));
        }

        /// <summary>The fewest swaps of tiles between boxes that make every box add to the asked
        /// number, from the tiles' digits and boxes.</summary>
        static List<string[]> Solve()
        {
            string[] tiles = Tiles();
            string[] names = tiles.Select(Box).Distinct().ToArray();
            int[] box = tiles.Select(t => System.Array.IndexOf(names, Box(t))).ToArray(), value = tiles.Select(Value).ToArray();
            int[] sums = new int[names.Length];
            for (int i = 0; i < tiles.Length; i++) sums[box[i]] += value[i];
            for (int depth = 1; depth <= 5; depth++)
            {
                List<string[]> swaps = Search(tiles, box, value, sums, Asked(), depth);
                if (swaps != null) return swaps;
            }
            return null;
        }

        static List<string[]> Search(string[] tiles, int[] box, int[] value, int[] sums, int target, int depth)
        {
            if (sums.All(s => s == target)) return new List<string[]>();
            if (depth == 0) return null;
            for (int a = 0; a < tiles.Length; a++)
                for (int b = a + 1; b < tiles.Length; b++)
                {
                    int ba = box[a], bb = box[b], d = value[b] - value[a];
                    if (ba == bb || d == 0) continue;
                    sums[ba] += d; sums[bb] -= d; box[a] = bb; box[b] = ba;
                    List<string[]> rest = Search(tiles, box, value, sums, target, depth - 1);
                    sums[ba] -= d; sums[bb] += d; box[a] = ba; box[b] = bb;
                    if (rest != null) return rest.Prepend(new[] { tiles[a], tiles[b] }).ToList();
                }
            return null;
        }

        [Fact]
        public void SolvingFourDealsOnEachOfTheTwoLevelsWins()
        {
            Start("BoxSwaper");
            Do("wait 0.1");
            for (int round = 0; round < 8; round++)
            {
                Assert.Equal(round < 4, Find("level1").activeSelf);
                // A deal never starts with a box that adds up: no light is on.
                Assert.All(Tiles().Select(Box).Distinct(), b => Assert.Equal(0u, Index(b + "light")));
                List<string[]> swaps = Solve();
                Assert.NotEmpty(swaps);
                foreach (string[] s in swaps) Do("click " + s[0], "click " + s[1], "wait 1.6");
                Assert.Equal(round + 1, Count("Level solved!"));
                Do("wait 2.2");
            }
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }
    
        [Fact]
        public void PicksInOneBoxCancelAndAWrongSwapDoesNotWin()
        {
            Start("BoxSwaper");
            Do("wait 0.1");
            string[] inA = Tiles().Where(t => Box(t) == "A").ToArray(), inB = Tiles().Where(t => Box(t) == "B").ToArray();
            Do("click " + inA[0]);
            Assert.True(Lit(inA[0]));
            Do("click " + inA[1], "wait 1.6");
            Assert.False(Lit(inA[0]) || Lit(inA[1]));
            Do("click " + inA[0], "click " + inA[0], "wait 1.6");
            Assert.False(Lit(inA[0]));
            Assert.Equal("A", Box(inA[0]));
            int sumA = inA.Sum(Value), asked = Asked();
            string[] pair = inA.SelectMany(a => inB.Select(b => new[] { a, b }))
                .First(p => Value(p[0]) != Value(p[1]) && sumA - Value(p[0]) + Value(p[1]) != asked);
            Vector3 where0 = Find(pair[0]).transform.position, where1 = Find(pair[1]).transform.position;
            string other = inA.First(t => t != pair[0]);
            // A click while the tiles travel is not taken.
            Do("click " + pair[0], "click " + pair[1], "wait 0.5", "click " + other, "wait 1.1");
            Assert.False(Lit(other));
            Assert.Equal(new[] { "B", "A" }, pair.Select(Box));
            Assert.Equal(where1, Find(pair[0]).transform.position);
            Assert.Equal(where0, Find(pair[1]).transform.position);
            Assert.Equal(sumA - Value(pair[0]) + Value(pair[1]), (int)(Index("Asum0") * 10 + Index("Asum1")));
            Do("wait 2");
            Assert.Equal(0, Count("Level solved!"));
            Assert.Equal(0u, Index("Alight"));
            Assert.Equal(asked, Asked());
            NoErrors();
        }
    }
}
