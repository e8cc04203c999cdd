/*
 * Plays the Umbrela scene, a grid of four sums whose two-digit answers are dialled in with up and
 * down arrows and confirmed with a pink button per row. Results computes the four answers from the
 * shown numbers and signs, and Set dials them in. The tests solve two screens, and check locked
 * rows, re-judging only after a digit changes, and the loss.
 */
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class UmbrelaTests
    {
        /// <summary>
        /// The confirm button for each row, in row order.
        /// </summary>
        static readonly string[] Buttons = { "bifa rosie", "bifa rosie (1)", "bifa rosie (2)", "bifa rosie (3)" };

        static int Nr(string tens, string units)
        {
            return (int)(Index(tens) * 10 + Index(units));
        }

        /// <summary>Rows: nr11 symb1 nr12, nr21 + nr22, nr11 symb3 nr21, nr12 + nr22 (sign 0 is
        /// plus, 1 minus).</summary>
        static int[] Results()
        {
            int n11 = Nr("nr11-0", "nr11-1"), n22 = Nr("nr22-0", "nr22-1"), n12 = (int)Index("nr12"), n21 = (int)Index("nr21");
            // For example, nr11 of 23, symb1 of 1 and nr12 of 4 give 19 for row 0.
            return new[] { Index("symb1") == 0 ? n11 + n12 : n11 - n12, n21 + n22, Index("symb3") == 0 ? n11 + n21 : n11 - n21, n12 + n22 };
        }

        /// <summary>Turns the row's two digits to value with the arrows.</summary>
        static void Set(int row, int value)
        {
            for (int d = 0; d < 2; d++)
            {
                // Row r uses totals 2r (tens) and 2r+1 (units). For example, row 1 set to 47 sets
                // total2 to 4 and total3 to 7.
                int i = 2 * row + d, digit = d == 0 ? value / 10 : value % 10;
                while (Index("total" + i) < digit) Do("click up" + i);
                while (Index("total" + i) > digit) Do("click down" + i);
            }
        }

        [Fact]
        public void TwoScreensOfRightSumsWin()
        {
            Start("Umbrela");
            for (int screen = 0; screen < 2; screen++)
            {
                Do("wait 0.1");
                int[] results = Results();
                for (int row = 0; row < 4; row++)
                {
                    Set(row, results[row]);
                    // The names contain spaces, so they are quoted.
                    Do("click \"" + Buttons[row] + "\"");
                    // A row answered right hides its button.
                    Assert.False(Find(Buttons[row]).activeSelf);
                }
                Do("wait 2.4");
                // The white sprite is opaque after the first screen only.
                Assert.Equal(screen == 0, Get<UnityEngine.SpriteRenderer>("white").color.a > 0.5f);
                Do("wait 0.7");
            }
            // Eight "ok" lines, one for each row on each screen.
            Assert.Equal(8, Count("ok"));
            Assert.Equal(2, Count("end round"));
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }

        [Fact]
        public void WrongSumsCostLivesAndSolvedRowsStayLocked()
        {
            Start("Umbrela");
            Do("wait 0.1");
            int[] results = Results();
            Set(0, results[0]);
            // A solved row ignores its arrows, so total0 keeps its tens digit.
            Do("click \"bifa rosie\"", "click up0");
            Assert.Equal(results[0] / 10, (int)Index("total0"));
            // Row 1's answer on row 2's button is wrong; once judged, that button waits for a new digit.
            Set(1, results[0]);
            // Clicking the same button again without a change is not judged a second time.
            Do("click \"bifa rosie (1)\"", "click \"bifa rosie (1)\"");
            Assert.Equal(1, Count("nem ok"));
            // Changing a digit and changing it back lets the button be judged again.
            Do("click up2", "click down2", "click \"bifa rosie (1)\"");
            // (results[3] + 1) % 100 always differs from the answer. For example, 99 becomes 0.
            Set(3, (results[3] + 1) % 100);
            Do("click \"bifa rosie (3)\"");
            Assert.Equal(3, Count("nem ok"));
            Assert.Equal(2, Count("bad click"));
            Assert.True(Logged("die(0): game lost"));
            NoErrors();
        }
    }
}
