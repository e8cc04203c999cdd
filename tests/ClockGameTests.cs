/*
 * Plays ClockGame by reading the analog hands and clicking the one digital clock out of four whose
 * digits show the same time. It then checks the win, the lives lost and the DigitalClockFace text
 * formats. Angle and RightClock turn hand rotations and ObjectSequence indexes into the expected
 * answer. That answer is worked out again after each question.
 */
using System;
using System.Linq;
using EduUtils.GameUtil;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class ClockGameTests
    {
        static int Angle(string hand)
        {
            // Unity's z rotation runs counter-clockwise, so it is flipped into a clockwise dial
            // angle. A z of 270 gives 90, the three o'clock mark. A z of 0 gives 360, which % 360
            // folds back to 0.
            return (int)Math.Round(360 - Find(hand).transform.eulerAngles.z) % 360;
        }

        /// <summary>The digital clock that shows the analog hands' time (on the 12-hour dial).</summary>
        static int RightClock()
        {
            // Six degrees per minute: a hand at 90 degrees reads 15 minutes.
            int minutes = Angle("minuteHand") / 6 % 60;
            // The hour hand also moves half a degree per minute past the hour, so that share is
            // removed before dividing by 30 degrees per hour. At 97.5 degrees with 15 minutes,
            // (97.5 - 7.5) / 30 gives 3.
            int hours = (int)Math.Round((Angle("hourHand") - minutes * 0.5) / 30) % 12;
            // Hours are compared mod 12, so digits reading 15:15 match hands at 3:15. Single
            // throws when no clock or more than one clock matches, which fails the test.
            return Enumerable.Range(0, 4).Single(i =>
                (Index("digit" + i + "0") * 10 + Index("digit" + i + "1")) % 12 == hours
                && Index("digit" + i + "2") * 10 + Index("digit" + i + "3") == minutes);
        }

        [Fact]
        public void FiveRightClocksWin()
        {
            Start("ClockGame");
            for (int question = 0; question < 5; question++)
            {
                Do("wait 0.1");
                Assert.False(Logged("die(1): game won"));
                // The 1.1-second wait lets the answer effect finish, since clicks made while it
                // plays are held.
                Do("click digital" + RightClock(), "wait 1.1");
            }
            Assert.True(Logged("die(1): game won"));
            Assert.Equal(3, Get<LifeHUD>("lifeHUD").lifes);
            NoErrors();
        }

        [Fact]
        public void WrongClocksCostLivesStayLockedAndTheEffectHoldsClicks()
        {
            Start("ClockGame");
            Do("wait 0.1");
            int[] wrong = Enumerable.Range(0, 4).Where(i => i != RightClock()).ToArray();
            // Clicking wrong[0] twice and wrong[1] once leaves 1 life. Only two lives go, because
            // the repeated click on a locked wrong clock is not charged again.
            Do("click digital" + wrong[0], "click digital" + wrong[0], "click digital" + wrong[1]);
            Assert.Equal(1, Get<LifeHUD>("lifeHUD").lifes);
            // While the effect plays, a wrong clock costs nothing.
            Do("click digital" + RightClock(), "click digital" + wrong[2]);
            Assert.Equal(1, Get<LifeHUD>("lifeHUD").lifes);
            Do("wait 1.1");
            // RightClock is recomputed here, and any clock other than the right one is chosen.
            // This click ends the game.
            Do("click digital" + Enumerable.Range(0, 4).First(i => i != RightClock()));
            Assert.Equal(2, Count("bad click"));
            Assert.True(Logged("die(0): game lost"));
            NoErrors();
        }

        [Fact]
        public void TheAlternativeReadingShiftsByTwelveHours()
        {
            // A blank scene lets the component be built and checked on its own.
            Empty();
            DigitalClockFace clock = new GameObject("clock").AddComponent<DigitalClockFace>();
            clock.hours = 5;
            // The true argument shifts the reading by twelve hours: 5 shows as 17 and 17 as 5. The
            // call with no argument reads like false.
            Assert.Equal("05:00", clock.ToString(false));
            Assert.Equal("17:00", clock.ToString(true));
            clock.hours = 17;
            clock.minutes = 30;
            Assert.Equal("17:30", clock.ToString());
            Assert.Equal("05:30", clock.ToString(true));
        }
    }
}
