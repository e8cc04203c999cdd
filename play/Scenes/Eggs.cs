/*
 * Builds the eggs scene: four animated chickens along the top, Tino with a trigger collider and
 * its behaviours, good and bad egg prefabs, a shooter and a pan that report to the game, and
 * eleven hidden omelettes along the bottom.
 */
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The chickens drop eggs; Tino, down, catches them; the shooter sends the
        /// others along to the pan.</summary>
        public static void Eggs()
        {
            Eggs game = Add<Eggs>("SCRIPT");
            for (int i = 0; i < 4; i++)
            {
                GameObject chicken = Obj("chicken" + i, null, -6 + 4 * i, 4);
                // Each chicken's stopChick gets that chicken's own animator.
                chicken.AddComponent<stopChick>().animator = chicken.AddComponent<Animator>();
                game.chickens[i] = chicken;
            }
            game.tino = Obj("tino", null, 0, -3);
            game.tino.AddComponent<BoxCollider2D>().isTrigger = true;
            game.tinoAnim = game.tino.AddComponent<Animator>();
            TinoBehavior tino = game.tino.AddComponent<TinoBehavior>();
            tino.reference = game;
            tino.tino = game.tinoAnim;
            game.tino.AddComponent<PlayIdle>().animator = game.tinoAnim;
            // The egg templates carry plain colliders, while Tino, the shooter and the pan carry
            // triggers.
            game.goodEgg = Prefab("eggGood");
            game.goodEgg.AddComponent<BoxCollider2D>();
            game.badEgg = Prefab("eggBad");
            game.badEgg.AddComponent<BoxCollider2D>();
            game.launchPoint = Obj("launchPoint", null, 7, -2);
            // The pan point and the pan share the position (8, -4).
            game.panPoint = Obj("panPoint", null, 8, -4);
            game.shooter = Obj("shooter", null, 0, -4.5f);
            game.shooter.AddComponent<BoxCollider2D>().isTrigger = true;
            // DetectIt here and DetectEgg on the pan both get the game as reference.
            game.shooter.AddComponent<DetectIt>().reference = game;
            GameObject pan = Obj("pan", null, 8, -4);
            pan.AddComponent<BoxCollider2D>().isTrigger = true;
            pan.AddComponent<DetectEgg>().reference = game;
            for (int i = 0; i < 11; i++)
            {
                game.omlets[i] = Obj("omlet" + i, null, -8 + 1.5f * i, -4.5f);
                // Omelettes start hidden; omelette i sits at x = -8 + 1.5i, so from -8 to 7.
                game.omlets[i].SetActive(false);
            }
            game.effect = Effect("effect");
            game.lifeHUD = Lives();
            game.bg = Clip("bg", 60);
            game.goodFX = Clip("goodFX");
            game.badFX = Clip("badFX");
            game.chickFX = Clip("chickFX");
        }
    }
}
