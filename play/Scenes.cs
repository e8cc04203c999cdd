using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Play
{
    /// <summary>The scenes, built in code: one static method a game or character, named as its
    /// script's class (in Scenes/); one that returns a string names its scene so. Helpers make the
    /// objects the scripts look up.</summary>
    public static partial class Scenes
    {
        static MethodInfo[] Builders
        {
            get { return typeof(Scenes).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.GetParameters().Length == 0 && (m.ReturnType == typeof(void) || m.ReturnType == typeof(string))).ToArray(); }
        }

        public static string[] Names
        {
            get { return Builders.Select(m => m.Name).OrderBy(n => n, StringComparer.Ordinal).ToArray(); }
        }

        public static bool Has(string game)
        {
            return Builders.Any(m => m.Name == game);
        }

        /// <summary>Builds the game's scene; returns the scene's name.</summary>
        public static string Build(string game)
        {
            return (string)Builders.First(m => m.Name == game).Invoke(null, null) ?? game;
        }

        /// <summary>A new object, under parent when one is given, at a local position.</summary>
        static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        /// <summary>An object with a component of type T.</summary>
        static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component
        {
            return Obj(name, parent, x, y).AddComponent<T>();
        }

        /// <summary>Holds the prefabs: inactive, so its templates get no messages, while their
        /// clones come out active.</summary>
        static GameObject MakePrefabs()
        {
            GameObject holder = new GameObject("Prefabs");
            holder.SetActive(false);
            return holder;
        }

        /// <summary>A prefab: a template kept under the inactive Prefabs holder.</summary>
        static GameObject Prefab(string name)
        {
            GameObject holder = Engine.Objects.FirstOrDefault(g => g.name == "Prefabs") ?? MakePrefabs();
            return Obj(name, holder);
        }

        /// <summary>A silent clip of the given length.</summary>
        static AudioClip Clip(string name, float seconds = 1f)
        {
            return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
        }

        /// <summary>An ObjectSequence with count children named NAME-0, NAME-1, ...</summary>
        static EduUtils.Visual.ObjectSequence Seq(string name, int count, GameObject parent = null, float x = 0, float y = 0)
        {
            GameObject go = Obj(name, parent, x, y);
            for (int i = 0; i < count; i++) Obj(name + "-" + i, go);
            return go.AddComponent<EduUtils.Visual.ObjectSequence>();
        }

        /// <summary>The main camera at z = -10, with EDUCam.</summary>
        static Camera MainCamera()
        {
            Camera cam = Add<Camera>("Main Camera", null, 0, 0);
            cam.transform.position = new Vector3(0, 0, -10);
            cam.gameObject.AddComponent<EduUtils.Common.EDUCam>();
            return cam;
        }

        /// <summary>A white fade: an inactive, transparent sprite.</summary>
        static SpriteRenderer WhiteFade(string name)
        {
            SpriteRenderer fade = Add<SpriteRenderer>(name);
            fade.color = new Color(1, 1, 1, 0);
            fade.gameObject.SetActive(false);
            return fade;
        }

        /// <summary>A LifeHUD with one child a life, life-0 to life-2: a lost life's child is
        /// hidden.</summary>
        static EduUtils.GameUtil.LifeHUD Lives()
        {
            EduUtils.GameUtil.LifeHUD hud = Add<EduUtils.GameUtil.LifeHUD>("lifeHUD");
            for (int i = 0; i < hud.lifes; i++) Obj("life-" + i, hud.gameObject, i, 0);
            return hud;
        }

        /// <summary>An effect prefab: a ParticleSystem that cleans itself up.</summary>
        static GameObject Effect(string name)
        {
            GameObject fx = Prefab(name);
            fx.AddComponent<ParticleSystem>();
            fx.AddComponent<EduUtils.Visual.ParticleSystemCleaner>();
            return fx;
        }
    }
}
