/*
 * Plays the MainWoodLifter scene, where clicking the wood adds balloons and the cloud reaching the
 * bubble ends a level. Baloons reads the script's balloon counter. One test finishes both levels.
 * The other checks the balloon cap, popping, what the bubble trigger accepts, and the reset button
 * and the R key.
 */
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class MainWoodLifterTests
    {
        static int Baloons()
        {
            return Get<MainWoodLifter>("SCRIPT").countTheBaloons;
        }

        [Fact]
        public void TheCloudReachingTheBubbleInEachLevelWins()
        {
            Start("MainWoodLifter");
            for (int level = 0; level < 2; level++)
            {
                // After one balloon the cloud is made to trigger the bubble. The level's end is
                // then checked on the animator, the wood's body and the cloud's collider.
                Do("wait 0.1", "click wood", "wait 0.1", "trigger bubble cloud");
                Assert.Equal("nor_fulgera", Get<Animator>("cloud").state);
                Assert.True(Get<Rigidbody2D>("wood").isKinematic);
                Assert.False(Get<PolygonCollider2D>("cloud").enabled);
                // The tween event finishes the level, and the counter starts again at 0.
                Do("send cloud raiseTweenEventGameObject", "wait 0.1");
                Assert.Equal(0, Baloons());
            }
            Assert.True(Logged("End game good!"));
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }

        [Fact]
        public void TwentyBaloonsAtMostPoppingFreesOneAndResetStartsTheLevelAgain()
        {
            Start("MainWoodLifter");
            Do("wait 0.1");
            // 21 clicks against a cap of 20.
            for (int i = 0; i < 21; i++) Do("click wood");
            Do("wait 0.1");
            Assert.Equal(20, Baloons());
            // Popping a balloon lowers the count and shows a pop effect, and another click adds
            // one back.
            Do("click baloon(Clone)", "wait 0.1");
            Assert.Equal(19, Baloons());
            Assert.True(Find("pop(Clone)").activeInHierarchy);
            Do("click wood");
            Assert.Equal(20, Baloons());
            // Only the cloud counts in the bubble.
            Do("trigger bubble wood");
            // The wood in the bubble leaves the cloud animator's state empty.
            Assert.Equal("", Get<Animator>("cloud").state);
            Do("click resetBtn", "wait 0.1");
            Assert.Equal(0, Baloons());
            Assert.Throws<System.ArgumentException>(() => Find("baloon(Clone)"));
            // Pressing R after adding a balloon also clears the count.
            Do("click wood", "press R", "wait 0.1");
            Assert.Equal(0, Baloons());
            Do("trigger bubble cloud", "send cloud raiseTweenEventGameObject", "wait 0.1");
            // Finishing one level moves the index to 1 without logging a win.
            Assert.Equal(1, Get<MainWoodLifter>("SCRIPT").currentLevelIndex);
            Assert.False(Logged("die(1): game won"));
            NoErrors();
        }
    }
}
