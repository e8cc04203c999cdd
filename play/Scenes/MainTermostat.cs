/*
 * Builds the thermostat scene: plus, minus and OK buttons stacked at x 5, a ten-frame number, a
 * two-frame sign, two-digit first term, end term and tino number, the gray bar and the question
 * mark, then the effect, lives and clips.
 */
using EduUtils.Visual;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The thermostat: plus, minus and OK set the missing second term.</summary>
        public static void MainTermostat()
        {
            MainTermostat game = Add<MainTermostat>("SCRIPT");
            game.plusBtn = Obj("plusBtn", null, 5, 1);
            game.minusBtn = Obj("minusBtn", null, 5, -1);
            game.okBtn = Obj("okBtn", null, 5, -3);
            game.nr = Seq("nr", 10, null, 3, 0).gameObject;
            game.jelek = Seq("jelek", 2, null, -2, 2).gameObject;
            // Digit i of each two-digit number sits one unit right of digit i - 1, so index 0 is
            // the left digit.
            for (int i = 0; i < 2; i++)
            {
                game.firstTerm[i] = Seq("firstTerm" + i, 10, null, -4 + i, 2).gameObject;
                game.endTerm[i] = Seq("endTerm" + i, 10, null, 2 + i, 2).gameObject;
                game.tinoNr[i] = Seq("tinoNr" + i, 10, null, -6 + i, -3).gameObject;
            }
            game.grayBar = Obj("grayBar", null, -2.07f, -4);
            game.questionMark = Obj("questionMark", null, 0, 2);
            game.effect = Effect("effect");
            game.lifeHUD = Lives();
            game.bg = Clip("bg", 60);
            game.goodFX = Clip("goodFX");
            game.badFX = Clip("badFX");
        }
    }
}
