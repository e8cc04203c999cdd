/*
 * Builds the birdhouse scene: three selectable sets of fifteen parts in a row at y = -3, then a
 * colored and an outline copy of every part, plus up and down buttons, the lives HUD and sounds.
 */
using EduUtils.Events;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The birdhouse: three selectable sets of "part1".."part15" (made first, so that
        /// "part7" names the shown selectable one), then the coloured and outlined parts.</summary>
        public static void BirdHouseBuilder()
        {
            BirdHouseBuilder game = Add<BirdHouseBuilder>("SCRIPT");
            game.selectableParents = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                game.selectableParents[i] = Obj("selectable" + i, null, -3 + 3 * i, -3);
                // Each name part1..part15 ends up on five objects, three selectable, one colored
                // and one outline; the others are reached with "#N" in commands.
                for (int p = 1; p <= 15; p++) Add<SpriteRenderer>("part" + p, game.selectableParents[i]).gameObject.AddComponent<SelectableHousePart>();
            }
            game.coloredParent = Obj("colored", null, 0, 2);
            game.outlineParent = Obj("outline", null, 0, 2);
            for (int p = 1; p <= 15; p++)
            {
                // The colored and outline copies of a part share the same local position, p·0.1
                // up.
                Add<HousePart>("part" + p, game.coloredParent, 0, p * 0.1f);
                Add<HousePart>("part" + p, game.outlineParent, 0, p * 0.1f);
            }
            game.upButton = Add<MouseEventSystem>("upButton", null, 6, -2);
            game.downButton = Add<MouseEventSystem>("downButton", null, 6, -4);
            game.moveAnim = Obj("moveAnim", null, 0, -3);
            game.lifeHUD = Lives();
            game.bg = Clip("bg", 60);
            game.goodFX = Clip("goodFX");
            game.badFX = Clip("badFX");
        }
    }
}
