using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>Odd and even, then animals: the shown two-digit number goes to "box1" (odd) or
        /// "box2" (even) six times; after the fade the animal "0".."11" of the number in boxLvl2
        /// is picked six times.</summary>
        public static void MainAnimal()
        {
            MainAnimal game = Add<MainAnimal>("SCRIPT");
            for (int i = 0; i < 2; i++)
            {
                game.lvls[i] = Obj("lvl" + (i + 1));
                game.lvls[i].SetActive(false);
            }
            game.boxLvl1[0] = Obj("box1", game.lvls[0], -5, -1.8f);
            game.boxLvl1[1] = Obj("box2", game.lvls[0], 5, -1.8f);
            game.boxWithNr = Prefab("boxWithNr");
            Seq("digit1", 10, game.boxWithNr, -0.5f, 0);
            Seq("digit2", 10, game.boxWithNr, 0.5f, 0);
            game.boxLvl2 = Seq("boxLvl2", 13, game.lvls[1], 0, 3).gameObject;
            for (int i = 0; i < 12; i++)
            {
                GameObject animal = Obj(i.ToString(), game.lvls[1], -7.5f + 3 * (i % 6), i < 6 ? 0 : -3);
                animal.AddComponent<_2dxFX_ColorRGB>();
                game.animalsLvl2[i] = animal;
            }
            game.screenFade = Add<SpriteRenderer>("screenFade");
            game.screenFade.color = new Color(0, 0, 0, 0);
            game.effectPrefab = Effect("effectPrefab");
            game.lifeHUD = Lives();
            game.bg = Clip("bg", 60);
            game.goodFX = Clip("goodFX");
            game.badFX = Clip("badFX");
        }
    }
}
