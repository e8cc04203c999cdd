/*
 * Builds the litter scene, camera first: a bomb prefab with its radius and explosion, three prefab
 * sequences of animals, bugs and litter whose children carry colliders, the lives HUD and sounds.
 */
using EduUtils.Visual;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>Litter falls and creatures pass; the bomb, clicked, follows the mouse and,
        /// clicked again, explodes half a second later.</summary>
        public static void Garbage()
        {
            MainCamera();
            Garbage game = Add<Garbage>("SCRIPT");
            game.bombPref = Prefab("bombPref");
            BombCheck bomb = game.bombPref.AddComponent<BombCheck>();
            bomb.radius = Prefab("radius");
            bomb.bomb = game.bombPref;
            bomb.boomEffect = Effect("boomEffect");
            // The explosion's collider is 3 by 3 units.
            bomb.boomEffect.AddComponent<BoxCollider2D>().size = new Vector2(3, 3);
            bomb.boomFX = Clip("boomFX");
            // bombPref is a prefab, so its parent is the Prefabs holder, and the three sequences
            // go there too.
            Transform holder = game.bombPref.transform.parent;
            game.animals = ColliderSeq("animals", new[] { "ursul", "lup", "arici", "vulpe" }, holder);
            game.bugz = ColliderSeq("bugz", new[] { "bug0", "bug1", "bug2", "bug3" }, holder);
            string[] litter = new string[10];
            for (int i = 0; i < 10; i++) litter[i] = "Deseu" + i;
            game.garbages = ColliderSeq("garbages", litter, holder);
            game.lifeHUD = Lives();
            game.bg = Clip("bg", 60);
            game.badFX = Clip("badFX");
        }

        /// <summary>A prefab ObjectSequence (under holder) whose children, renamed, carry colliders.</summary>
        static GameObject ColliderSeq(string name, string[] children, Transform holder)
        {
            // Seq first names the children NAME-0, NAME-1 and so on; the loop renames child i to
            // children[i], so animals-2 becomes arici.
            ObjectSequence seq = Seq(name, children.Length);
            for (int i = 0; i < children.Length; i++)
            {
                GameObject child = seq.transform.GetChild(i).gameObject;
                child.name = children[i];
                child.AddComponent<BoxCollider2D>();
            }
            // Reparented only after the children are built, since Seq makes the sequence at the
            // root.
            seq.transform.SetParent(holder);
            return seq.gameObject;
        }
    }
}
