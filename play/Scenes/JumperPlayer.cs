/*
 * Builds the goat scene: the goat with body, collider, JumperPlayer and animator, a camera that
 * follows it with a close button, four platforms, and a shooter whose bullet is a trigger prefab.
 * The returned name becomes the scene name.
 */
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The goat climbs (JumperPlayer, with Platform, JumpCam and CapraShooter). The
        /// scene is JumperLv1: its ninth character is the lesson's digit, as JumperPlayer reads the
        /// scene name. "box" is the ground; platform1 stands, platform2 moves, platform3 is the
        /// last.</summary>
        public static string JumperPlayer()
        {
            GameObject capra = Obj("capra");
            capra.AddComponent<Rigidbody2D>();
            capra.AddComponent<BoxCollider2D>();
            JumperPlayer player = capra.AddComponent<JumperPlayer>();
            player.animator = capra.AddComponent<Animator>();
            player.bar = Add<ScalingBar>("bar", null, -8, 4);
            player.jumpForce = 400;
            player.bg = Clip("bg", 60);
            player.endFX = Clip("endFX");
            player.tadaFX = Clip("tadaFX");
            player.jumpFX = Clip("jumpFX");
            Camera cam = MainCamera();
            cam.gameObject.AddComponent<JumpCam>().character = capra;
            // Parented to the camera, so the close button moves with it.
            GameObject close = Obj("closeBtn", cam.gameObject, 8, 4);
            close.AddComponent<BoxCollider2D>();
            close.AddComponent<GameCloseButton>();
            for (int i = 0; i < 4; i++)
            {
                // Platforms stand at y = -1, 1.5, 4 and 6.5; the ground box is 20 wide and the
                // others 3.
                Platform platform = Add<Platform>(i == 0 ? "box" : "platform" + i, null, 0, -1 + 2.5f * i);
                platform.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(i == 0 ? 20 : 3, 0.5f);
                platform.isFinal = i == 3;
                platform.isMoving = i == 2;
                // Every platform gets the same range, x -3 to 3 at y = 4, which is the height of
                // platform2, the moving one.
                platform.minPosition = new Vector3(-3, 4, 0);
                platform.maxPosition = new Vector3(3, 4, 0);
                platform.speed = 2;
            }
            CapraShooter shooter = Add<CapraShooter>("shooter");
            shooter.player = player;
            shooter.startX = -10;
            shooter.endX = 10;
            shooter.bulletSpeed = 3;
            GameObject bullet = Prefab("bullet");
            bullet.AddComponent<BoxCollider2D>().isTrigger = true;
            // The prefab's trigger collider carries a ColliderEventSystem, which the shooter holds
            // as its bullet.
            shooter.BulletPrefab = bullet.AddComponent<ColliderEventSystem>();
            // This non-null return replaces "JumperPlayer" as the name Scenes.Build gives back.
            return "JumperLv1";
        }
    }
}
