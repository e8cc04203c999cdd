/*
 * Builds the Umbrela sums scene: two-digit nr11 and nr22, one-digit nr12 and nr21, and two
 * two-frame signs. Each of four rows gets two result digits with up and down arrows, plus an
 * answer button. The white fade, effect, lives and clips are added last.
 */
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The sums: rows nr11 symb1 nr12, nr21 + nr22, nr11 symb3 nr21, nr12 + nr22,
        /// each with two result digits (total), their arrows and an answer button.</summary>
        public static void Umbrela()
        {
            Umbrela game = Add<Umbrela>("SCRIPT");
            for (int i = 0; i < 2; i++)
            {
                game.nr11[i] = Seq("nr11-" + i, 10, null, -6 + i, 3).gameObject;
                game.nr22[i] = Seq("nr22-" + i, 10, null, -4 + i, 1).gameObject;
            }
            game.symb1 = Seq("symb1", 2, null, -4, 3).gameObject;
            game.nr12 = Seq("nr12", 10, null, -3, 3).gameObject;
            game.nr21 = Seq("nr21", 10, null, -6, 1).gameObject;
            game.symb3 = Seq("symb3", 2, null, -5, -1).gameObject;
            GameObject[] buttons = new GameObject[4];
            for (int row = 0; row < 4; row++)
            {
                // The rows sit at y 3, 1, -1 and -3.
                float y = 3 - 2 * row;
                for (int d = 0; d < 2; d++)
                {
                    // The flat index runs two per row: row 2, digit 1 gives total5. Its arrows sit
                    // 0.7 above and below it.
                    int i = 2 * row + d;
                    game.total[i] = Seq("total" + i, 10, null, d, y).gameObject;
                    game.upArrow[i] = Obj("up" + i, null, d, y + 0.7f);
                    game.downArrow[i] = Obj("down" + i, null, d, y - 0.7f);
                }
                // Button names run "bifa rosie", then "bifa rosie (1)" to "bifa rosie (3)".
                buttons[row] = Obj(row == 0 ? "bifa rosie" : "bifa rosie (" + row + ")", null, 4, y);
            }
            // The buttons go to bifTotal1..bifTotal4 in row order, top first.
            game.bifTotal1 = buttons[0];
            game.bifTotal2 = buttons[1];
            game.bifTotal3 = buttons[2];
            game.bifTotal4 = buttons[3];
            game.white = WhiteFade("white");
            game.effect = Effect("effect");
            game.lifeHUD = Lives();
            game.bg = Clip("bg", 60);
            game.goodFX = Clip("goodFX");
            game.badFX = Clip("badFX");
        }
    }
}
