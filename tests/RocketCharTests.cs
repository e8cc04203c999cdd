/*
 * Plays the RocketChar scene, moving the rocket with the arrow keys and A and D, and sending it
 * addJump. X reads the rocket's horizontal position. The tests check the steps, the bounds, the
 * jump speed, and that trigger and collision hits are logged.
 */
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    /// <summary>The rocket moves half a unit a step between -1.2 and 1.2.</summary>
    public class RocketCharTests
    {
        static float X()
        {
            return Find("rocket").transform.position.x;
        }

        [Fact]
        public void KeysMoveItAddJumpLiftsItAndItsHitsReachTheCaller()
        {
            Start("RocketChar");
            // The leftArrow object starts inactive.
            Assert.False(Find("leftArrow").activeSelf);
            Do("press D");
            // For example, D moves 0 to 0.5, then LeftArrow and A each take half a unit, reaching
            // -0.5.
            Assert.Equal(0.5f, X(), 3);
            Do("press LeftArrow", "press A");
            Assert.Equal(-0.5f, X(), 3);
            Do("wait 0.5", "send rocket addJump");
            // After half a second, addJump sets the upward speed to 10.
            Assert.Equal(10f, Get<Rigidbody2D>("rocket").velocity.y, 3);
            Do("trigger rocket star", "collide rocket rock");
            Assert.True(Logged("RocketCharTriggered star"));
            Assert.True(Logged("RocketCharHit rock"));
            NoErrors();
        }

        [Fact]
        public void AStepPastTheBoundsIsNotTakenAndAddJumpTopsUpToItsMaximum()
        {
            Start("RocketChar");
            Do("press RightArrow", "press D", "press D", "press D");
            // Starting from 0, the steps go 0.5 and 1.0. The third D would reach 1.5, past 1.2, so
            // it is refused.
            Assert.Equal(1f, X(), 3);
            for (int i = 0; i < 5; i++) Do("press A");
            // From 1 the steps go 0.5, 0, -0.5 and -1, and the fifth press is refused.
            Assert.Equal(-1f, X(), 3);
            Do("send rocket addJump", "send rocket addJump");
            // Two addJumps in a row, or one more after waiting, still leave the speed at 10.
            Assert.Equal(10f, Get<Rigidbody2D>("rocket").velocity.y, 3);
            Do("wait 0.5", "send rocket addJump");
            Assert.Equal(10f, Get<Rigidbody2D>("rocket").velocity.y, 3);
            NoErrors();
        }
    }
}
