/*
 * Plays the TreeSnake scene, where each plant eaten turns into a tree and the snake grows. Go
 * steers the head greedily toward a target cell. It infers the current heading from the head's
 * rotation and scale, asks Free for open neighbours, and polls Cell until the head moves or Over
 * reports a crash or the end. The tests eat ten plants to a win, check that two item kinds
 * alternate, and crash into a wall and into a tree.
 */
using System;
using System.Linq;
using EduUtils.Games.Snake;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    /// <summary>Cells are named "ROW_COL"; W and S move a row up and down, A and D a column.</summary>
    public class TreeSnakeTests
    {
        /// <summary>
        /// Keys and Steps share their index: W is row -1, S row +1, A column -1, D column +1.
        /// </summary>
        static readonly string[] Keys = { "W", "S", "A", "D" };
        static readonly int[,] Steps = { { -1, 0 }, { 1, 0 }, { 0, -1 }, { 0, 1 } };

        static int[] Cell(string name)
        {
            // A parent named "3_6" gives {3, 6}.
            return Find(name).transform.parent.name.Split('_').Select(int.Parse).ToArray();
        }

        static string Item()
        {
            // The first active SnakeBlock marked eatable.
            return Engine.Objects.First(g => g.activeInHierarchy && g.GetComponent<SnakeBlock>() != null && g.GetComponent<SnakeBlock>().eatable).name;
        }

        static bool Over()
        {
            return Logged("hit") || Logged("end game good");
        }

        static bool Free(int r, int c, int[] target)
        {
            GameObject cell = Engine.Objects.FirstOrDefault(g => g.name == r + "_" + c);
            // A cell off the board does not exist, so walls count as blocked. Occupied cells are
            // open only when they are the target.
            return cell != null && (cell.transform.childCount == 0 || (r == target[0] && c == target[1]));
        }

        /// <summary>Steps the head, one cell a move, greedily to the target cell (no turning
        /// back, free cells only) until it gets there or crashes.</summary>
        static void Go(int[] target)
        {
            Transform t = Find("head").transform;
            // A rotation of 270 means the head came up from the row below, and 90 means it came
            // down from the row above. Otherwise it moves sideways, and localScale.x's sign places
            // the cell it came from.
            int turn = (int)Math.Round(t.eulerAngles.z) % 360;
            int[] head = Cell("head"), from = turn == 270 ? new[] { head[0] + 1, head[1] } : turn == 90 ? new[] { head[0] - 1, head[1] } : new[] { head[0], head[1] + (int)t.localScale.x };
            int moves = 0;
            // Capped at 60 moves, so a route that never arrives still ends.
            while ((head[0] != target[0] || head[1] != target[1]) && moves++ < 60)
            {
                // dir is the last step taken.
                int[] dir = { head[0] - from[0], head[1] - from[1] };
                int best = -1, bestDist = int.MaxValue;
                for (int k = 0; k < 4; k++)
                {
                    int r = head[0] + Steps[k, 0], c = head[1] + Steps[k, 1];
                    int dist = Math.Abs(r - target[0]) + Math.Abs(c - target[1]);
                    // Skips reversing, blocked cells, and any cell not strictly nearer than the
                    // best so far. Ties keep the earlier of W, S, A and D.
                    if ((Steps[k, 0] == -dir[0] && Steps[k, 1] == -dir[1]) || !Free(r, c, target) || dist >= bestDist) continue;
                    best = k;
                    bestDist = dist;
                }
                // A key is pressed only to turn. Going straight, or with no open neighbour, the
                // snake keeps moving on its own.
                if (best >= 0 && (Steps[best, 0] != dir[0] || Steps[best, 1] != dir[1])) Do("press " + Keys[best]);
                // Waits up to six tenths of a second for the head to reach a new cell.
                for (int i = 0; i < 6 && Cell("head").SequenceEqual(head) && !Over(); i++) Do("wait 0.1");
                from = head;
                head = Cell("head");
                if (Over()) break;
            }
        }

        [Fact]
        public void EatingTenPlantsTenTreesAndWins()
        {
            Start("TreeSnake");
            Do("wait 0.1");
            for (int i = 0; i < 10; i++)
            {
                int[] item = Cell(Item());
                Go(item);
                Do("wait 0.04");
                Assert.False(Logged("hit"));
            }
            // Ten trees and eleven body pieces at the win.
            Assert.Equal(10, Engine.Objects.Count(g => g.name == "tree(Clone)"));
            Assert.Equal(11, Engine.Objects.Count(g => g.name == "body(Clone)"));
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }

        [Fact]
        public void TwoKindsOfItemsTakeTurns()
        {
            Start("TreeSnake");
            TreeSnake game = Get<TreeSnake>("SCRIPT");
            // A second kind of item, twice the size: the kinds come in turn.
            SnakeBlock big = UnityEngine.Object.Instantiate(game.blocksToGenerate[0]);
            big.gameObject.SetActive(false);
            big.transform.localScale = new Vector3(2, 2, 1);
            game.blocksToGenerate.Add(big);
            Do("wait 0.1");
            float first = Find(Item()).transform.localScale.x;
            Go(Cell(Item()));
            Do("wait 0.04");
            // With scales 1 and 2, 3 - first is the other kind. For example, a first item of 1
            // means the next is 2.
            Assert.Equal(3 - first, Find(Item()).transform.localScale.x);
            NoErrors();
        }

        [Fact]
        public void AWallOrATreeCostsALifeAndStartsTheBoardAgain()
        {
            Start("TreeSnake");
            // Left alone, the snake hits a wall within 3.6 seconds.
            Do("wait 3.6");
            Assert.True(Logged("hit"));
            Assert.True(Find("poof(Clone)").activeInHierarchy);
            Do("wait 1.1");
            Assert.Equal(2, Get<EduUtils.GameUtil.LifeHUD>("lifeHUD").lifes);
            // The restart puts the head at 3_6 with two body pieces.
            Assert.Equal(new[] { 3, 6 }, Cell("head"));
            Assert.Equal(2, Engine.Objects.Count(g => g.name == "body(Clone)"));
            Do("press UpArrow", "wait 0.5");
            Assert.Equal(new[] { 2, 6 }, Cell("head"));
            // Output is cleared so that the next "hit" belongs to the tree crash.
            Engine.Output.Clear();
            int[] tree = Cell(Item());
            Go(tree);
            Go(Cell(Item()));
            // The first plant has become a tree, so driving back to its cell is a crash.
            Go(tree);
            Assert.Equal(1, Find(tree[0] + "_" + tree[1]).transform.childCount);
            Assert.True(Logged("hit"));
            Do("wait 1.1");
            Assert.Equal(1, Get<EduUtils.GameUtil.LifeHUD>("lifeHUD").lifes);
            // Losing a life clears the trees.
            Assert.Equal(0, Engine.Objects.Count(g => g.name == "tree(Clone)"));
            // One more unsteered crash takes the last life.
            Do("wait 3.6", "wait 1.1");
            Assert.True(Logged("die(0): game lost"));
            NoErrors();
        }
    }
}
