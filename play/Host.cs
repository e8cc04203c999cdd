/*
 * Drives a loaded game from text commands. Start resets Engine with a seed and loads the built
 * scene. Each Execute call then splits a line into words, checks it against Commands and hands the
 * arguments to Engine, turning names into objects through Find. It returns the text to print, or
 * null for nothing, and a failed lookup or parse comes back as its message.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using EduUtils.Visual;
using UnityEngine;

namespace Play
{
    /// <summary>Unity's part at run time: starts a game's scene and carries out the commands that
    /// README lists (wait, click, mouse, press, trigger, stay, exit, collide, send, show).</summary>
    public static class Host
    {
        /// <summary>
        /// Also the usage table: Execute counts the words of the matching entry, so a new command
        /// needs an entry here with one placeholder per argument and a case in the switch.
        /// </summary>
        public const string Commands = "wait S, click NAME, mouse X Y, press KEY, trigger A B, stay A B, exit A B, collide A B, send NAME METHOD, show NAME";

        public static void Start(string game, int seed)
        {
            // Runs before Scenes.Build, which is evaluated as Load's argument, so the scene's
            // objects are made after the reset.
            Engine.Reset(seed);
            Engine.Load(Scenes.Build(game));
        }

        /// <summary>Carries out one command line; returns the line to print, or null.</summary>
        public static string Execute(string line)
        {
            // A name with spaces is written in double quotes: trigger "spine (1)" "balloons(Clone)".
            string[] w = Regex.Matches(line, "\"[^\"]*\"|[^\\s\"]+").Select(m => m.Value).TakeWhile(x => !x.StartsWith("#")).Select(x => x.Trim('"')).ToArray();
            // A blank line, or one whose first word starts with #, gives no words and prints
            // nothing.
            if (w.Length == 0) return null;
            string usage = Commands.Split(", ").FirstOrDefault(c => c.Split(' ')[0] == w[0]);
            if (usage == null) return "unknown command '" + w[0] + "'; known: " + Commands;
            // The count includes the command word: "mouse X Y" needs three, so "mouse 1" prints
            // its usage; a quoted name counts as one word.
            if (w.Length != usage.Split(' ').Length) return "usage: " + usage;
            try
            {
                switch (w[0])
                {
                    case "wait":
                        // Invariant culture, so "0.5" reads the same whatever the machine's
                        // locale.
                        Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                        return null;
                    case "click":
                        Engine.Click(Find(w[1], true));
                        return null;
                    case "mouse":
                        Engine.MoveMouse(new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0));
                        return null;
                    case "press":
                        // Case is ignored, so "space" names KeyCode.Space; an unknown key throws
                        // ArgumentException, which is answered below.
                        Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                        return null;
                    case "trigger":
                    case "stay":
                    case "exit":
                        string message = w[0] == "trigger" ? "OnTriggerEnter2D" : w[0] == "stay" ? "OnTriggerStay2D" : "OnTriggerExit2D";
                        Engine.Trigger(Find(w[1], true), Find(w[2], true), message);
                        return null;
                    case "collide":
                        Engine.Collide(Find(w[1], true), Find(w[2], true));
                        return null;
                    case "send":
                        return Engine.Send(Find(w[1], true), w[2]) ? null : "no behaviour of " + w[1] + " has " + w[2];
                    case "show":
                        return Show(Find(w[1], false));
                }
                return null;
            }
            catch (ArgumentException e)
            {
                // Returned as the printed line, so a bad name or key leaves Program's read loop
                // running.
                return e.Message;
            }
            catch (FormatException e)
            {
                return e.Message;
            }
        }

        /// <summary>NAME is the first active object of that name, NAME#2 the second; show also
        /// finds inactive ones.</summary>
        public static GameObject Find(string name, bool activeOnly)
        {
            int index = 1;
            int hash = name.LastIndexOf('#');
            // hash > 0 keeps a name that starts with # whole; "spine#2" becomes name "spine" with
            // index 2.
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index)) name = name.Substring(0, hash);
            // Active objects sort first, so with activeOnly false NAME#N counts active matches
            // before inactive ones.
            GameObject[] found = Engine.Objects.Where(g => g.name == name).OrderByDescending(g => g.activeInHierarchy).ToArray();
            if (activeOnly) found = found.Where(g => g.activeInHierarchy).ToArray();
            if (index < 1 || index > found.Length) throw new ArgumentException("no " + (activeOnly ? "active " : "") + "object named " + name + (index > 1 ? " #" + index : ""));
            // The index is 1-based: NAME alone is index 1, the first match.
            return found[index - 1];
        }

        public static string Show(GameObject go)
        {
            string s = go.name + ": active " + go.activeInHierarchy + ", position " + go.transform.position;
            ObjectSequence seq = go.GetComponent<ObjectSequence>();
            if (seq != null) s += ", index " + seq.CurrentChildIndex;
            Animator animator = go.GetComponent<Animator>();
            // A disabled animator still reports its last state, marked as stopped.
            if (animator != null) s += ", animator " + (animator.enabled ? animator.state : "stopped at " + animator.state);
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null) s += ", color " + sprite.color;
            Rigidbody2D body = go.GetComponent<Rigidbody2D>();
            if (body != null) s += ", velocity " + body.velocity;
            return s;
        }
    }
}
