/*
 * Plays the MainTermostat scene, where the player sets a second term with plus and minus and
 * confirms it with OK. Shown reads two-digit values from digit sprites. The win test computes the
 * term for seven rounds. The loss test confirms a wrong value three times.
 */
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class MainTermostatTests
    {
        static int Shown(string name)
        {
            // For example, frames 3 and 8 give 38.
            return (int)(Index(name + "0") * 10 + Index(name + "1"));
        }

        [Fact]
        public void SevenRightTermsWin()
        {
            Start("MainTermostat");
            for (int round = 0; round < 7; round++)
            {
                Do("wait 1.1");
                int first = Shown("firstTerm"), end = Shown("endTerm");
                // jelek 0 means the term is end minus first, otherwise first minus end. For
                // example, first 12, end 19 and jelek 0 give seven plus clicks up from zero.
                int second = Index("jelek") == 0 ? end - first : first - end;
                for (int i = 0; i < second; i++) Do("click plusBtn");
                Do("click okBtn", "wait 2.1");
            }
            Assert.Equal(7, Count("ok"));
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }

        [Fact]
        public void WrongTermsCostLivesUntilTheGameIsLost()
        {
            Start("MainTermostat");
            Do("wait 1.1");
            // Plus then minus brings the value back to 0 while still changing the digit, so the
            // first OK is judged.
            Do("click plusBtn", "click minusBtn");
            for (int life = 0; life < 3; life++)
            {
                // 0 is never the second term (1..9); each change of digit lets OK count again.
                Do("click okBtn", "click plusBtn", "click minusBtn");
            }
            // Three wrong answers are logged, but only two "bad click" lines come before the loss.
            Assert.Equal(3, Count("nem ok"));
            Assert.Equal(2, Count("bad click"));
            Assert.True(Logged("die(0): game lost"));
            NoErrors();
        }
    }
}
