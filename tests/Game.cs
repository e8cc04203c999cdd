using System.Linq;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts a game's scene from play, as `play` does, and types its commands.</summary>
    public static class Game
    {
        public static void Start(string game, int seed = 1)
        {
            Engine.Echo = false;
            Host.Start(game, seed);
        }

        /// <summary>Empty engine for rule tests that build their own objects.</summary>
        public static void Empty()
        {
            Engine.Echo = false;
            Engine.Reset(1);
            Engine.Load("Empty");
        }

        /// <summary>Types the commands; as in play, none is typed after the game has ended.</summary>
        public static void Do(params string[] commands)
        {
            foreach (string c in commands.TakeWhile(c => !Engine.Ended))
            {
                string message = Host.Execute(c);
                Assert.True(message == null || c.StartsWith("show"), c + ": " + message);
            }
        }

        public static GameObject Find(string name)
        {
            return Host.Find(name, false);
        }

        public static T Get<T>(string name)
        {
            return Find(name).GetComponent<T>();
        }

        public static uint Index(string name)
        {
            return Get<EduUtils.Visual.ObjectSequence>(name).CurrentChildIndex;
        }

        public static bool Logged(string line)
        {
            return Engine.Output.Contains(line);
        }

        public static int Count(string line)
        {
            return Engine.Output.Count(l => l == line);
        }

        /// <summary>No exception came out of the game's scripts.</summary>
        public static void NoErrors()
        {
            Assert.Empty(Engine.Errors);
        }
    }
}
