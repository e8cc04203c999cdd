/*
 * Plays the forestGame scene, where three buttons show numbers and only the one at most 10 is
 * right. Button picks a right or a wrong button by its shown frame. The win test clicks the right
 * number for seven rounds. The other test checks that early clicks are ignored and that wrong
 * picks wilt and cost lives.
 */
using System.Linq;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class forestGameTests
    {
        /// <summary>The right number is 0..10, the wrong ones 11..19.</summary>
        static string Button(bool right)
        {
            // First throws when no button fits.
            return new[] { "button0", "button1", "button2" }.First(b => (Index(b) <= 10) == right);
        }

        [Fact]
        public void SevenRightNumbersGrowSevenPlantsAndWin()
        {
            Start("forestGame");
            for (int round = 0; round < 7; round++)
            {
                Do("wait 1.3");
                string button = Button(true);
                int number = (int)Index(button);
                Do("click " + button, "wait 0.5");
                // The right number reveals the object named after it. For example, clicking 7
                // shows "7".
                Assert.True(Find(number.ToString()).activeSelf);
                Do("wait 0.6");
            }
            Assert.Equal(7, Count("ok"));
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }

        [Fact]
        public void ClicksCountOnlyAfterTheButtonsPopAndWrongOnesWiltAndCostLives()
        {
            Start("forestGame");
            Do("wait 0.5");
            // At half a second the buttons have not popped yet, so this click is not judged.
            Do("click " + Button(false));
            Assert.Equal(0, Count("nem ok"));
            Do("wait 0.8");
            // The wrong buttons are collected once, before any of them is clicked.
            foreach (string wrong in new[] { "button0", "button1", "button2" }.Where(b => Index(b) > 10).ToArray())
            {
                Do("click " + wrong, "wait 1.1");
                // Child 1 of the wrong number's object is shown.
                Assert.True(Find(Index(wrong).ToString()).transform.GetChild(1).gameObject.activeSelf);
                Do("wait 1");
            }
            Do("click " + Button(true), "wait 1.1", "wait 1.3");
            // After a right round, the next wrong pick is the third and loses the game.
            Do("click " + Button(false), "wait 1.1");
            Assert.Equal(3, Count("nem ok"));
            Assert.True(Logged("die(0): game lost"));
            NoErrors();
        }
    }
}
