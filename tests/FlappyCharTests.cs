/*
 * Checks FlappyChar's bird through its Rigidbody2D. It expects the bird to stay idle until it
 * receives Init, then move right while falling, and to be pushed up by clicks except on the close
 * button. Its tilt must stay within 45 degrees.
 */
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class FlappyCharTests
    {
        static Vector2 Velocity()
        {
            return Get<Rigidbody2D>("bird").velocity;
        }

        [Fact]
        public void AfterInitItFliesOnAndEachClickPushesItUp()
        {
            Start("FlappyChar");
            Do("wait 0.5", "click bird", "wait 0.5");
            // Before Init, a click neither moves the bird from (-6, 0, 0) nor gives it any
            // velocity.
            Assert.Equal(new Vector3(-6, 0, 0), Find("bird").transform.position);
            Assert.Equal(Vector2.zero, Velocity());
            Do("send bird Init", "wait 0.5");
            Assert.Equal(4f, Velocity().x);
            float before = Velocity().y;
            Assert.True(before < 0);
            Do("click bird");
            // A click must raise the vertical velocity by more than 5.
            Assert.True(Velocity().y > before + 5);
            Do("wait 1");
            // At 4 units a second for 1.5 seconds after Init, the bird goes from -6 past -1.5.
            Assert.True(Find("bird").transform.position.x > -1.5f);
            NoErrors();
        }

        [Fact]
        public void TheCloseButtonTakesTheClickWithoutAPushAndTheTiltStaysWithin45()
        {
            Start("FlappyChar");
            Do("send bird Init", "wait 0.5", "click closeBtn");
            // The close button takes the click with no push, so the bird is still falling faster
            // than 5.
            Assert.True(Velocity().y < -5);
            foreach (float tilt in new[] { 80f, -80f })
            {
                Find("bird").transform.eulerAngles = new Vector3(0, 0, tilt);
                Do("wait 0.02");
                // After one 0.02-second step, a tilt of 80 must read as a rotation of 45 and a
                // tilt of -80 as -45, to three decimal places.
                Assert.Equal(tilt / 80 * 45, Get<Rigidbody2D>("bird").rotation, 3);
            }
            NoErrors();
        }
    }
}
