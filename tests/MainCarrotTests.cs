/*
 * Plays the MainCarrot scene through scripted commands and checks its outcome. Bomb and Worm
 * search Engine.Objects again on each call, because worms and bombs are spawned and removed while
 * the scene runs. One test keeps bombing the shown worm until the win is logged. The other checks
 * that the radar shows and hides worm sprites, and that worms left alone end in a loss.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class MainCarrotTests
    {
        static string Bomb()
        {
            // First throws when no active object carries a Bomb component. The returned name is
            // put back into "click" commands.
            return Engine.Objects.First(g => g.activeInHierarchy && g.GetComponent<Bomb>() != null).name;
        }

        /// <summary>The shown child of the oldest live worm, or null.</summary>
        static GameObject Worm()
        {
            // FirstOrDefault takes the first active match in Engine.Objects order. CurrentChild is
            // read only when such a worm exists.
            GameObject worm = Engine.Objects.FirstOrDefault(g => g.name == "worms(Clone)" && g.activeInHierarchy);
            return worm == null ? null : worm.GetComponent<EduUtils.Visual.ObjectSequence>().CurrentChild;
        }

        [Fact]
        public void BombingTheWormsUntilTheTwentyFirstWins()
        {
            Start("MainCarrot");
            Do("wait 0.1");
            // Time.time < 100 ends the loop even if the win is never logged, so the assertions
            // below then fail instead of the test hanging.
            while (!Logged("die(1): game won") && Time.time < 100)
            {
                GameObject worm = Worm();
                // No worm is shown yet, so the loop waits and looks again.
                if (worm == null) { Do("wait 0.5"); continue; }
                string bomb = Bomb();
                Vector3 at = worm.transform.position;
                // Clicks the bomb, moves the mouse onto the worm, clicks again and waits for the
                // drop. Invariant formatting keeps '.' as the decimal mark whatever the culture.
                Do("click " + bomb, System.FormattableString.Invariant($"mouse {at.x} {at.y}"), "wait 0.1", "click " + bomb, "wait 2.5");
                Do("stay " + worm.name + " Plasma(Clone)", "wait 0.1");
            }
            // All three lives are left, so no bomb cost a life on the way to the win.
            Assert.Equal(3, Get<EduUtils.GameUtil.LifeHUD>("lifeHUD").lifes);
            // Worms still present plus logged "destroyed" lines must add up to 21.
            Assert.Equal(21, Engine.Objects.Count(g => g.name == "worms(Clone)") + Count("destroyed"));
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }

        [Fact]
        public void WormsShowUnderTheRadarAndThreeReachingTheCarrotLose()
        {
            Start("MainCarrot");
            Do("wait 0.1");
            // The renderer is taken once and then asserted across the radar stay and exit.
            SpriteRenderer sprite = Worm().GetComponent<SpriteRenderer>();
            Assert.False(sprite.enabled);
            Do("stay " + Worm().name + " radar");
            Assert.True(sprite.enabled);
            Do("exit " + Worm().name + " radar");
            Assert.False(sprite.enabled);
            float angle = Find("radar").transform.eulerAngles.z;
            // The first "bad click" must come between 29.8 and 30 seconds. The second, and the
            // loss, must come within the next 14 seconds.
            Do("wait 29.8");
            Assert.NotEqual(angle, Find("radar").transform.eulerAngles.z);
            Assert.Equal(0, Count("bad click"));
            Do("wait 0.2");
            Assert.Equal(1, Count("bad click"));
            Do("wait 14");
            Assert.True(Logged("die(0): game lost"));
            Assert.Equal(2, Count("bad click"));
            Assert.DoesNotContain(Engine.Objects, g => g.name == "worms(Clone)");
            NoErrors();
        }
    }
}
