// Stand-in for Unity's UnityEngine.Object, written for this project: names, instance ids,
// Destroy and Instantiate; a destroyed object compares equal to null as in Unity.
using System;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (other != null && ReferenceEquals(o, null)) return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Unity also has an overload that takes a delay in seconds; this stub does not.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.DestroyNow(obj);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, position, rotation);
        }
    }
}
