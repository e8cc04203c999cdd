/*
 * Plays the Afinata scene through the Game helpers. One test clicks the plant part that each of
 * six spoken sentences names and expects a win. The other clicks during the voice and clicks wrong
 * parts, then expects three misses counted and a loss.
 */
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class AfinataTests
    {
        /// <summary>Sentences 0-5 are two a part (0-2), 6-8 one a part (3-5).</summary>
        static string Part()
        {
            uint sentence = Index("sentences");
            // Unsigned division pairs the first six sentences: sentence 5 gives part 2, while
            // sentence 7 gives part 4.
            return (sentence < 6 ? sentence / 2 : sentence - 3).ToString();
        }

        [Fact]
        public void SixNamedPartsWin()
        {
            Start("Afinata");
            for (int round = 0; round < 6; round++)
            {
                Do("wait 2.9");
                string part = Part();
                Do("click " + part);
                Assert.True(Get<_2dxFX_Outline>("plantPart" + part).enabled);
                Assert.Equal("good_tino", Get<UnityEngine.Animator>("tino").state);
                Do("wait 2");
            }
            Assert.Equal(6, Count("ok"));
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }

        [Fact]
        public void ClicksWaitForTheVoiceAndWrongPartsCostLives()
        {
            Start("Afinata");
            Do("wait 0.5");
            // Any part but the named one: part 0 unless the named part is 0.
            string part = Part(), wrong = part == "0" ? "1" : "0";
            Do("click " + part, "click reloadSound");
            Assert.Equal(0, Count("ok"));
            Assert.Equal(0, Count("reloadSound"));
            Do("wait 2.4", "click reloadSound", "click " + wrong, "click " + wrong);
            Assert.Equal(1, Count("reloadSound"));
            Assert.Equal(1, Count("nem ok"));
            Assert.Equal("bad_tino", Get<UnityEngine.Animator>("tino").state);
            Do("click " + part, "wait 2", "wait 2.9");
            part = Part();
            wrong = part == "0" ? "1" : "0";
            // Two wrong parts in one round, one from 0 or 1 and one from 4 or 5, both different
            // from the named part.
            Do("click " + wrong, "click " + (part == "5" ? "4" : "5"));
            Assert.Equal(3, Count("nem ok"));
            Assert.True(Logged("die(0): game lost"));
            NoErrors();
        }
    }
}
