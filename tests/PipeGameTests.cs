/*
 * Plays the PipeGame scene, whose cells cycle through six pipe shapes on each click. Path lists
 * the shape each cell needs to join start to end. TurnTo clicks a cell until it shows that shape.
 * The win test lays the path and checks the filled sprites and the win. The other test checks the
 * click cycle and that a path broken at its last cell does not win.
 */
using EduUtils.Visual;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class PipeGameTests
    {
        /// <summary>Shapes of the scene: 0 left-right, 1 top-bottom, 3 top-right, 5 bottom-left.
        /// From the start at cell00's left edge down the first column and along the bottom row.</summary>
        static readonly (string cell, uint shape)[] Path = { ("cell00", 5), ("cell10", 1), ("cell20", 3), ("cell21", 0), ("cell22", 0) };

        static void TurnTo(string cell, uint shape)
        {
            // At most six clicks, since six clicks cycle back to where the cell began.
            for (int i = 0; i < 6 && Index(cell) != shape; i++) Do("click " + cell);
        }

        [Fact]
        public void JoiningStartToEndWins()
        {
            Start("PipeGame");
            Do("wait 0.1");
            foreach (var (cell, shape) in Path) TurnTo(cell, shape);
            Do("wait 0.1");
            PipeGame game = Get<PipeGame>("SCRIPT");
            // Each cell on the joined path must show the filled sprite of its shape.
            foreach (var (cell, shape) in Path)
                Assert.Same(game.fullSprites[shape], Get<ObjectSequence>(cell).CurrentChild.GetComponent<SpriteRenderer>().sprite);
            Assert.Equal("good_robo", Get<Animator>("face").state);
            // After the path is joined, a click leaves cell22 at shape 0.
            Do("click cell22");
            Assert.Equal(0u, Index("cell22"));
            Do("wait 2");
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }

        [Fact]
        public void ClicksCycleEveryShapeAndWrapAndABrokenPathDoesNotWin()
        {
            Start("PipeGame");
            Do("wait 0.1");
            uint first = Index("cell11");
            for (int i = 1; i <= 6; i++)
            {
                Do("click cell11");
                // For example, starting at 4, the cell shows 5, 0, 1, 2, 3 and then 4 again.
                Assert.Equal((first + i) % 6, Index("cell11"));
            }
            // The last cell turned first to a top-bottom pipe, so that the path never closes.
            TurnTo("cell22", 1);
            foreach (var (cell, shape) in Path) if (cell != "cell22") TurnTo(cell, shape);
            Do("wait 2.1");
            PipeGame game = Get<PipeGame>("SCRIPT");
            // cell22 stays an empty pipe, while cell21 next to it is shown filled.
            Assert.Same(game.emptySprites[1], Get<ObjectSequence>("cell22").CurrentChild.GetComponent<SpriteRenderer>().sprite);
            Assert.Same(game.fullSprites[0], Get<ObjectSequence>("cell21").CurrentChild.GetComponent<SpriteRenderer>().sprite);
            Assert.False(game.gameEnded);
            // Checks the exact win line directly in Engine.Output.
            Assert.DoesNotContain("die(1): game won", Engine.Output);
            NoErrors();
        }
    }
}
