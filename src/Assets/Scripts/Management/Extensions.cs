/*
 * Sets a vector's z to zero, and gives arrays a List-style ForEach through Array.ForEach.
 */
using System;
using UnityEngine;

public static class Extensions
{
    public static Vector3 ToXYVector3(this Vector3 value)
    {
        return new Vector3(value.x, value.y, 0f);
    }

    public static void ForEach<T>(this T[] array, Action<T> action)
    {
        Array.ForEach(array, action);
    }
}
