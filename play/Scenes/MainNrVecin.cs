using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The next number: eight animals "anim0".."anim7" (ten skins each, every skin
        /// with its outline) show their number on smallNumbers 2k (and 2k+1 the number plus two);
        /// the baby shows a skin, four circles numbers.</summary>
        public static void MainNrVecin()
        {
            MainNrVecin game = Add<MainNrVecin>("SCRIPT");
            for (int i = 0; i < 8; i++)
            {
                float x = (i < 4 ? -7.5f : 3) + 3 * (i % 2), y = 2.5f - 4 * (i % 4 / 2);
                GameObject animal = Seq("anim" + i, 10, null, x, y).gameObject;
                foreach (Transform skin in animal.transform) skin.gameObject.AddComponent<_2dxFX_Outline>();
                game.animals[i] = animal;
                for (int j = 0; j < 2; j++)
                {
                    GameObject small = Obj("smallNumber" + (2 * i + j), null, x - 0.6f + 1.2f * j, y - 1.2f);
                    Seq("smallDigit1", 10, small, -0.2f, 0);
                    Seq("smallDigit2", 10, small, 0.2f, 0);
                    game.smallNumbers[2 * i + j] = small;
                }
            }
            game.animalsSmall = Prefab("animalsSmall");
            for (int i = 0; i < 10; i++) Obj("animalsSmall-" + i, game.animalsSmall);
            game.animalsSmall.AddComponent<EduUtils.Visual.ObjectSequence>();
            game.middleKarika = Prefab("middleKarika");
            Seq("karikaDigit1", 10, game.middleKarika, -0.3f, 0);
            Seq("karikaDigit2", 10, game.middleKarika, 0.3f, 0);
            game.effectPrefab = Effect("effectPrefab");
            game.lifeHUD = Lives();
            game.bg = Clip("bg", 60);
            game.goodFX = Clip("goodFX");
            game.badFX = Clip("badFX");
        }
    }
}
