/*
 * Plays the MainNrVecin scene by computing each round's answer from the digit and animal sprites
 * on screen. Number builds two-digit values from digit frames. Answer uses it to find which animal
 * matches the newest baby, and which of the round's circles shows that animal's number plus one.
 * The win test answers all eight rounds. The loss test spends lives on wrong animals and wrong
 * circles.
 */
using System.Linq;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class MainNrVecinTests
    {
        static int Number(string digits1, string digits2, int nth)
        {
            // The tens frame times ten plus the units frame. For example, frames 4 and 7 give 47.
            return (int)(Index(digits1 + "#" + nth) * 10 + Index(digits2 + "#" + nth));
        }

        /// <summary>Round r (from 1): the animal with the newest baby's skin, and which of the
        /// round's four circles (the active ones #r..#r+3) shows its number plus one.</summary>
        static (string animal, string circle) Answer(int r)
        {
            uint skin = Index("animalsSmall(Clone)#" + r);
            // Single throws unless exactly one of anim0..anim7 shows the same frame as the baby.
            int a = Enumerable.Range(0, 8).Single(i => Index("anim" + i) == skin);
            // Animal a's number is read from the small digits at position 2a+1. For example, a = 2
            // reads the fifth pair, and one is added to get the wanted number.
            int next = Number("smallDigit1", "smallDigit2", 2 * a + 1) + 1;
            // Only the four circles starting at r are searched, and Single requires exactly one of
            // them to show the wanted number.
            int k = Enumerable.Range(r, 4).Single(i => Number("karikaDigit1", "karikaDigit2", i) == next);
            return ("anim" + a, "middleKarika(Clone)#" + k);
        }

        [Fact]
        public void EightBabiesMatchedWithTheirNextNumbersWin()
        {
            Start("MainNrVecin");
            Do("wait 0.1");
            for (int r = 1; r <= 8; r++)
            {
                var (animal, circle) = Answer(r);
                Do("click " + animal, "wait 0.6");
                // Clicking the right animal must move it onto the baby's position.
                Assert.Equal(Find(animal).transform.position, Find("animalsSmall(Clone)#" + r).transform.position);
                Do("click " + circle, "wait 1.6");
            }
            // Each of the eight rounds logs two "ok" lines, one for the animal and one for the
            // circle.
            Assert.Equal(16, Count("ok"));
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }

        [Fact]
        public void WrongAnimalsAndCirclesCostOneLifeEachUntilTheGameIsLost()
        {
            Start("MainNrVecin");
            Do("wait 0.1");
            var (animal, circle) = Answer(1);
            // The three circles of round one that are not the answer.
            string[] others = Enumerable.Range(1, 4).Select(i => "middleKarika(Clone)#" + i).Where(c => c != circle).ToArray();
            // Any animal other than the answer will do, so anim0 is used unless it is the answer.
            string wrongAnimal = animal == "anim0" ? "anim1" : "anim0";
            // Circles count only once the right animal is found; the same wrong pick costs once.
            Do("click " + circle, "click " + wrongAnimal, "click " + wrongAnimal);
            Assert.Equal(0, Count("ok"));
            Assert.Equal(1, Count("bad click"));
            // After the right animal, the same wrong circle clicked twice adds only one more "bad
            // click", and the next wrong circle ends the game.
            Do("click " + animal, "wait 0.6", "click " + others[0], "click " + others[0]);
            Assert.Equal(2, Count("bad click"));
            Do("click " + others[1]);
            Assert.True(Logged("die(0): game lost"));
            NoErrors();
        }
    }
}
