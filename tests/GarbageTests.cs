/*
 * Plays Garbage by moving the mouse, clicking the live bomb and firing its blast's triggers on
 * litter or creatures. It then checks blast and bad-click counts, lives and the end line. Bomb
 * finds the current bomb by its BombCheck component, because each new bomb's name grows. Shown and
 * the litter query read the current ObjectSequence child, the piece on screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class GarbageTests
    {
        /// <summary>The live bomb: each new one is a clone of the last, X(Clone)(Clone)...</summary>
        static string Bomb()
        {
            // First throws when no active bomb exists.
            return Engine.Objects.First(g => g.activeInHierarchy && g.GetComponent<BombCheck>() != null).name;
        }

        /// <summary>The shown child of the first live object of that name.</summary>
        static GameObject Shown(string name)
        {
            GameObject go = Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
            // Null when no live object has that name, so callers can fall back with ??.
            return go == null ? null : go.GetComponent<EduUtils.Visual.ObjectSequence>().CurrentChild;
        }

        /// <summary>Drops the following bomb on the point and lets it explode.</summary>
        static void Drop(Vector3 at)
        {
            // Invariant formatting writes the coordinates with a dot as the decimal mark, whatever
            // the culture.
            Do(System.FormattableString.Invariant($"mouse {at.x} {at.y}"), "wait 0.1", "click " + Bomb(), "wait 0.5");
        }

        [Fact]
        public void FifteenPiecesOfLitterBlownUpWin()
        {
            Start("Garbage");
            Do("wait 0.1");
            Do("click " + Bomb());
            // Game time of 100 seconds caps the loop, in case the win never comes.
            while (!Logged("die(1): game won") && Time.time < 100)
            {
                // The last blast takes two pieces of litter at once, 16 in all.
                int take = Count("szemet boom") == 14 ? 2 : 1;
                GameObject[] litter = Engine.Objects.Where(g => g.name == "garbages(Clone)" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<EduUtils.Visual.ObjectSequence>().CurrentChild)
                    .Where(l => l.transform.position.y <= 3.5f).GroupBy(l => l.name).Select(n => n.First()).Take(take).ToArray();
                // Waits and looks again when too few pieces are in reach.
                if (litter.Length < take) { Do("wait 0.5"); continue; }
                Drop(litter[0].transform.position);
                Do(litter.Select(l => "trigger boomEffect(Clone) " + l.name).Append("wait 0.1").ToArray());
            }
            Assert.Equal(16, Count("szemet boom"));
            Assert.Equal(0, Count("bad click"));
            Assert.True(Logged("die(1): game won"));
            NoErrors();
        }

        [Fact]
        public void CreaturesHitAndLitterReachingTheBottomCostLives()
        {
            Start("Garbage");
            Do("wait 0.1");
            string first = Bomb();
            Do("click " + first, "mouse 0 4.5", "wait 0.1", "click " + first, "wait 1");
            Assert.Equal(first, Bomb());
            // Comparing ToString strings compares the rounded, printed coordinates.
            Assert.Equal(new Vector3(0, 4.5f, 0).ToString(), Find(first).transform.position.ToString());
            GameObject creature = Shown("bugz(Clone)") ?? Shown("animals(Clone)");
            Drop(creature.transform.position);
            // Firing the blast on the same creature twice costs one life and logs one bad click.
            Do("trigger boomEffect(Clone) " + creature.name, "wait 0.1", "trigger boomEffect(Clone) " + creature.name);
            Assert.Equal(1, Count("bad click"));
            Assert.Equal(2, Get<EduUtils.GameUtil.LifeHUD>("lifeHUD").lifes);
            Assert.Equal(0, Find(Bomb()).transform.position.z);
            // Over 14 seconds, litter reaching the bottom costs the remaining lives.
            Do("wait 14");
            Assert.Equal(2, Count("bad click"));
            Assert.True(Logged("die(0): game lost"));
            NoErrors();
        }
    }
}
