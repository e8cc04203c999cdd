/*
 * Plays the Eggs scene by firing collision triggers between tino, the shooter and egg clones,
 * pressing Space and sending animation messages. It then checks omelette counts, lives, Animator
 * states and the end log lines. Has and Tino read the live scene between steps, so each loop picks
 * its next commands from what is on screen now.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class EggsTests
    {
        static bool Has(string name)
        {
            // Only active objects count, so eggs that were switched off are not seen.
            return Engine.Objects.Any(g => g.name == name && g.activeInHierarchy);
        }

        static string Tino()
        {
            return Get<Animator>("tino").state;
        }

        [Fact]
        public void TenOmelettesOfCaughtGoodEggsWin()
        {
            Start("Eggs");
            Do("wait 0.1");
            // Up to 60 ticks of 2 seconds each, ending early on the win line.
            for (int tick = 0; tick < 60 && !Logged("die(1): game won"); tick++)
            {
                if (Has("eggGood(Clone)"))
                {
                    Do("trigger tino eggGood(Clone)");
                    // The test sends addOmlets itself, half a second after tino reaches the good
                    // state.
                    if (Tino() == "good") Do("wait 0.5", "send tino addOmlets");
                }
                // Space raises tino, the shooter takes the bad egg, and a second Space brings tino
                // back down.
                if (Has("eggBad(Clone)")) Do("press Space", "trigger shooter eggBad(Clone)", "press Space");
                Do("wait 2");
            }
            Assert.Equal(10, Count("omlett"));
            // omlet1 to omlet10 must all be shown after the tenth omelette.
            Assert.True(Enumerable.Range(1, 10).All(i => Find("omlet" + i).activeSelf));
            Assert.Equal(3, Get<EduUtils.GameUtil.LifeHUD>("lifeHUD").lifes);
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }

        [Fact]
        public void TinoUpLetsEggsPassAndBadEggsCaughtCostLives()
        {
            Start("Eggs");
            Do("wait 0.1", "press Space");
            Assert.Equal("up", Tino());
            // Exactly one of chicken0 to chicken3 must be in the move state, or Single throws.
            string chicken = Enumerable.Range(0, 4).Select(i => "chicken" + i).Single(c => Get<Animator>(c).state == "move");
            Do("send " + chicken + " stopIt");
            Assert.Equal("idle", Get<Animator>(chicken).state);
            // With tino up, the good egg hits both tino and the shooter but no omelette is logged.
            // The egg is still live at 0.5 s and gone by 1.1 s.
            Do("trigger tino eggGood(Clone)", "trigger shooter eggGood(Clone)", "wait 0.5");
            Assert.True(Has("eggGood(Clone)"));
            Assert.Equal(0, Count("omlett"));
            Do("wait 0.6");
            Assert.False(Has("eggGood(Clone)"));
            Do("press Space");
            Assert.Equal("down", Tino());
            for (int tick = 0; tick < 60 && !Logged("die(0): game lost"); tick++)
            {
                if (Has("eggBad(Clone)")) Do("trigger tino eggBad(Clone)");
                Do("wait 2");
            }
            Assert.Equal(2, Count("bad click"));
            Assert.Equal("bad", Tino());
            Assert.True(Logged("die(0): game lost"));
            // One line for each of the two Space presses.
            Assert.Equal(2, Count("key was pressed"));
            NoErrors();
        }
    }
}
