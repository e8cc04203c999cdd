/*
 * Moves the goat capra in the JumperPlayer scene by colliding it with the ground box and
 * platforms, pressing Space and sending addJumpForce. It then checks its Animator state, position
 * and end log lines. Jump performs the first jump, and later waits are timed so the goat is over
 * the next platform when the collision is fired.
 */
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    /// <summary>The goat: its scene is JumperLv1, whose ninth character is the lesson digit.</summary>
    public class JumperPlayerTests
    {
        static float X()
        {
            return Find("capra").transform.position.x;
        }

        /// <summary>Stands on the ground, then jumps: the jump animation's event pushes it up.</summary>
        static void Jump()
        {
            // One 0.02-second frame runs first. The collision with box puts the goat on the
            // ground, so Space can start the jump state.
            Do("wait 0.02", "collide capra box", "press Space");
            Assert.Equal("jump", Get<Animator>("capra").state);
            // The test sends addJumpForce itself.
            Do("send capra addJumpForce");
        }

        [Fact]
        public void JumpingFromPlatformToPlatformReachesTheLastAndWins()
        {
            Start("JumperPlayer");
            Jump();
            for (int i = 1; i <= 3; i++)
            {
                // About 1.04 seconds per jump, then landing on the next platform sets the down
                // state.
                Do("wait 1.04", "collide capra platform" + i);
                Assert.Equal("down", Get<Animator>("capra").state);
                if (i == 2)
                {
                    // On platform2 the goat's x must change over half a second.
                    float x = X();
                    Do("wait 0.5");
                    Assert.NotEqual(x, X());
                }
                // No jump after platform3: landing on it logs the good ending.
                if (i < 3) Do("press Space", "send capra addJumpForce");
            }
            Assert.True(Logged("End game good!"));
            Assert.True(Logged("die(1): game won"));
            Assert.False(Logged("die(0): game lost"));
            NoErrors();
        }

        [Fact]
        public void MissingThePlatformsOrLandingBackOnTheGroundLoses()
        {
            Start("JumperPlayer");
            Jump();
            // Still not lost at 2.4 s. By 2.8 s the goat has fallen below -12 and the game is
            // lost.
            Do("wait 2.4");
            Assert.False(Logged("die(0): game lost"));
            Do("wait 0.4");
            Assert.True(Find("capra").transform.position.y < -12);
            Assert.True(Logged("die(0): game lost"));
            // The scene is restarted within the same test for the second case.
            Start("JumperPlayer");
            Jump();
            // Landing back on box after a jump logs the bad ending.
            Do("wait 1.6", "collide capra box");
            Assert.True(Logged("End game bad!"));
            Assert.True(Logged("die(0): game lost"));
            NoErrors();
        }

        [Fact]
        public void TheCloseButtonLogsTheLessonInsteadOfJumpingAndABulletKills()
        {
            Start("JumperPlayer");
            Do("wait 0.02", "collide capra box", "click closeBtn");
            // The close button click logs the lesson line once and leaves the goat in down.
            Assert.Equal(1, Count("Telling capitol to jump to lesson:2"));
            Assert.Equal("down", Get<Animator>("capra").state);
            // With the mouse at (0, -4), clicking the goat itself starts a jump.
            Do("mouse 0 -4", "click capra");
            Assert.Equal("jump", Get<Animator>("capra").state);
            Start("JumperPlayer");
            // After 6.5 seconds a bullet clone is live. Its hitting box costs nothing, but hitting
            // capra loses the game.
            Do("wait 0.02", "collide capra box", "wait 6.5", "trigger bullet(Clone) box");
            Assert.False(Logged("die(0): game lost"));
            Do("trigger bullet(Clone) capra");
            Assert.True(Logged("die(0): game lost"));
            NoErrors();
        }
    }
}
