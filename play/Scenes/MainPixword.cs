/*
 * Builds six inactive levels for MainPixword, each with an animal picture, a selector, a win
 * frame, word anchors and letter slots. For each level it reads the private field
 * letterFramesL1..letterFramesL6 by reflection to learn how many letters each word has. Then it
 * adds the shared letter tiles, the effects and the clips.
 */
using System.Reflection;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>Spell the word: six levels "level1".."level6", each with its words "0", "1"...
        /// on the left, a slot for every letter ("100", "101"... as level, word, letter; counted
        /// from the game's frame tables), the word's animal picture and selector; tiles below.</summary>
        public static void MainPixword()
        {
            MainPixword game = Add<MainPixword>("SCRIPT");
            // The words table holds the script's own arrays, so writing words[l][w] fills
            // game.lvl1Words..lvl6Words directly. Their lengths set each level's word count.
            GameObject[][] words = { game.lvl1Words, game.lvl2Words, game.lvl3Words, game.lvl4Words, game.lvl5Words, game.lvl6Words };
            for (int l = 0; l < 6; l++)
            {
                // frames[w].Length is the number of letter slots word w gets; the field name is
                // built from l + 1.
                int[][] frames = (int[][])typeof(MainPixword).GetField("letterFramesL" + (l + 1), BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
                GameObject level = Obj("level" + (l + 1));
                level.SetActive(false);
                game.levels[l] = level;
                // Both the animal picture and the selector get one frame per word of the level.
                game.animals[l] = Seq("animal" + (l + 1), words[l].Length, level, 5, 1).gameObject;
                foreach (Transform child in game.animals[l].transform) child.gameObject.AddComponent<_2dxFX_ColorChange>();
                game.selector[l] = Seq("selector" + (l + 1), words[l].Length, level, -8, 0).gameObject;
                game.winFrame[l] = Obj("winFrame" + (l + 1), level, 5, 1);
                game.winFrame[l].SetActive(false);
                for (int w = 0; w < words[l].Length; w++)
                {
                    words[l][w] = Obj(w.ToString(), level, -8, 3.5f - 1.1f * w);
                    // A slot name joins the level number, word index and letter index as text:
                    // level 2, word 1, letter 3 gives "213". Slots step 0.9 right from x -6.5 on
                    // their word's row, and rows sit 1.1 apart from y 3.5 down.
                    for (int k = 0; k < frames[w].Length; k++) Obj((l + 1) + "" + w + k, level, -6.5f + 0.9f * k, 3.5f - 1.1f * w);
                }
            }
            game.lettersNew = Prefab("lettersNew");
            // The 25 tile children exist before the ObjectSequence is added to their parent.
            for (int i = 0; i < 25; i++) Obj("lettersNew-" + i, game.lettersNew);
            game.lettersNew.AddComponent<EduUtils.Visual.ObjectSequence>();
            game.letterEffect = Effect("letterEffect");
            game.finalCorrWordEffect = Effect("finalCorrWordEffect");
            game.lifeHUD = Lives();
            game.bg = Clip("bg", 60);
            game.goodFX = Clip("goodFX");
            game.goodEndFX = Clip("goodEndFX");
            game.badFX = Clip("badFX");
        }
    }
}
