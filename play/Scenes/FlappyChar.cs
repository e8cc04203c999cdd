using EduUtils.Characters;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The flappy character alone, dead and kinematic until its caller's Init
        /// (`send bird Init`); the close button takes clicks without a push.</summary>
        public static void FlappyChar()
        {
            MainCamera();
            GameObject bird = Obj("bird", null, -6, 0);
            bird.AddComponent<Rigidbody2D>().isKinematic = true;
            bird.AddComponent<BoxCollider2D>();
            bird.AddComponent<FlappyChar>().forceToAdd = 300;
            GameObject close = Obj("closeBtn", null, 8, 4);
            close.AddComponent<BoxCollider2D>();
            close.AddComponent<GameCloseButton>();
        }
    }
}
