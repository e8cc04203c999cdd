/*
 * Plays the MainPixword scene, reading each word's letters from the game's own private frame
 * tables through reflection. Level finds the shown level. Word fetches a word's letter frames.
 * Tile finds a matching tile still in the letter row, and Spell clicks one tile per letter. The
 * tests spell three levels to a win, check that switching words after finishing one keeps its
 * letters, and check that wrong tiles and a half-spelled switch cost lives and clear the board.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class MainPixwordTests
    {
        /// <summary>The shown level (1..6).</summary>
        static int Level()
        {
            // First throws if none of level1..level6 is active.
            return Enumerable.Range(1, 6).First(l => Find("level" + l).activeSelf);
        }

        /// <summary>The letters of the level's word in order: the picture says the word, the
        /// game's frame table spells it.</summary>
        static int[] Word(int level, int word)
        {
            // Reads the private instance field letterFramesL<level>: one int array of letter
            // frames per word of that level.
            FieldInfo table = typeof(MainPixword).GetField("letterFramesL" + level, BindingFlags.NonPublic | BindingFlags.Instance);
            return ((int[][])table.GetValue(Get<MainPixword>("SCRIPT")))[word];
        }

        /// <summary>The clickable name of a tile still in the row that shows the letter.</summary>
        static string Tile(System.Func<int, bool> letter, int skip = 0)
        {
            GameObject[] tiles = Engine.Objects.Where(g => g.name == "lettersNew(Clone)" && g.activeInHierarchy).ToArray();
            // Only active tiles lying in the row at y = -4.54 (within 0.001) whose frame passes
            // the test count. The search starts at index skip.
            int k = System.Array.FindIndex(tiles, skip, t => Mathf.Abs(t.transform.position.y + 4.54f) < 1e-3f && letter((int)t.GetComponent<EduUtils.Visual.ObjectSequence>().CurrentChildIndex));
            // The name is 1-based, so index k gives "#k+1". When nothing matches, k is -1 and the
            // name becomes "#0".
            return "lettersNew(Clone)#" + (k + 1);
        }

        static void Spell(int[] letters)
        {
            // Tile is searched again for each letter, since a clicked tile leaves the row and the
            // indexes shift.
            foreach (int letter in letters) Do("click " + Tile(l => l == letter));
        }

        [Fact]
        public void ThreeSpelledLevelsWin()
        {
            Start("MainPixword");
            Do("wait 0.1");
            for (int round = 0; round < 3; round++)
            {
                // The level's word count is the number of children under its selector.
                int level = Level(), words = Find("selector" + level).transform.childCount;
                for (int n = 0; n < words; n++)
                {
                    // The selector's index gives the word the game currently asks for.
                    int word = (int)Index("selector" + level);
                    int[] letters = Word(level, word);
                    Spell(letters);
                    Do("wait 0.5");
                    // The slot name joins level, word and last letter position. For example, level
                    // 2, word 1 with five letters gives "214".
                    string slot = level + "" + word + (letters.Length - 1);
                    // The word counts as done once some tile sits exactly on its last slot.
                    Assert.Contains(Engine.Objects, t => t.name == "lettersNew(Clone)" && t.transform.position == Find(slot).transform.position);
                    Do("wait 0.3");
                }
                Do("wait 0.3");
                Assert.True(Find("winFrame" + level).activeSelf);
                Do("wait 3.8");
            }
            Do("wait 2");
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }

        [Fact]
        public void AnotherWordPickedAsAWordEndsKeepsItsLetters()
        {
            Start("MainPixword");
            Do("wait 0.1");
            int level = Level();
            int[] letters = Word(level, 0);
            Spell(letters);
            // Picking word 2 after finishing word 0 keeps the spelled tiles on top of the 11 that
            // the board holds.
            Do("click 2", "wait 1");
            Assert.Equal(2u, Index("selector" + level));
            Assert.Equal(letters.Length + 11, Engine.Objects.Count(g => g.name == "lettersNew(Clone)"));
            NoErrors();
        }

        [Fact]
        public void WrongTilesCostLivesAndAnotherWordStartsOver()
        {
            Start("MainPixword");
            Do("wait 0.1");
            int level = Level();
            int[] letters = Word(level, 0);
            Do("click 0");
            Spell(letters.Take(2).ToArray());
            string wrong = Tile(l => !letters.Contains(l));
            // The same wrong tile clicked twice costs one life and stays in the row.
            Do("click " + wrong, "click " + wrong, "wait 0.6");
            Assert.Equal(1, Count("bad click"));
            Assert.Equal(-4.54f, Find(wrong).transform.position.y, 3);
            Assert.Equal(0, Count("destroy trash"));
            // Switching words with letters half placed logs "destroy trash" once and brings the
            // board back to 11 tiles.
            Do("click 2");
            Assert.Equal(1, Count("destroy trash"));
            Assert.Equal(2u, Index("selector" + level));
            Assert.Equal(11, Engine.Objects.Count(g => g.name == "lettersNew(Clone)"));
            letters = Word(level, 2);
            // The second search starts at the first tile's 1-based number, which as a 0-based
            // start skips past that tile.
            string first = Tile(l => !letters.Contains(l)), second = Tile(l => !letters.Contains(l), int.Parse(first.Split('#')[1]));
            Do("click " + first, "click " + second);
            Assert.True(Logged("die(0): game lost"));
            Spell(letters.Take(1).ToArray());
            Assert.Equal(2, Count("ok"));
            NoErrors();
        }
    }
}
