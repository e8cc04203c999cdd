using EduUtils.Characters;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The rocket alone, between minX -1.2 and maxX 1.2, half a unit a step; the scene
        /// does its caller's part by logging its hits. "star" is a trigger, "rock" a solid.</summary>
        public static void RocketChar()
        {
            GameObject go = Obj("rocket");
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<BoxCollider2D>();
            RocketChar rocket = go.AddComponent<RocketChar>();
            rocket.minX = -1.2f;
            rocket.maxX = 1.2f;
            rocket.horizontalSpeed = 25;
            rocket.leftArrow = Obj("leftArrow", go, -1, 0);
            rocket.rightArrow = Obj("rightArrow", go, 1, 0);
            rocket.RocketCharHit += (r, other, col) => Debug.Log("RocketCharHit " + other.name);
            rocket.RocketCharTriggered += (r, other) => Debug.Log("RocketCharTriggered " + other.name);
            Obj("star", null, 0, 3).AddComponent<BoxCollider2D>().isTrigger = true;
            Obj("rock", null, 0, -3).AddComponent<BoxCollider2D>();
        }
    }
}
