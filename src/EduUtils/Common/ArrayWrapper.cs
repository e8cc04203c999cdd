/*
 * Holds an array in a serializable class, so Unity's serializer can store it as an object field.
 */
using System;

namespace EduUtils.Common
{
    [Serializable]
    public class ArrayWrapper<T>
    {
        [UnityEngine.SerializeField]
        public T[] Items;
    }
}
