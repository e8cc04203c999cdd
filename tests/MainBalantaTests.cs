/*
 * Plays MainBalanta, where the bucket to click must carry the number that makes up the weight and
 * hold the food the shown animal eats. The tests work out that bucket from ObjectSequence indexes.
 * They then check the arm angle, ok, nem ok and bad-click counts, lives, and that nothing runs
 * after the game ends.
 */
using System.Linq;
using Play;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class MainBalantaTests
    {
        /// <summary>
        /// The six bucket indexes that First searches.
        /// </summary>
        static readonly int[] Buckets = { 0, 1, 2, 3, 4, 5 };

        /// <summary>The weight less the raised bucket.</summary>
        static int Missing()
        {
            // Reads two-digit numbers from pairs of digit sequences: a weight of 4,7 and a raised
            // bucket of 2,5 give 47 - 25 = 22.
            return (int)(Index("greutateNr0") * 10 + Index("greutateNr1") - Index("bucketUpNr0") * 10 - Index("bucketUpNr1"));
        }

        /// <summary>Animals 0-2 eat food 1, 3-4 food 2, 5-7 food 0.</summary>
        static bool Suits(int bucket)
        {
            uint animal = Index("animals"), food = Index("bucket" + bucket);
            // For example, animal 4 is suited only by food 2.
            return animal < 3 ? food == 1 : animal < 5 ? food == 2 : food == 0;
        }

        /// <summary>numberN is shown under bucketN.</summary>
        static int Number(int bucket)
        {
            return (int)Index("number" + bucket);
        }

        [Fact]
        public void SevenRightBucketsLevelTheScaleAndWin()
        {
            Start("MainBalanta");
            Do("wait 1.1");
            for (int round = 0; round < 7; round++)
            {
                // First throws if no bucket has both the right number and the right food, which
                // fails the test.
                int bucket = Buckets.First(b => Number(b) == Missing() && Suits(b));
                Do("click bucket" + bucket, "wait 2.6");
                // After 2.6 seconds the arm must be level to one decimal place.
                Assert.Equal(0, Find("balantaArm").transform.eulerAngles.z, 1);
                Do("wait 3.2");
            }
            Assert.Equal(7, Count("ok"));
            Assert.True(Logged("die(1): game won"));
            Assert.Equal(3, Get<EduUtils.GameUtil.LifeHUD>("lifeHUD").lifes);
            NoErrors();
        }

        [Fact]
        public void WrongFoodShakesAndWrongNumbersTipTheArmAndCostLives()
        {
            Start("MainBalanta", 2); // animal 6 eats food 0; bucket0 has the right number, food 2
            Do("wait 1.1");
            Assert.True(Number(0) == Missing() && !Suits(0));
            Do("click bucket0");
            Assert.Equal(1, Count("bad click"));
            // Clicking the same wrong-food bucket again adds no bad click.
            Do("click bucket0", "wait 1.1");
            Assert.Equal(1, Count("bad click"));
            // Heavier and lighter buckets carry numbers above and below the one needed.
            int heavier = Buckets.First(b => Number(b) > Missing()), lighter = Buckets.First(b => Number(b) < Missing());
            Do("click bucket" + heavier, "wait 1.6");
            Assert.Equal(1, Count("nem ok"));
            Assert.Equal(1, Count("bad click"));
            // A heavier bucket tips the arm to 15 degrees; a lighter one tips it to 345, which is
            // -15 in eulerAngles' 0 to 360 range.
            Assert.Equal(15, Find("balantaArm").transform.eulerAngles.z, 1);
            Do("wait 1", "click bucket" + lighter, "wait 1.6");
            Assert.Equal(345, Find("balantaArm").transform.eulerAngles.z, 1);
            Do("wait 1.4");
            // Two wrong numbers lose the game, while the bad-click count stays at 1.
            Assert.Equal(2, Count("nem ok"));
            Assert.True(Logged("die(0): game lost"));
            // The game has ended: no more frames run and a right bucket is not taken.
            float end = Time.time;
            int right = Buckets.First(b => Number(b) == Missing() && Suits(b));
            // Host.Execute is called directly because Do types nothing once the game has ended.
            // Time.time must stay put and no ok may appear.
            Host.Execute("wait 0.6");
            Host.Execute("click bucket" + right);
            Assert.Equal(end, Time.time);
            Assert.Equal(0, Count("ok"));
            NoErrors();
        }
    }
}
