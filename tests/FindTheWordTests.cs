/*
 * Solves FindTheWord by finding each target word on the shown letter grid and clicking its letters
 * in order. It then checks the ok and nem ok counts, lives and the _2dxFX_ColorRGB effects. Grid
 * picks the one active lvl object, and Search walks straight lines across its child letters. Click
 * turns a Transform into a NAME#N command, so the right one of several same-named letters is
 * clicked.
 */
using System.Linq;
using System.Text.RegularExpressions;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class FindTheWordTests
    {
        static GameObject Grid()
        {
            // Exactly one of lvl0 to lvl3 must be active, or Single throws.
            return Enumerable.Range(0, 4).Select(l => Find("lvl" + l)).Single(g => g.activeSelf);
        }

        /// <summary>The letters that spell word in a straight line of the shown grid.</summary>
        static Transform[] Search(string word)
        {
            // Splits the word into letter names, each a capital with an optional digit: "AB2C"
            // gives A, B2 and C.
            string[] names = Regex.Matches(word, "[A-Z][0-9]?").Select(m => m.Value).ToArray();
            Transform[] letters = Grid().transform.Cast<Transform>().ToArray();
            foreach (Transform first in letters.Where(t => t.name == names[0]))
                foreach (Transform next in letters.Where(t => t.name == names[1] && (t.position - first.position).magnitude < 2.1f))
                {
                    Vector3 step = next.position - first.position;
                    // Letter k must lie within 0.35 of first + step * k. FirstOrDefault yields
                    // null when none does, and that rejects the line.
                    Transform[] path = names.Select((n, k) => letters.FirstOrDefault(t => t.name == n && (t.position - first.position - step * k).magnitude < 0.35f)).ToArray();
                    if (path.All(t => t != null)) return path;
                }
            // Null when no straight line spells the word; the foreach in the caller would then
            // throw.
            return null;
        }

        /// <summary>Clicks this very letter: NAME#N among the active objects of its name.</summary>
        static void Click(Transform letter)
        {
            // N is 1-based, counted over active objects of that name in Engine.Objects order.
            int n = Engine.Objects.Where(g => g.name == letter.name && g.activeInHierarchy).ToList().IndexOf(letter.gameObject) + 1;
            Do("click " + letter.name + "#" + n);
        }

        static string Word(int slot)
        {
            // The target word for a slot is the name of that ObjectSequence's current child.
            return Get<ObjectSequence>("word" + slot).CurrentChild.name;
        }

        [Fact]
        public void TwoRoundsOfFourWordsWin()
        {
            Start("FindTheWord", 1);
            for (int round = 0; round < 2; round++)
            {
                // The 2.2-second wait comes before each round's words are read.
                Do("wait 2.2");
                if (round == 1)
                {
                    // lvl2's K comes without a color effect; its click is judged all the same.
                    Do("click K");
                    Assert.Equal(0.5f, Get<_2dxFX_ColorRGB>("K")._ColorR);
                }
                for (int slot = 0; slot < 4; slot++)
                {
                    Assert.False(Find("bif" + slot).activeSelf);
                    foreach (Transform letter in Search(Word(slot))) Click(letter);
                    Assert.True(Find("bif" + slot).activeSelf);
                }
            }
            // Over both rounds, eight words in all, 36 ok lines are expected.
            Assert.Equal(36, Count("ok"));
            Assert.True(Logged("die(1): game won"));
            // The one nem ok pos line comes from the K click, which also costs the one life lost.
            Assert.Equal(1, Count("nem ok pos"));
            Assert.Equal(2, Get<LifeHUD>("lifeHUD").lifes);
            NoErrors();
        }

        [Fact]
        public void WrongLettersTurnRedCostLivesAndClearOnClick()
        {
            Start("FindTheWord");
            Do("wait 0.1");
            _2dxFX_ColorRGB x = Get<_2dxFX_ColorRGB>("X");
            Do("click X");
            // A first click on X turns its effect on with red 0.5 and green -0.2. A second click
            // turns it off, and only one life is lost.
            Assert.True(x.enabled && x._ColorR == 0.5f && x._ColorG == -0.2f);
            Do("click X");
            Assert.False(x.enabled);
            Assert.Equal(2, Get<LifeHUD>("lifeHUD").lifes);
            // A word's letters count only in order: its second letter first is wrong.
            Transform[] word = Search(Word(0));
            Click(word[1]);
            Click(word[0]);
            // After the out-of-order click, the first letter shows green 0.5.
            Assert.Equal(0.5f, word[0].GetComponent<_2dxFX_ColorRGB>()._ColorG);
            Assert.Equal(2, Count("bad click"));
            // This K click brings the nem ok count to 3 and ends the game.
            Do("click K");
            Assert.Equal(3, Count("nem ok"));
            Assert.True(Logged("die(0): game lost"));
            NoErrors();
        }
    }
}
