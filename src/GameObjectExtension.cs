/*
 * Adds GetOrAddComponent to GameObject, returning an existing component of type T or adding one
 * when none is found.
 */
using EduUtils.Common;
using UnityEngine;

public static class GameObjectExtension
    {
        public static T GetOrAddComponent<T> (this GameObject target) where T : Component
        {
            T ret = target.GetComponent<T>();
            if (ret != null)
            {
                return ret;
            }

            return target.AddComponent<T>();
        }
    }
