/*
 * Builds the scale scene and hands every part to the MainBalanta script: an arm with two pan
 * anchors, the two pans, the raised bucket and the weight with two digits each, six buckets with
 * numbers, the animals and the sound clips.
 */
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The scale: the weight (right pan) shows the total, the raised bucket (left pan)
        /// the first term; six food buckets below carry the numbers shown under them.</summary>
        public static void MainBalanta()
        {
            MainBalanta game = Add<MainBalanta>("SCRIPT");
            game.balantaArm = Obj("balantaArm", null, 0, 2);
            game.leftPos = Obj("leftPos", game.balantaArm, -3, 0);
            game.rightPos = Obj("rightPos", game.balantaArm, 3, 0);
            game.leftTaler = Obj("leftTaler", null, -3, 2);
            game.rightTaler = Obj("rightTaler", null, 3, 2);
            game.moveToPoint = Obj("moveToPoint", game.leftTaler, 0.7f, 0.5f);
            game.bucketUp = Obj("bucketUp", game.leftTaler, -0.7f, 0.5f);
            // Digit i sits at x -0.2 + 0.4 i inside its parent, so index 0 is the left digit and
            // index 1 the right one.
            for (int i = 0; i < 2; i++)
            {
                game.bucketUpNr[i] = Seq("bucketUpNr" + i, 10, game.bucketUp, -0.2f + 0.4f * i, 0).gameObject;
                game.greutateNr[i] = Seq("greutateNr" + i, 10, game.rightTaler, -0.2f + 0.4f * i, 0.5f).gameObject;
            }
            // The buckets step two units from x -5 to 5, and each bucket's number sits one unit
            // below it at y -4.
            for (int i = 0; i < 6; i++)
            {
                game.foodBucket[i] = Seq("bucket" + i, 3, null, -5 + 2 * i, -3).gameObject;
                game.numbersOnBuckets[i] = Seq("number" + i, 10, null, -5 + 2 * i, -4).gameObject;
            }
            game.animals = Seq("animals", 8, null, 7, -1).gameObject;
            game.effect = Effect("effect");
            game.lifeHUD = Lives();
            game.bg = Clip("bg", 60);
            game.goodFX = Clip("goodFX");
            game.badFX = Clip("badFX");
        }
    }
}
