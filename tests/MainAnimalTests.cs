/*
 * Plays both levels of MainAnimal: sorting six numbers into box1 or box2 by the parity of a digit,
 * then six times clicking the animal named by boxLvl2's index. It checks ok and bad-click counts,
 * lives, the level switch and the animals' alpha. SortSix plays the first level for both tests,
 * reading digit2#round, the round-th active object named digit2.
 */
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class MainAnimalTests
    {
        /// <summary>Sorts the six numbers by the parity of the second digit shown on the newest
        /// box; a wrong box first when asked, clicked twice.</summary>
        static void SortSix(bool wrongFirst)
        {
            Do("wait 1.1");
            for (int round = 1; round <= 6; round++)
            {
                // Even digits go to box2 and odd ones to box1: an index of 4 picks box2.
                string right = Index("digit2#" + round) % 2 == 0 ? "box2" : "box1";
                string wrong = right == "box1" ? "box2" : "box1";
                // Two clicks on the wrong box are expected to log one bad click and cost one life.
                if (wrongFirst && round == 1) Do("click " + wrong, "click " + wrong);
                // A right box is followed by 3.5 seconds for the next number.
                Do("click " + right, "wait 3.5");
            }
            // The extra second lets lvl2 take over before the animal rounds.
            Do("wait 1");
        }

        [Fact]
        public void SixSortedNumbersThenSixAnimalsWin()
        {
            Start("MainAnimal");
            // Input opens after the first second: a right box clicked before is not taken.
            Do("wait 0.1");
            Do("click " + (Index("digit2#1") % 2 == 0 ? "box2" : "box1"));
            Assert.Equal(0, Count("ok"));
            SortSix(false);
            Assert.False(Find("lvl1").activeSelf);
            Assert.True(Find("lvl2").activeSelf);
            for (int round = 0; round < 6; round++)
            {
                // The animal objects are named 0, 1 and 2, matching boxLvl2's index.
                string animal = Index("boxLvl2").ToString();
                Do("click " + animal, "wait 2.1");
                // A rightly clicked animal is left at half alpha.
                Assert.Equal(.5f, Get<_2dxFX_ColorRGB>(animal)._Alpha);
            }
            Assert.Equal(12, Count("ok"));
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }

        [Fact]
        public void AWrongBoxOrAnimalCostsOneLifeEachUntilTheGameIsLost()
        {
            Start("MainAnimal");
            SortSix(true);
            Assert.Equal(1, Count("bad click"));
            Assert.Equal(2, Get<EduUtils.GameUtil.LifeHUD>("lifeHUD").lifes);
            string right = Index("boxLvl2").ToString();
            // Builds the two animal names other than the right one, out of 0, 1 and 2.
            string[] wrong = right == "0" ? new[] { "1", "2" } : new[] { "0", right == "1" ? "2" : "1" };
            // The second bad click overall, carried over from the first level. Clicking the same
            // wrong animal twice adds only one.
            Do("click " + wrong[0], "click " + wrong[0]);
            Assert.Equal(2, Count("bad click"));
            Do("click " + wrong[1]);
            Assert.True(Logged("die(0): game lost"));
            // All six ok lines come from the first level.
            Assert.Equal(6, Count("ok"));
            NoErrors();
        }
    }
}
