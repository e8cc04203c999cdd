/*
 * Builds the wood lifter scene. A balloon prefab gets physics, five looks and a Baloon component
 * holding its pop sound and effect. Two inactive levels each get a LiftableWood that spawns that
 * prefab, a trigger bubble that raises collider events, and a cloud with physics, an animator and
 * a TweenCallbackHelper. A reset button and the clips are added last.
 */
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>Lift the cloud: two level templates, each with a wood piece that takes
        /// balloons, the bubble and the cloud; the reset button restarts the level.</summary>
        public static void MainWoodLifter()
        {
            MainWoodLifter game = Add<MainWoodLifter>("SCRIPT");
            MainCamera();
            GameObject baloon = Prefab("baloon");
            // Gravity scale 0 keeps the balloon from falling; the wood and the cloud are set the
            // same way.
            baloon.AddComponent<Rigidbody2D>().gravityScale = 0;
            baloon.AddComponent<HingeJoint2D>();
            baloon.AddComponent<BoxCollider2D>();
            // The five looks are children of the balloon prefab, so every balloon made from it
            // carries them.
            for (int i = 0; i < 5; i++) Obj("look" + i, baloon);
            Baloon b = baloon.AddComponent<Baloon>();
            b.popFX = Clip("popFX");
            b.effectPrefab = Effect("pop").GetComponent<ParticleSystemCleaner>();
            game.levels = new GameObject[2];
            for (int l = 0; l < 2; l++)
            {
                GameObject level = Obj("level" + l);
                level.SetActive(false);
                // The x of l - 1 puts level 0's wood at -1 and level 1's at 0, and each cloud
                // takes the same x one unit above its wood.
                LiftableWood wood = Add<LiftableWood>("wood", level, l - 1, -3);
                wood.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
                wood.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(4, 0.5f);
                wood.BaloonPrefab = baloon;
                wood.putFX = Clip("putFX");
                // The bubble's collider is a trigger, so ColliderEventSystem's OnTriggerEnter2D
                // runs and raises TriggerEntered.
                Add<ColliderEventSystem>("bubble", level, 2, 3).gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
                // An animation event on the cloud can call raiseTweenEventGameObject to tell
                // listeners that the cloud's animation has ended.
                GameObject cloud = Add<TweenCallbackHelper>("cloud", level, l - 1, -2).gameObject;
                cloud.AddComponent<PolygonCollider2D>();
                cloud.AddComponent<Animator>();
                cloud.AddComponent<Rigidbody2D>().gravityScale = 0;
                game.levels[l] = level;
            }
            game.resetBtn = Obj("resetBtn", null, 8, 4);
            game.resetBtn.AddComponent<BoxCollider2D>();
            game.bg = Clip("bg", 60);
            game.goodFX = Clip("goodFX");
        }
    }
}
