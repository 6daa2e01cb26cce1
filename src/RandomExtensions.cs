/*
 * Shuffles an array in place with Fisher–Yates, using the supplied System.Random.
 */
using UnityEngine;
using System;

public static class RandomExtensions
{
    public static T[] Shuffle<T>(this System.Random rng, T[] array)
    {
        int n = array.Length;
        while (n > 1)
        {
            // Next(n--) draws k from 0 to n-1 before n shrinks, so slot n can keep its own
            // element.
            int k = rng.Next(n--);
            T temp = array[n];
            array[n] = array[k];
            array[k] = temp;
        }
        return array;
    }
}
