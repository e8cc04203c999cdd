using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>Equal sums: numbered boxes "00".."07" (level 0, four each side of x = 0) and
        /// "10".."111" (level 1, four left of -5, four between, four right of 5) stand on a floor;
        /// swapping one box between two groups makes every group add to the board's number.</summary>
        public static void BoxSwap()
        {
            BoxSwap game = Add<BoxSwap>("SCRIPT");
            BoxCollider2D floor = Add<BoxCollider2D>("floor", null, 0, -4);
            floor.size = new Vector2(20, 1);
            for (int lvl = 0; lvl < 2; lvl++) game.levels[lvl] = Obj("level" + lvl);
            for (int i = 0; i < 8; i++) SwapBox(0, i, game.levels[0], (i < 4 ? -7 : 2.5f) + 1.5f * (i % 4), floor);
            for (int i = 0; i < 12; i++) SwapBox(1, i, game.levels[1], -8.5f + 7 * (i / 4) + (i % 4), floor);
            for (int i = 0; i < 2; i++) game.numbersOnBoard[i] = Seq("board" + i, 10, null, -0.5f + i, 4).gameObject;
            for (int i = 0; i < 4; i++) game.numbersOnBoxesLvl1[i] = Seq("sumLvl1-" + i, 10, game.levels[0], (i < 2 ? -5 : 4) + i % 2, 0).gameObject;
            for (int i = 0; i < 6; i++) game.numbersOnBoxesLvl2[i] = Seq("sumLvl2-" + i, 10, game.levels[1], -7.5f + 7 * (i / 2) + i % 2, 0).gameObject;
            float[] lightX = { -4.75f, 4.75f, -7, 0, 7 };
            for (int i = 0; i < 5; i++)
            {
                game.redLight[i] = Seq("redLight" + i, 2, null, lightX[i], 1).gameObject;
                game.effectPos[i] = Obj("effectPos" + i, null, lightX[i], -2);
            }
            game.effect = Effect("effect");
            game.whiteFade = WhiteFade("whiteFade");
            game.bg = Clip("bg", 60);
            game.goodFX = Clip("goodFX");
            game.clickFX = Clip("clickFX");
        }

        /// <summary>A box named by level digit and number: 9 digit sprites (1..9) that light up
        /// when picked, a body and a collider, at rest on the floor.</summary>
        static void SwapBox(int lvl, int i, GameObject level, float x, Collider2D floor)
        {
            EduUtils.Visual.ObjectSequence box = Seq(lvl + "" + i, 9, level, x, -3);
            foreach (Transform digit in box.transform)
            {
                digit.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite();
                digit.gameObject.AddComponent<_2dxFX_ColorChange>();
            }
            box.gameObject.AddComponent<Rigidbody2D>();
            box.gameObject.AddComponent<BoxCollider2D>();
            Engine.Collide(box.gameObject, floor.gameObject);
        }
    }
}
