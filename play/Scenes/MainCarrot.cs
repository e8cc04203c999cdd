/*
 * Builds the carrot scene: a trigger radar over the carrot and three worms. Each worm gets a
 * renderer, a collider and a WormVisibility that shares one ghost effect and points at the script.
 * The bomb prefab's Bomb component holds its radius, countdown, plasma effect and script.
 */
using EduUtils.Visual;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>Worms crawl to the carrot, seen only under the radar; the bomb, picked up and
        /// dropped, explodes 2.5 s later in plasma.</summary>
        public static void MainCarrot()
        {
            MainCamera();
            MainCarrot game = Add<MainCarrot>("SCRIPT");
            game.radar = Obj("radar", null, -2, 0);
            game.radar.AddComponent<BoxCollider2D>().isTrigger = true;
            game.carrot = Obj("carrot", null, -2, 0);
            game.carrotBar = Obj("carrotBar", null, 6, 4.5f);
            game.worms = Seq("worms", 3).gameObject;
            // Only one ghost effect is made, and every worm's WormVisibility refers to it.
            GameObject ghost = Effect("ghostEffect");
            foreach (Transform child in game.worms.transform)
            {
                child.gameObject.AddComponent<SpriteRenderer>();
                child.gameObject.AddComponent<BoxCollider2D>();
                WormVisibility visibility = child.gameObject.AddComponent<WormVisibility>();
                visibility.ghostEffect = ghost;
                visibility.reference = game.gameObject;
            }
            // The worms are moved under the ghost effect's parent only after the loop, so the
            // worms are already linked to ghost before they share its parent.
            game.worms.transform.SetParent(ghost.transform.parent);
            game.bombPref = Prefab("bombPref");
            game.bombPref.AddComponent<_2dxFX_Outline>();
            Bomb bomb = game.bombPref.AddComponent<Bomb>();
            bomb.radius = Prefab("radius");
            bomb.bomb = game.bombPref;
            bomb.boomEffect = Effect("Plasma");
            // The box collider is centred on the plasma, so the explosion reaches 1.5 units to
            // each side.
            bomb.boomEffect.AddComponent<BoxCollider2D>().size = new Vector2(3, 3);
            bomb.countDownEffect = Prefab("countDown");
            // script points at the object of the MainCarrot script.
            bomb.script = game.gameObject;
            game.bg = Clip("bg", 60);
            game.badFX = Clip("badFX");
            game.boomFX = Clip("smoke_bomb");
            game.deadWormFX = Clip("down");
            game.lifeHUD = Lives();
        }
    }
}
