using System.Reflection;
using EduUtils.Visual;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>Word search: grids "lvl0".."lvl3" (round 1 layouts 0 and 1, round 2 layouts 0
        /// and 1) whose letters sit where the game's position tables put them, named as its word
        /// tables spell them, plus a column of other letters at x = 3.3 (lvl2's "K" without the
        /// color effect); labels "word0".."word3" whose children are named by those spellings
        /// ("FLUVIU", "RA2U", ...); marks "bif0".."bif3".</summary>
        public static void FindTheWord()
        {
            FindTheWord game = Add<FindTheWord>("SCRIPT");
            string[][] round1 = { new[] { "F", "L", "U", "V", "I", "U" }, new[] { "L", "A", "C" }, new[] { "O", "C", "E", "A", "N" }, new[] { "R", "A2", "U" } };
            string[][] round2 = { new[] { "B", "A", "L", "T", "A1" }, new[] { "M", "A", "R", "E" }, new[] { "P", "A2", "R", "A2", "U" }, new[] { "I", "Z", "V", "O", "R" } };
            string[] tables = { "posLvl1part0", "posLvl1part1", "posLvl2part0", "posLvl2part1" };
            string[] others = { "X", "A", "U", "E", "K" };
            for (int l = 0; l < 4; l++)
            {
                GameObject grid = Obj("lvl" + l);
                Vector3[][] pos = (Vector3[][])typeof(FindTheWord).GetField(tables[l], BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
                string[][] words = l < 2 ? round1 : round2;
                for (int w = 0; w < 4; w++)
                    for (int k = 0; k < words[w].Length; k++)
                        Add<_2dxFX_ColorRGB>(words[w][k], grid, pos[w][k].x, pos[w][k].y);
                for (int k = 0; k < others.Length; k++)
                    if (l == 2 && others[k] == "K") Obj(others[k], grid, 3.3f, 2.8f - 1.4f * k);
                    else Add<_2dxFX_ColorRGB>(others[k], grid, 3.3f, 2.8f - 1.4f * k);
                game.lvls[l] = grid;
            }
            for (int i = 0; i < 4; i++)
            {
                GameObject label = Obj("word" + i, null, 6, 3 - 2 * i);
                foreach (string[] word in round1) Obj(string.Concat(word), label);
                foreach (string[] word in round2) Obj(string.Concat(word), label);
                label.AddComponent<ObjectSequence>();
                game.words[i] = label;
                game.allBif[i] = Obj("bif" + i, null, 8, 3 - 2 * i);
            }
            game.white = WhiteFade("white");
            game.lifeHUD = Lives();
            game.bg = Clip("bg", 60);
            game.goodFX = Clip("goodFX");
            game.badFX = Clip("badFX");
            game.sparkleFX = Clip("sparkleFX");
        }
    }
}
