/*
 * Plays the BirdHouseBuilder scene, where parts 1 to 15 are spread over three selectable sets
 * paged with the up and down buttons. One test picks every part in order and expects the win only
 * after a further two seconds. The other checks that paging wraps both ways and that wrong parts
 * lead to a loss.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class BirdHouseBuilderTests
    {
        /// <summary>The parts part1..part15 shown in the three selectable sets.</summary>
        static int[] Shown()
        {
            // Part p is child p - 1 of a set, so part 4 counts as shown when child 3 of any set is
            // active.
            return Enumerable.Range(1, 15).Where(p => Enumerable.Range(0, 3).Any(i => Find("selectable" + i).transform.GetChild(p - 1).gameObject.activeSelf)).ToArray();
        }

        static GameObject Part(string parent, int part)
        {
            return Find(parent).transform.GetChild(part - 1).gameObject;
        }

        [Fact]
        public void FifteenPartsInOrderBuildTheHouse()
        {
            Start("BirdHouseBuilder");
            Do("wait 0.3");
            for (int part = 1; part <= 15; part++)
            {
                Assert.True(Part("outline", part).activeSelf);
                // Pages down, at most five times, until the wanted part is in view.
                for (int step = 0; step < 5 && !Shown().Contains(part); step++) Do("click downButton", "wait 0.3");
                Do("click part" + part);
                Assert.True(Part("colored", part).activeSelf);
                // In the set that holds the part, the picked part's sprite is left at half alpha.
                Assert.Equal(0.5f, Part("selectable" + Enumerable.Range(0, 3).First(i => Part("selectable" + i, part).activeSelf), part).GetComponent<SpriteRenderer>().color.a);
            }
            Assert.Equal(15, Count("good click!"));
            Assert.DoesNotContain("die(1): game won", Engine.Output);
            Do("wait 2");
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }

        [Fact]
        public void SetsWrapBothWaysAndWrongPartsCostLivesUntilLost()
        {
            Start("BirdHouseBuilder");
            Do("wait 0.3");
            int[] first = Shown();
            Assert.Equal(3, first.Length);
            Do("click upButton");
            Assert.Empty(Shown());
            Do("wait 0.3");
            int[] last = Shown();
            Assert.Empty(first.Intersect(last));
            Do("click downButton", "wait 0.3");
            Assert.Equal(first, Shown());
            // Three wrong parts, never part 1: taken from the first set where possible, the rest
            // from the last set.
            foreach (int wrong in first.Where(p => p != 1).Take(3).Concat(last.Where(p => p != 1)).Take(3).ToArray())
            {
                if (!Shown().Contains(wrong)) Do("click upButton", "wait 0.3");
                Do("click part" + wrong);
            }
            Assert.False(Part("colored", 1).activeSelf);
            Assert.Equal(2, Count("bad click"));
            Assert.True(Logged("die(0): game lost"));
            NoErrors();
        }
    }
}
