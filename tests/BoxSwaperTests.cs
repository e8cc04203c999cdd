/*
 * Plays the BoxSwaper scene, where numbered tiles are children of lettered boxes, and reuses
 * BoxSwapTests.FewestSwaps. One test solves eight deals over two levels and expects a win. The
 * other checks that picks in one box cancel, that clicks during a move are ignored, and that a
 * swap missing the asked number leaves Alight at index 0.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Game;
using static Tests.BoxSwapTests;

namespace Tests
{
    public class BoxSwaperTests
    {
        static string[] Tiles()
        {
            // Level 1 holds boxes A and B and the next level holds C, D and E, each box with four
            // tiles: A0 to A3, B0 to B3 and so on.
            string boxes = Find("level1").activeSelf ? "AB" : "CDE";
            return boxes.SelectMany(b => Enumerable.Range(0, 4).Select(i => b.ToString() + i)).ToArray();
        }

        /// <summary>The box a tile stands in now: its parent.</summary>
        static string Box(string tile)
        {
            return Find(tile).transform.parent.name;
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
            string[] boxes = tiles.Select(Box).Distinct().ToArray();
            // Boxes are numbered from 0 in order of first appearance, giving the group numbers
            // FewestSwaps works with.
            int[] box = tiles.Select(t => System.Array.IndexOf(boxes, Box(t))).ToArray();
            // Searches up to five swaps, against three for BoxSwap.
            return FewestSwaps(tiles, box, tiles.Select(Value).ToArray(), Asked(), 5);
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
            // Read on level 1, where A and B are the only boxes.
            string[] inA = Tiles().Where(t => Box(t) == "A").ToArray(), inB = Tiles().Where(t => Box(t) == "B").ToArray();
            Do("click " + inA[0]);
            Assert.True(Lit(inA[0]));
            Do("click " + inA[1], "wait 1.6");
            Assert.False(Lit(inA[0]) || Lit(inA[1]));
            // Clicking the same tile twice also cancels the pick.
            Do("click " + inA[0], "click " + inA[0], "wait 1.6");
            Assert.False(Lit(inA[0]));
            Assert.Equal("A", Box(inA[0]));
            int sumA = inA.Sum(Value), asked = Asked();
            // Needs two tiles of different values, since equal ones would change no sum, and a
            // swap that leaves A off the asked number.
            string[] pair = inA.SelectMany(a => inB.Select(b => new[] { a, b }))
                .First(p => Value(p[0]) != Value(p[1]) && sumA - Value(p[0]) + Value(p[1]) != asked);
            Vector3 where0 = Find(pair[0]).transform.position, where1 = Find(pair[1]).transform.position;
            string other = inA.First(t => t != pair[0]);
            // A click while the tiles travel is not taken.
            Do("click " + pair[0], "click " + pair[1], "wait 0.5", "click " + other, "wait 1.1");
            Assert.False(Lit(other));
            Assert.Equal(new[] { "B", "A" }, pair.Select(Box));
            // The two tiles trade exact positions as well as boxes.
            Assert.Equal(where1, Find(pair[0]).transform.position);
            Assert.Equal(where0, Find(pair[1]).transform.position);
            // A's new sum, shown as two digits.
            Assert.Equal(sumA - Value(pair[0]) + Value(pair[1]), (int)(Index("Asum0") * 10 + Index("Asum1")));
            Do("wait 2");
            Assert.Equal(0, Count("Level solved!"));
            Assert.Equal(0u, Index("Alight"));
            Assert.Equal(asked, Asked());
            NoErrors();
        }
    }
}
