using System.Collections.Generic;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>Flower boxes: level 1 has boxes A and B, level 2 C, D and E, each with four
        /// digit tiles (A0..A3, ...), its sum and a light; swapping tiles of two boxes makes every
        /// box add to the asked number.</summary>
        public static void BoxSwaper()
        {
            BoxSwaper game = Add<BoxSwaper>("SCRIPT");
            GameObject level1 = Obj("level1"), level2 = Obj("level2");
            game.level1Boxes = new[] { TiledFlowerBox("A", level1, -4), TiledFlowerBox("B", level1, 4) };
            game.level2Boxes = new[] { TiledFlowerBox("C", level2, -5.5f), TiledFlowerBox("D", level2, 0), TiledFlowerBox("E", level2, 5.5f) };
            for (int i = 0; i < 2; i++) game.askedNumber[i] = Seq("asked" + i, 10, null, -0.5f + i, 4).gameObject;
            game.dificulty = new[] { new NumberRange { min = 12, max = 16 }, new NumberRange { min = 14, max = 20 }, new NumberRange { min = 16, max = 24 } };
            game.effect = Effect("effect");
            game.whiteFade = WhiteFade("whiteFade");
            game.bg = Clip("bg", 60);
            game.goodFX = Clip("goodFX");
            game.clickFX = Clip("clickFX");
        }

        /// <summary>A flower box NAME with its tiles NAME0..NAME3 as children (9 digit sprites
        /// each, 1..9), its two-digit sum above and its light below.</summary>
        static FlowerBox TiledFlowerBox(string name, GameObject level, float x)
        {
            GameObject go = Obj(name, level, x, -2);
            List<ObjectSequence> tiles = new List<ObjectSequence>();
            for (int i = 0; i < 4; i++)
            {
                ObjectSequence tile = Seq(name + i, 9, go, -1.5f + i, 0);
                foreach (Transform digit in tile.transform)
                {
                    digit.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite();
                    digit.gameObject.AddComponent<_2dxFX_ColorChange>();
                }
                tile.gameObject.AddComponent<Rigidbody2D>();
                tiles.Add(tile);
            }
            FlowerBox box = go.AddComponent<FlowerBox>();
            box.boxes = tiles;
            box.numbers = new[] { Seq(name + "sum0", 10, level, x - 0.5f, 0), Seq(name + "sum1", 10, level, x + 0.5f, 0) };
            box.bottomIndicator = Seq(name + "light", 2, level, x, -3.5f);
            return box;
        }
    }
}
