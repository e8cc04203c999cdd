/*
 * Builds the charger scene: four batteries with two lights each and four propellers above them,
 * each propeller linked to its battery and to the game, plus lives and sounds.
 */
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>Propellers "elice0".."elice3" above their batteries "battery0".."battery3"
        /// (lights "light00", "light01", ...); a battery slides right as it charges.</summary>
        public static void ChargerGame()
        {
            ChargerGame game = Add<ChargerGame>("SCRIPT");
            // Starting levels per battery: battery0 3, battery1 5, battery2 2, battery3 4.
            int[] levels = { 3, 5, 2, 4 };
            for (int i = 0; i < 4; i++)
            {
                BatteryCharging battery = Add<BatteryCharging>("battery" + i, null, -6 + 4 * i, -2);
                // Light names join battery and light digits: battery 2 gets light20 and light21,
                // at local x -0.5 and 0.5.
                for (int k = 0; k < 2; k++) battery.lights[k] = Obj("light" + i + k, battery.gameObject, -0.5f + k, 0);
                battery.batteryLevel = levels[i];
                game.batteries[i] = battery.gameObject;
                OnEliceCode elice = Add<OnEliceCode>("elice" + i, null, -6 + 4 * i, 2);
                elice.myBattery = battery.gameObject;
                elice.reference = game;
                elice.clickFX = Clip("clickFX");
                game.elice[i] = elice.gameObject;
            }
            game.lifeHUD = Lives();
            game.bg = Clip("bg", 60);
            game.endFX = Clip("endFX");
        }
    }
}
