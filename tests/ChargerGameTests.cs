/*
 * Drives the ChargerGame scene with typed clicks and waits, then checks its log lines, the lives
 * left and which lights are on. Each test restarts the scene with Start and types commands through
 * Do. Results are read back through Logged, Find, Get and the Lives helper.
 */
using EduUtils.GameUtil;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class ChargerGameTests
    {
        static int Lives()
        {
            // Reads the lifes field of the LifeHUD on the lifeHUD object. The winning test expects
            // the full count of 3.
            return Get<LifeHUD>("lifeHUD").lifes;
        }

        [Fact]
        public void KeepingThePropellersSpinningChargesTheBatteriesAndWins()
        {
            Start("ChargerGame");
            // Each round clicks all four propellers and waits 3.8 seconds. The loop stops once the
            // win line is logged. Because of the 10-round cap, a scene that never wins fails on
            // the asserts below instead of looping forever.
            for (int round = 0; round < 10 && !Logged("die(1): game won"); round++)
                Do("click elice0", "click elice1", "click elice2", "click elice3", "wait 3.8");
            Assert.True(Logged("end game GOOD"));
            Assert.Equal(3, Lives());
            Assert.False(Logged("die(0): game lost"));
            NoErrors();
        }

        [Fact]
        public void AFullBatteryLightsUp()
        {
            Start("ChargerGame");
            // battery1 starts at 5: one level a second while spinning, one less every three.
            for (int round = 0; round < 4 && !Logged("done : 1"); round++)
                Do("click elice1", "wait 3.9");
            Assert.True(Logged("done : 1"));
            Assert.True(Find("light10").activeSelf && Find("light11").activeSelf);
            Do("wait 0.1");
            Assert.Equal(-0.45f, Find("battery1").transform.position.x, 2);
            // A battery set above 10 shows both lights as it drains.
            Get<BatteryCharging>("battery3").batteryLevel = 12;
            Do("wait 3");
            Assert.True(Find("light30").activeSelf && Find("light31").activeSelf);
        }

        [Fact]
        public void SpinsThatRunOutCostLivesAndLockTheirPropeller()
        {
            Start("ChargerGame");
            // One spin of elice0 runs out after about 5 seconds and costs a life, so lives drop
            // from 3 to 2.
            Do("click elice0", "wait 5.1");
            Assert.Equal(2, Lives());
            // A second click on the same propeller after its spin ran out costs nothing, because
            // that propeller is now locked.
            Do("click elice0", "wait 5.1");
            Assert.Equal(2, Lives());
            // Clicked again while it spins, a propeller goes on for five more seconds.
            Do("click elice1", "wait 4", "click elice1", "wait 4");
            Assert.Equal(2, Lives());
            // The second click at 4 s keeps elice1 spinning until 9 s, so lives are still 2 at 8
            // s. After 1.1 more seconds that spin runs out (2 to 1), and elice2 running out takes
            // the last life (1 to 0).
            Do("wait 1.1", "click elice2", "wait 5.1");
            Assert.Equal(0, Lives());
            Assert.True(Logged("die(0): game lost"));
            Assert.False(Logged("die(1): game won"));
            NoErrors();
        }
    }
}
