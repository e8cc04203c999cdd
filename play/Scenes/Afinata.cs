/*
 * Builds the plant scene around one SCRIPT object holding the game component: nine sentences in a
 * sequence at the top, six buttons in a row at y = -4, six outlined plant parts stacked at x = 0,
 * and the lives, effect and sound helpers.
 */
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The plant: a sentence (and its voice) names a part; the buttons "0".."5" stand
        /// for the parts.</summary>
        public static void Afinata()
        {
            Afinata game = Add<Afinata>("SCRIPT");
            game.sentences = Seq("sentences", 9, null, 0, 4).gameObject;
            for (int i = 0; i < 6; i++)
            {
                game.buttons[i] = Obj(i.ToString(), null, -5 + 2 * i, -4);
                game.plantParts[i] = Add<_2dxFX_Outline>("plantPart" + i, null, 0, -2 + i).gameObject;
            }
            game.reloadSound = Obj("reloadSound", null, 7, 4);
            game.animator = Add<Animator>("tino", null, -7, -2);
            game.effectPrefab = Effect("leaf");
            // Clip i lasts 2 + 0.1·i seconds, from 2.0 s up to 2.8 s.
            for (int i = 0; i < 9; i++) game.hangok[i] = Clip("hang" + i, 2 + 0.1f * i);
            game.lifeHUD = Lives();
            game.bg = Clip("bg", 60);
            game.goodFX = Clip("goodFX");
            game.badFX = Clip("badFX");
        }
    }
}
