/*
 * A serializable wrapper around a flat array that adds a Length and an indexer. It can be
 * enumerated with foreach, yielding each element as an object.
 */
using System;
using System.Collections;

namespace EduUtils.Common
{
    [Serializable]
    public class MultiDimensionalArray<T> : IEnumerable
    {
        public T[] elements;

        public MultiDimensionalArray(int size)
        {
            elements = new T[size];
        }

        public int Length
        {
            get
            {
                return elements.Length;
            }
        }

        public T this[int index]
        {
            get
            {
                // A read outside the array is rethrown with the bad index added to the message.
                // Writes throw without the index.
                try
                {
                    return elements[index];
                }
                catch (IndexOutOfRangeException e)
                {
                    throw new IndexOutOfRangeException(e.Message + "(" + index + ")");
                }
            }
            set
            {
                elements[index] = value;
            }
        }

        

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < Length; i++)
            {
                yield return this[i];
            }
        }
    }
}
