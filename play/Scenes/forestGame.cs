/*
 * Builds the forest scene: three twenty-frame answer buttons four units apart, twenty plants with
 * grown and wilted children, then the effect, lives and clips.
 */
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The forest: three popping buttons, one with the right number; the plants
        /// "0".."19" grow or wilt.</summary>
        public static void forestGame()
        {
            forestGame game = Add<forestGame>("SCRIPT");
            for (int i = 0; i < 3; i++) game.buttons[i] = Seq("button" + i, 20, null, -4 + 4 * i, -3).gameObject;
            for (int i = 0; i < 20; i++)
            {
                // Plant i stands at x -9 + i, so plants 0..19 span x -9 to 10.
                GameObject plant = Obj(i.ToString(), null, -9 + i, 1);
                Obj("grown", plant);
                Obj("wilted", plant);
                game.allPlants[i] = plant;
            }
            game.effect = Effect("effect");
            game.lifeHUD = Lives();
            game.bg = Clip("bg", 60);
            game.goodFX = Clip("goodFX");
            game.badFX = Clip("badFX");
        }
    }
}
