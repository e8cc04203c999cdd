using EduUtils.Visual;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>Read the clock: four digital clocks "digital0".."digital3" (digits "digitIK",
        /// K 0..3 for hh:mm), one shows the time of the analog clock's hands (hourTip at radius 2,
        /// minuteTip at radius 3 around the origin).</summary>
        public static void ClockGame()
        {
            ClockGame game = Add<ClockGame>("SCRIPT");
            game.digitalClocks = new DigitalClockFace[4];
            for (int i = 0; i < 4; i++)
            {
                DigitalClockFace clock = Add<DigitalClockFace>("digital" + i, null, -6 + 4 * i, -3);
                clock.digits = new ObjectSequence[4];
                for (int k = 0; k < 4; k++) clock.digits[k] = Seq("digit" + i + k, 10, clock.gameObject, -1.5f + k, 0);
                game.digitalClocks[i] = clock;
            }
            ClockFace analog = Add<ClockFace>("analogClock");
            analog.hourHand = Obj("hourHand", analog.gameObject);
            analog.minuteHand = Obj("minuteHand", analog.gameObject);
            // The hands' tips, so that `show hourTip` / `show minuteTip` tell where they point.
            Obj("hourTip", analog.hourHand, 0, 2);
            Obj("minuteTip", analog.minuteHand, 0, 3);
            game.analogClock = analog;
            game.goodEffect = Effect("goodEffect").GetComponent<ParticleSystemCleaner>();
            MainCamera();
            game.lifeHUD = Lives();
            game.bg = Clip("bg", 60);
            game.goodFX = Clip("goodFX");
            game.badFX = Clip("badFX");
        }
    }
}
