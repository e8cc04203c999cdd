/*
 * Plays the SudokuReload scene, a 3x3 board whose rows and columns must all add up to one target.
 * Cell reaches a cell's value sequence. Solve reads the givens, takes the target from a complete
 * line, and searches values for the empty cells. Fill clicks each cell and then its value button.
 * The tests solve three boards, and lose by entering one wrong value each time.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class SudokuReloadTests
    {
        /// <summary>The value sequence of the live board's cell; an inactive one is empty.</summary>
        static ObjectSequence Cell(int i)
        {
            // The name is "cell" plus row plus column. For example, i = 5 gives "cell12", and its
            // first child holds the sequence.
            return Find("cell" + i / 3 + i % 3).transform.GetChild(0).GetComponent<ObjectSequence>();
        }

        /// <summary>Reads the givens, takes the target from the full given line and fills the empty
        /// cells so that every row and column makes it.</summary>
        static Dictionary<int, int> Solve()
        {
            int[] v = new int[9];
            List<int> empty = new List<int>();
            for (int i = 0; i < 9; i++)
                if (Cell(i).gameObject.activeSelf) v[i] = (int)Cell(i).CurrentChildIndex;
                else empty.Add(i);
            int[][] lines = { new[] { 0, 1, 2 }, new[] { 3, 4, 5 }, new[] { 6, 7, 8 }, new[] { 0, 3, 6 }, new[] { 1, 4, 7 }, new[] { 2, 5, 8 } };
            // The target is the sum of the first line with no empty cell. First throws if every
            // line has one.
            int target = lines.First(l => l.All(i => !empty.Contains(i))).Sum(i => v[i]);
            // code is read as base-9 digits, one per empty cell, each digit plus one giving a
            // value 1..9. For example, with two empties, code 10 gives 2 and 2. The first
            // assignment that makes all six lines sum to the target is returned.
            for (int code = 0; ; code++)
            {
                for (int k = 0, c = code; k < empty.Count; k++, c /= 9) v[empty[k]] = c % 9 + 1;
                if (lines.All(l => l.Sum(i => v[i]) == target)) return empty.ToDictionary(i => i, i => v[i]);
            }
        }

        static void Fill(Dictionary<int, int> values)
        {
            foreach (var cell in values) Do("click cell" + cell.Key / 3 + cell.Key % 3, "click button" + cell.Value);
        }

        [Fact]
        public void ThreeSolvedBoardsWin()
        {
            Start("SudokuReload");
            for (int board = 0; board < 3; board++)
            {
                Do("wait 0.1");
                Fill(Solve());
                Assert.Equal("robo_happy", Get<Animator>("face").state);
                Do("wait 2.1");
            }
            // "Target is: " is logged once per board.
            Assert.Equal(3, Engine.Output.Count(l => l.StartsWith("Target is: ")));
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }

        [Fact]
        public void WrongBoardsTintTheirCellsCostLivesAndClearThemUntilLost()
        {
            Start("SudokuReload");
            Do("wait 0.1");
            Dictionary<int, int> solution = Solve();
            // The wrong cell is the first empty one, and the given is the first cell not in the
            // solution.
            int wrong = solution.Keys.First(), given = Enumerable.Range(0, 9).First(i => !solution.ContainsKey(i));
            // A given cell cannot be chosen, and a partial board is not checked.
            Do("click cell" + given / 3 + given % 3, "click button1");
            // The given stays put, so the number of empty cells is unchanged.
            Assert.Equal(solution.Count, Enumerable.Range(0, 9).Count(i => !Cell(i).gameObject.activeSelf));
            // value % 9 + 1 always differs and stays in 1..9. For example, 9 becomes 1 and 4
            // becomes 5.
            Fill(solution.ToDictionary(c => c.Key, c => c.Key == wrong ? c.Value % 9 + 1 : c.Value));
            Assert.Equal("robo_sad", Get<Animator>("face").state);
            // The wrong cell is tinted with red -0.2, while the given gets no tint component.
            Assert.Equal(-0.2f, Find("cell" + wrong / 3 + wrong % 3).GetComponent<_2dxFX_ColorRGB>()._ColorR);
            Assert.Null(Find("cell" + given / 3 + given % 3).GetComponent<_2dxFX_ColorRGB>());
            Do("wait 2.1");
            // Two seconds later a life is gone, the wrong cell is emptied and the given is kept.
            Assert.Equal(2, Get<EduUtils.GameUtil.LifeHUD>("lifeHUD").lifes);
            Assert.False(Cell(wrong).gameObject.activeSelf);
            Assert.True(Cell(given).gameObject.activeSelf);
            for (int life = 0; life < 2; life++)
            {
                // Only the cells now empty are filled, again with the one wrong value.
                Fill(solution.Where(c => !Cell(c.Key).gameObject.activeSelf).ToDictionary(c => c.Key, c => c.Key == wrong ? c.Value % 9 + 1 : c.Value));
                Do("wait 2.1");
            }
            Assert.Equal(2, Count("bad click"));
            Assert.True(Logged("end game bad!"));
            Assert.True(Logged("die(0): game lost"));
            NoErrors();
        }
    }
}
