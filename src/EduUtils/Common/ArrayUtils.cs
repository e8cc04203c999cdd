/*
 * Static helpers for arrays and lists: in-place shuffles, comparison, intersection, printing,
 * duplicate checks and concatenation. randomize and randomizeList store each swap target in the
 * shared static lastOrder. The SameOrder methods replay those swaps so a parallel collection ends
 * up permuted the same way. The replay needs a prior shuffle of a collection of the same length.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Common
{
    public class ArrayUtils
    {
        /// <summary>
        /// Written by every randomize or randomizeList call, so the most recent shuffle of any
        /// array or list is the one the SameOrder methods replay.
        /// </summary>
        public static int[] lastOrder = null;

        public static void randomize<T>(ref T[] arrToRandomize)
        {
            lastOrder = new int[arrToRandomize.Length];
            
            for (int t = 0; t < arrToRandomize.Length; t++ )
            {
                T tmp = arrToRandomize[t];
                // Swaps index t with a random index anywhere in the array, and records it. For
                // length 3 with lastOrder [2,0,2], the swaps are 0↔2, then 1↔0, then 2↔2.
                int r = UnityEngine.Random.Range(0, arrToRandomize.Length);
                lastOrder[t] = r;
                arrToRandomize[t] = arrToRandomize[r];
                arrToRandomize[r] = tmp;
            }
        }

        public static void randomizeList<T>(ref List<T> listToRandomize)
        {
            lastOrder = new int[listToRandomize.Count];

            for (int t = 0; t < listToRandomize.Count; t++)
            {
                T tmp = listToRandomize[t];
                int r = UnityEngine.Random.Range(0, listToRandomize.Count);
                lastOrder[t] = r;
                listToRandomize[t] = listToRandomize[r];
                listToRandomize[r] = tmp;
            }
        }

        public static void randomizeSameOrder<T>(ref T[] arrToRandomize)
        {
            // Throws if no shuffle has run yet, or if the length differs from the last one.
            // Replaying swaps on another length would step outside the array or leave elements
            // unmoved.
            if (lastOrder == null)
            {
                throw new Exception("You need to use randomize first to use randomizeSameOrder!");
            }

            if (lastOrder.Length != arrToRandomize.Length)
            {
                throw new Exception("The given array needs to be same length as previously randomized array!");
            }

            // The swaps must run in the same order as in randomize for both arrays to get the same
            // permutation.
            for (int t = 0; t < arrToRandomize.Length; t++)
            {
                T tmp = arrToRandomize[t];
                int r = lastOrder[t];
                arrToRandomize[t] = arrToRandomize[r];
                arrToRandomize[r] = tmp;
            }
        }

        public static void randomizeListSameOrder<T>(ref List<T> listToRandomize)
        {
            if (lastOrder == null)
            {
                throw new Exception("You need to use randomize first to use randomizeListSameOrder!");
            }

            if (lastOrder.Length != listToRandomize.Count)
            {
                throw new Exception("The given list needs to be same length as previously randomized list!");
            }

            for (int t = 0; t < listToRandomize.Count; t++)
            {
                T tmp = listToRandomize[t];
                int r = lastOrder[t];
                listToRandomize[t] = listToRandomize[r];
                listToRandomize[r] = tmp;
            }
        }

        public static void printArray<T>(T[] arrToPrint)
        {
            Debug.Log(ArrayToString(arrToPrint));
        }
        
        public static void printList<T>(List<T> arrToPrint)
        {
            Debug.Log(ArrayToString(arrToPrint.ToArray()));
        }

        /// <summary>
        /// Only checks that each element of array1 appears somewhere in array2. Counts are not
        /// matched, so [1,1,2] and [1,2,2] compare as true. Two empty arrays also compare as true.
        /// </summary>
        public static bool compareArrays<T>(T[] array1, T[] array2)
        {
            if (array1.Length != array2.Length)
            {
                return false;
            }

            for (int t = 0; t < array1.Length; t++)
            {
                if (Array.IndexOf(array2, array1[t]) == -1)
                {
                    return false;
                }
            }

            return true;
        }

        public static bool compareOrderedArrays<T>(T[] array1, T[] array2)
        {
            if (array1.Length != array2.Length)
            {
                return false;
            }

            for (int t = 0; t < array1.Length; t++)
            {
                if (!EqualityComparer<T>.Default.Equals(array1[t], array2[t]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Keeps array1's order and any repeats, so [1,1,3] against [1,2] gives [1,1].
        /// </summary>
        public static List<T> getCommonElements<T>(T[] array1, T[] array2)
        {
            List<T> commonElements = new List<T>();

            for (int t = 0; t < array1.Length; t++)
            {
                if (Array.IndexOf(array2, array1[t]) != -1)
                {
                    commonElements.Add(array1[t]);
                }
            }

            return commonElements;
        }
        
        public static string ArrayToString<T>(T[] array)
        {
            return ArrayToString(array, ",");
        }
        
        public static string ArrayToString<T>(T[] array, string separator)
        {
            string[] strArr = new string[array.Length];
            for (int t = 0; t < array.Length; t++)
            {
                // A null element throws here, since ToString is called on it.
                strArr[t] = array[t].ToString();
            }
            return String.Join(separator, strArr);
        }

        /// <summary>
        /// Compares every pair once with the default equality comparer, so the cost grows with the
        /// square of the length. Empty and one-element arrays return false.
        /// </summary>
        public static bool hasDuplicates<T>(T[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
          
                for (int j = i + 1; j < array.Length; j++)
                {
                    
                    if (i != j && EqualityComparer<T>.Default.Equals(array[i], array[j]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new array holding array1 then array2. Neither input is changed.
        /// </summary>
        public static T[] Concat<T>(T[] array1, T[] array2)
        {
            List<T> tmpList = new List<T>();
            tmpList.AddRange(array1);
            tmpList.AddRange(array2);
            return tmpList.ToArray();
        }
    }
}
