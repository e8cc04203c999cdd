/*
 * Builds the owl scene: five trigger spines ride on the owl, each given the game and the shared
 * pop effect, with one target point per spine; the balloons and the effect are prefab templates.
 */
using EduUtils.Visual;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The owl: balloons cross at heights 0..4; a clicked spine flies to its target
        /// point and back, and a balloon touching a spine pops.</summary>
        public static void BalloonPoff()
        {
            BalloonPoff game = Add<BalloonPoff>("SCRIPT");
            GameObject owl = Obj("owl", null, 0, -3.5f);
            game.animator = owl.AddComponent<Animator>();
            owl.AddComponent<StopOwl>().animator = game.animator;
            owl.AddComponent<PosDebug>();
            game.effect = Effect("effect");
            for (int i = 0; i < 5; i++)
            {
                // The names "spine" and "spine (1)" to "spine (4)" need quotes in commands; x runs
                // from -1 to 1 in steps of 0.5.
                GameObject spine = Obj(i == 0 ? "spine" : "spine (" + i + ")", owl, -1 + 0.5f * i, 0.5f);
                spine.AddComponent<BoxCollider2D>().isTrigger = true;
                CheckTheCollision check = spine.AddComponent<CheckTheCollision>();
                check.effect = game.effect;
                check.reference = game;
                check.popFX = Clip("popFX");
                game.spines[i] = spine;
                // Target i sits at (-4 + 2i, i).
                game.targetPoint[i] = Obj("targetPoint" + i, null, -4 + 2 * i, i);
            }
            ObjectSequence balloon = Seq("balloons", 10);
            balloon.gameObject.AddComponent<BoxCollider2D>();
            // The effect's parent is the inactive Prefabs holder, so the balloon sequence becomes
            // a template too.
            balloon.transform.SetParent(game.effect.transform.parent);
            game.balloons = balloon.gameObject;
            game.bar = Add<ScalingBar>("bar", null, -6, 4);
            game.bar.transform.localScale = new Vector3(0, 1, 1);
            game.bg = Clip("bg", 60);
            game.owlFX = Clip("owlFX");
            game.shootFX = Clip("shootFX");
        }
    }
}
