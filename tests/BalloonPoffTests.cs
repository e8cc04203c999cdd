/*
 * Plays the BalloonPoff scene. One test triggers thirty balloon clones on the five spines in turn
 * and checks the owl's animator states, the bar's scale and the win. The other clicks two spines,
 * checks that each reaches its own target point and returns, and counts the balloons left active.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class BalloonPoffTests
    {
        static string Owl()
        {
            return Get<Animator>("owl").state;
        }

        static int Balloons()
        {
            return Engine.Objects.Count(g => g.name == "balloons(Clone)" && g.activeInHierarchy);
        }

        [Fact]
        public void ThirtyBalloonsPoppedOnTheSpinesFillTheBarAndWin()
        {
            Start("BalloonPoff");
            for (int pop = 1; pop <= 30; pop++)
            {
                // Cycles the five spines: pop 7 triggers spine (2), and every fifth pop the one
                // named plain spine; names with a space are quoted.
                Do("wait 2", "trigger " + (pop % 5 == 0 ? "spine" : "\"spine (" + pop % 5 + ")\"") + " balloons(Clone)");
                if (pop == 10 || pop == 20)
                {
                    // On the 10th and 20th pop the owl plays bad1 or bad2, then alternates with
                    // idle about every half second.
                    string bad = pop == 10 ? "bad1" : "bad2";
                    Assert.Equal(bad, Owl());
                    Do("wait 0.55");
                    Assert.Equal("idle", Owl());
                    Do("wait 0.5");
                    Assert.Equal(bad, Owl());
                    Do("wait 0.5");
                    Assert.Equal("idle", Owl());
                }
                // Fifteen of the thirty pops leave the bar at half its full scale, checked to
                // three decimals.
                if (pop == 15) Assert.Equal(0.5f, Find("bar").transform.localScale.x, 3);
            }
            Do("wait 0.1");
            Assert.Equal(30, Count("is touching"));
            Assert.Equal(1f, Find("bar").transform.localScale.x, 3);
            Assert.Equal("bad3", Owl());
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }

        [Fact]
        public void SpinesFlyToTheirOwnTargetsAndBackWhileMissedBalloonsVanish()
        {
            Start("BalloonPoff");
            Vector3 start = Find("spine (2)").transform.position;
            Do("click \"spine (2)\"");
            Do("wait 0.44");
            Assert.True(Vector3.Distance(Find("targetPoint2").transform.position, Find("spine (2)").transform.position) < 0.1f);
            Do("wait 0.1");
            Assert.Equal(start, Find("spine (2)").transform.position);
            Do("click \"spine (4)\"");
            Do("wait 0.44");
            Assert.True(Vector3.Distance(Find("targetPoint4").transform.position, Find("spine (4)").transform.position) < 0.1f);
            Do("wait 14.5");
            Assert.Equal(7, Balloons());
            Do("wait 2");
            Assert.Equal(7, Balloons());
            float y = Find("balloons(Clone)").transform.position.y;
            // A remaining balloon sits at a whole-number height from 0 to 4.
            Assert.True(y % 1 == 0 && y >= 0 && y <= 4);
            Assert.Equal(0, Count("is touching"));
            Assert.Equal("idle", Owl());
            NoErrors();
        }
    }
}
