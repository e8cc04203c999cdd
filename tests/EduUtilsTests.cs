/*
 * Checks EduUtils helpers directly rather than through a game: Randomizer, ArrayUtils,
 * MultiDimensionalArray, HousePart, EDUCam and SimpleSpriteGrid. Most tests call Game.Empty first,
 * so the components they add sit in a blank scene. Errors logged by components are read from
 * Engine.Errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EduUtils.Common;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The EduUtils rules that the games rest on.</summary>
    public class EduUtilsTests
    {
        [Fact]
        public void RandomizerDrawsEveryValueOnceFromMinToMaxThenStartsOver()
        {
            Game.Empty();
            Randomizer r = new Randomizer(1, 5);
            // Five draws over 1..5 must sort to exactly 1, 2, 3, 4, 5, so no value repeats before
            // the range is used up.
            List<int> drawn = Enumerable.Range(0, 5).Select(i => r.getRandom()).ToList();
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, drawn.OrderBy(v => v));
            // The draw made with false is only checked to fall inside the range.
            int again = r.getRandom(false);
            Assert.InRange(again, 1, 5);
            // Resetting randomRule starts a fresh cycle: the next five draws again cover 1..5 once
            // each.
            r.randomRule.Reset();
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Enumerable.Range(0, 5).Select(i => r.getRandom()).OrderBy(v => v));
            // With true as the third argument, 40 draws from 0..1 must show each value more than
            // twice, so values repeat freely.
            Randomizer repeating = new Randomizer(0, 1, true);
            List<int> many = Enumerable.Range(0, 40).Select(i => repeating.getRandom()).ToList();
            Assert.Equal(new[] { 0, 1 }, many.Distinct().OrderBy(v => v));
            Assert.True(many.Count(v => v == 0) > 2 && many.Count(v => v == 1) > 2);
        }

        [Fact]
        public void RandomizeSameOrderReplaysTheLastShuffleAndChecksItsArray()
        {
            Game.Empty();
            // Clearing lastOrder ensures no shuffle from an earlier test is replayed, so the first
            // randomizeSameOrder has nothing to copy and throws.
            ArrayUtils.lastOrder = null;
            string[] words = Enumerable.Range(0, 10).Select(i => i.ToString()).ToArray();
            Assert.Contains("randomize first", Assert.Throws<Exception>(() => ArrayUtils.randomizeSameOrder(ref words)).Message);
            int[] numbers = Enumerable.Range(0, 10).ToArray();
            // Shuffling numbers records the order. Replaying it on words, where words[i] was i as
            // text, must give the shuffled numbers as text.
            ArrayUtils.randomize(ref numbers);
            ArrayUtils.randomizeSameOrder(ref words);
            Assert.Equal(numbers.Select(n => n.ToString()), words);
            string[] shorter = new string[3];
            // The recorded order covers 10 items, so a 3-item array is refused.
            Assert.Contains("same length", Assert.Throws<Exception>(() => ArrayUtils.randomizeSameOrder(ref shorter)).Message);
        }

        [Fact]
        public void CompareArraysIgnoresOrderAndCountsAndCommonElementsKeepRepeats()
        {
            // {1,1,2} against {2,1,2} is true: same length and same values, even though the counts
            // of 1 and 2 differ. {1} against {1,1} is expected to be false.
            Assert.True(ArrayUtils.compareArrays(new[] { 1, 1, 2 }, new[] { 2, 1, 2 }));
            Assert.False(ArrayUtils.compareArrays(new[] { 1, 2 }, new[] { 1, 3 }));
            Assert.False(ArrayUtils.compareArrays(new[] { 1 }, new[] { 1, 1 }));
            // Each element of the first array that appears in the second is kept, with its
            // repeats, so {1,1,3} and {1} give {1,1}.
            Assert.Equal(new[] { 1, 1 }, ArrayUtils.getCommonElements(new[] { 1, 1, 3 }, new[] { 1 }));
        }

        [Fact]
        public void MultiDimensionalArrayNamesTheBadIndex()
        {
            MultiDimensionalArray<int> row = new MultiDimensionalArray<int>(3);
            // A row of 3 indexed at 5 throws, and the message ends with the bad index.
            Assert.EndsWith("(5)", Assert.Throws<IndexOutOfRangeException>(() => row[5]).Message);
        }

        [Fact]
        public void HousePartReadsTheFirstDigitsOfItsNameAndRejectsANameWithout()
        {
            Game.Empty();
            // The first run of digits in the name is read, and the letter b stops it: "Part12b3"
            // gives 12. "part15" shows that the case of the prefix does not matter.
            Assert.Equal(12, new GameObject("Part12b3").AddComponent<HousePart>().partIndex);
            Assert.Equal(15, new GameObject("part15").AddComponent<HousePart>().partIndex);
            Assert.Empty(Engine.Errors);
            // A name with no digits logs an error to Engine.Errors instead of throwing out of the
            // test.
            new GameObject("roof").AddComponent<HousePart>();
            Assert.Equal("Wrong gameObject.name format", Assert.Single(Engine.Errors).Message);
        }

        [Fact]
        public void EduCamLetterboxesNarrowScreensAndPillarboxesWideOnes()
        {
            Game.Empty();
            GameObject go = new GameObject("cam");
            Camera cam = go.AddComponent<Camera>();
            EDUCam edu = go.AddComponent<EDUCam>();
            // For 1024x768 (4:3), the full width is used with height 0.75, centred by y = (1 -
            // 0.75) / 2 = 0.125. Since 4/3 divided by 0.75 is 16/9, the wide case gets width
            // (16/9) / (2520/1080) = 0.762 and x = (1 - 0.762) / 2 = 0.119.
            edu.updateAspect(1024, 768);
            Assert.Equal(new[] { 0f, 0.125f, 1f, 0.75f }, new[] { cam.rect.x, cam.rect.y, cam.rect.width, cam.rect.height });
            edu.updateAspect(2520, 1080);
            Assert.Equal(0.762f, cam.rect.width, 3);
            Assert.Equal(0.119f, cam.rect.x, 3);
            Assert.Equal(new[] { 0f, 1f }, new[] { cam.rect.y, cam.rect.height });
        }

        [Fact]
        public void SpriteGridNeighborsStayInsideTheGrid()
        {
            Engine.Echo = false;
            // This test resets the engine itself and fills the 3x3 grid before Engine.Load, so the
            // grid is complete when loading runs.
            Engine.Reset(1);
            SimpleSpriteGrid grid = new GameObject("grid").AddComponent<SimpleSpriteGrid>();
            grid.grid = new MultiDimensionalSpriteArray[3];
            for (int r = 0; r < 3; r++)
            {
                grid.grid[r] = new MultiDimensionalSpriteArray(3);
                for (int c = 0; c < 3; c++) grid.grid[r][c] = new GameObject(r + "" + c).AddComponent<ObjectSequence>();
            }
            Engine.Load("grid");
            // Lists the neighbours as "x,y" in the order getNeighbors returns them.
            Func<int, int, string> around = (x, y) => string.Join(" ", grid.getNeighbors(new GridPoint(x, y)).Select(p => p.x + "," + p.y));
            // Corners get two neighbours, edges three and the centre four, with no diagonals. At
            // (1,1) the order is x-1, x+1, y-1, y+1.
            Assert.Equal("1,0 0,1", around(0, 0));
            Assert.Equal("1,2 2,1", around(2, 2));
            Assert.Equal("1,1 0,0 0,2", around(0, 1));
            Assert.Equal("0,1 2,1 1,0 1,2", around(1, 1));
            Assert.True(grid.isNeighbor(new GridPoint(1, 1), new GridPoint(1, 2)));
            Assert.False(grid.isNeighbor(new GridPoint(0, 0), new GridPoint(1, 1)));
        }
    }
}
